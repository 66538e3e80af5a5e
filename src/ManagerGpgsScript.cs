/*
 * Connects to the Google Play game services and sends achievement unlocks, score submissions and
 * requests to open the achievements or leaderboards screens through that connection. Login success
 * is kept in ManagerGame.instance._IsGPGsLoginSuccess, and the unlock, score and button methods
 * check it before calling the service. A button pressed while signed out stores its request in
 * _ReqLogin and starts Login. ActionConnectionResultReceived then opens the requested screen once
 * the connection succeeds. Achievement progress is counted locally through ManagerGame before the
 * unlock is sent.
 */
using UnityEngine;

public class ManagerGpgsScript : MonoBehaviour 
{
	/// <summary>
	/// Leaderboard and achievement identifiers, passed as the id argument to the methods below.
	/// </summary>
	public static string L_MONSTER_SLAYER	= "YOUR_LEADERBOARD_ID_MONSTER_SLAYER";
	public static string L_WAVE_CLEAR		= "YOUR_LEADERBOARD_ID_WAVE_CLEAR";
	
	public static string A_MONSTER_KILL_100 	= "YOUR_ACHIEVEMENT_ID_MONSTER_KILL_100";
	public static string A_MONSTER_KILL_1000 	= "YOUR_ACHIEVEMENT_ID_MONSTER_KILL_1000";
	public static string A_MONSTER_KILL_10000 	= "YOUR_ACHIEVEMENT_ID_MONSTER_KILL_10000";
	public static string A_MONSTER_KILL_100000 	= "YOUR_ACHIEVEMENT_ID_MONSTER_KILL_100000";
	public static string A_MONSTER_KILL_1000000 = "YOUR_ACHIEVEMENT_ID_MONSTER_KILL_1000000";

	public static string A_WAVE_CLEAR_10 = "YOUR_ACHIEVEMENT_ID_WAVE_CLEAR_10";
	public static string A_WAVE_CLEAR_20 = "YOUR_ACHIEVEMENT_ID_WAVE_CLEAR_20";
	public static string A_WAVE_CLEAR_30 = "YOUR_ACHIEVEMENT_ID_WAVE_CLEAR_30";
	public static string A_WAVE_CLEAR_40 = "YOUR_ACHIEVEMENT_ID_WAVE_CLEAR_40";
	
	public static string A_BOSS_CLEAR  = "YOUR_ACHIEVEMENT_ID_BOSS_CLEAR";
	
	public static string A_GOLD_100000 	 = "YOUR_ACHIEVEMENT_ID_GOLD_100000";
	public static string A_GOLD_1000000  = "YOUR_ACHIEVEMENT_ID_GOLD_1000000";
	public static string A_GOLD_10000000 = "YOUR_ACHIEVEMENT_ID_GOLD_10000000";
	
	public static string A_SPELL_DEATH_COIL_COMPLETE 		= "YOUR_ACHIEVEMENT_ID_SPELL_DEATH_COIL_COMPLETE";
	public static string A_SPELL_FIRE_BREATH_COMPLETE 		= "YOUR_ACHIEVEMENT_ID_SPELL_FIRE_BREATH_COMPLETE";
	public static string A_SPELL_LIGHTNING_SHIELD_COMPLETE	= "YOUR_ACHIEVEMENT_ID_SPELL_LIGHTNING_SHIELD_COMPLETE";
	public static string A_SPELL_LIGHTNING_STORM_COMPLETE	= "YOUR_ACHIEVEMENT_ID_SPELL_LIGHTNING_STORM_COMPLETE";

	/// <summary>
	/// The screen a button asked for before login finished: "MISSION", "RANK" or empty.
	/// </summary>
	string _ReqLogin = string.Empty;

	void Start()
	{
		_ReqLogin = string.Empty;

		Login();
	}

	void Login()
	{
		if (!ManagerGame.instance._IsGPGsLoginSuccess)
		{
			// Removing before adding keeps exactly one subscription when a button press runs Login
			// again, so each connection result is handled once.
			GooglePlayConnection.ActionConnectionResultReceived -= ActionConnectionResultReceived;
			GooglePlayConnection.ActionConnectionResultReceived += ActionConnectionResultReceived;

			// The outcome arrives later, through ActionConnectionResultReceived.
			GooglePlayConnection.Instance.Connect ();
		}
	}

	void ActionConnectionResultReceived(GooglePlayConnectionResult result) 
	{
		if(result.IsSuccess)
		{
			ManagerGame.instance._IsGPGsLoginSuccess = true;

			// 로그인 전에 누른 버튼의 화면을 연다
			if (_ReqLogin == "MISSION")
				GooglePlayManager.Instance.ShowAchievementsUI();
			else if (_ReqLogin == "RANK")
				GooglePlayManager.Instance.ShowLeaderBoardsUI();
			// Clearing the request after use stops a later reconnect from reopening a screen
			// nobody asked for.
			_ReqLogin = string.Empty;
		}
		else
		{
			// The pending request is kept on failure, so a later successful connect still opens
			// it.
			ManagerGame.instance._IsGPGsLoginSuccess = false;
		}
	}

	void OnDestroy()
	{
		// Unsubscribing stops the static event from calling into a destroyed object.
		GooglePlayConnection.ActionConnectionResultReceived -= ActionConnectionResultReceived;
	}

	/* <!!> MISSION <!!> */
	public void UpdateGPGsAchievementTypeAdd( string id, long value, long max )
	{
		// Adds value to the stored counter and unlocks once it reaches max. For example, stored 95
		// plus value 10 with max 100 gives 105, which unlocks. Every later call that stays at or
		// above max sends the unlock again.
		long local = ManagerGame.instance.GetGPGsData(id);

		ManagerGame.instance.SetGPGsData( id, local + value );

		if ( ManagerGame.instance.GetGPGsData(id) >= max )
		{
			ManagerGame.instance.SetGPGsAchievement( id, true );

			// The local count and achievement flag are saved even when signed out; only this
			// unlock call needs the login.
			UnLockGPGsMission(id);
		}
	}
	
	public void AddGpgpMissionStep( string id, int step )
	{
		// Sends incremental progress straight to the service, with no login check and no local
		// record.
		GooglePlayManager.Instance.IncrementAchievementById(id, step);
	}

	public void UnLockGPGsMission(string id)
	{
		// While signed out the unlock is dropped; only the local flag set by the caller remains.
		if ( ManagerGame.instance._IsGPGsLoginSuccess )
		{
			GooglePlayManager.Instance.UnlockAchievementById(id);
		}
	}

	/* <!!> RANK <!!> */
	public void UpdateGPGsScore(string Id, long score)
	{
		// Scores submitted while signed out are dropped, not queued.
		if ( ManagerGame.instance._IsGPGsLoginSuccess )
		{
			GooglePlayManager.Instance.SubmitScoreById(Id, score);
		}
		else
		{
		}
	}

	/* <!!> 미션 <!!> */
	public void OnBtnMissionClick()
	{
		// The request is recorded before the login check, so the result handler can open this
		// screen after the sign-in started here.
		_ReqLogin = "MISSION";

		if ( !ManagerGame.instance._IsGPGsLoginSuccess )
		{
			Login();
		}
		else
		{
			GooglePlayManager.Instance.ShowAchievementsUI();
		}
	}

	/* <!!> 랭킹 <!!> */
	public void OnBtnGPGsRankClick()
	{
		// Same pattern as OnBtnMissionClick, for the leaderboards screen.
		_ReqLogin = "RANK";

		if ( !ManagerGame.instance._IsGPGsLoginSuccess )
		{
			Login();
		}
		else
		{
			GooglePlayManager.Instance.ShowLeaderBoardsUI();
		}
	}

	public void OnBtnRankDataTest()
	{
	}
}
