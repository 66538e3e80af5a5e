/*
 * Drives the main play screen's HUD. Every frame it re-reads hero, currency, boss and wave state
 * from the ManagerGame, ManagerPlay and ManagerScenePlayNormal singletons and writes it into text,
 * bar and slider widgets. Update also decides when the boss-call button appears, and shows it in
 * place of the wave kill counter. Button handlers either toggle state on those managers (wave
 * speed, castle HP recovery, auto play) or open the serialized popups and dialogs. Other scripts
 * call the public Show and UiVisible methods to surface popups, results and notice icons, and the
 * review prompt runs as a cancellable coroutine held in _LoopReviewDialog.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UiScenePlayNormal : MonoBehaviour {

	[Header("- UI Common -")]
	public Text _TxtGold;
	public Text _TxtRuby;

	[Header("- UI Wave Speed -")]
	public Image	_IconWaveSpeed;
	public Sprite[]	_ArrSpriteWaveSpeed;

	[Header("- Player Info -")]
	public Text _TxtHeroLv;
	public Text _TxtHeroHP;
	public Image _PlayerHpBar;
	public Text _TxtHeroATK;
	public Text _TxtHeroExp;
	public Image _PlayerExpBar;
	/// <summary>
	/// Experience progress is mapped onto an x scale from 0 to this value, so a full bar has scale
	/// 82.22 rather than 1.
	/// </summary>
	public float _PlayerExpBar_MaxScale = 82.22f;

	[Header("- BOSS UI -")]
	public Button	_BtnBossCall;
	public GameObject _UiBossInfo;
	public Text	_TxtBossHP;
	public Text	_TxtBossName;
	public Slider _SliderBossHP;
	public GameObject _BgWaveCount;
	public Text _TxtNowWaveNum;
	public Text _TxtWaveCount;

	[Header("- POPUP -")]
	public PopupMonsterDicGrid2 _PopupMonsterDic;
	public PopupMission _PopupMission;
	public PopupShop _PopupShop;
	public PopupSetting _PopupSetting;
	public PopupResult _PopupBossResult;
	public PopupWeapon _PopupWeapon;
	public PopupHelp _PopupHelp;

	[Header("- STORY TALK -")]
	public PopupTalkStory _PopupStoryTalk;
	public PopupBossCall _PopupBossCall;

	[Header("- DIALOG -")]
	public DialogOk _DialogOk;
	public DialogYesNo _DialogYesNo;
	public DialogYesNo _DialogYesNoQuit;

	[Header("- CHECK MISSION & SHOP -")]
	public GameObject _ObjIconCheckMission;
	public GameObject _ObjIconCheckShop;
	public GameObject _ObjIconCheckWeapon;

	[Header("- Unity Ad -")]
	public GameObject _BtnUnityAd;

	[Header("- UI Auto Play -")]
	public Image _IconAutoPlayOnOff;

	/// <summary>
	/// Looked up by name in Awake; if the scene has no object named GROUP_ENEMY, Find returns null
	/// and reading transform throws.
	/// </summary>
	private Transform	_EnemyGroup;
	private Coroutine	_LoopWaveTime;
	private Coroutine	_LoopReviewDialog;

	void Awake() {
		_EnemyGroup = GameObject.Find("GROUP_ENEMY").transform;
	}

	void Start() {
		// The wave speed icon is drawn once here and afterwards only by the speed button, because
		// Update never redraws it.
		UiUpdateWaveSpeed();
	}

	/// <summary>
	/// Everything is polled each frame, so the HUD follows manager state without any events being
	/// raised.
	/// </summary>
	void Update () {
		UiUpdateHeroLv();
		UiUpdateHeroHP();
		UiUpdateHeroATK();
		UiUpdateHeroExp();
		UiUpdateGold();
		UiUpdateRuby();

		// Boss HP is only drawn while a boss is set on the scene manager.
		if(ManagerScenePlayNormal.instance._BossInfo != null) {
			UiUpdateBossHp();
		}

		// 보스소환 체크
		if(ManagerGame.instance.GetWaveNumber() > 1 && 
			ManagerPlay.instance._IsBossCall == false &&
			_BtnBossCall.gameObject.activeSelf == false &&
			(ManagerGame.instance.GetWaveNumber() % 2) == 1 &&
			ManagerGame.instance.GetWaveNumber() <= ManagerGame.instance._MAX_WAVE_NUM &&
			ManagerPlay.instance._LibDictionary.CheckBossCallKillCount(
							ManagerGame.instance.GetWaveNumber(), 
							ManagerGame.instance.GetNowWaveKillCount()) == true)
		{
			// Reached only on an odd wave above 1 and within _MAX_WAVE_NUM (3, 5 and 7 qualify; 1
			// and 2 do not). There must also be no boss already called, the button must still be
			// hidden, and CheckBossCallKillCount must accept this wave's kills. The hidden-button
			// test stops this from re-running every frame once the button is shown.
			ChangeUiBossCall(true);
		}

		UiUpdateWaveKillCount();
	}

	// 웨이브 스피드 업데이트
	public void UiUpdateWaveSpeed() {
		int index = ManagerGame.instance.GetGameWaveSpeed();
		// Wave speed runs from 1 to 3 and the sprite array is zero-based, so speed 1 uses sprite 0
		// and the array needs at least three entries.
		_IconWaveSpeed.sprite = _ArrSpriteWaveSpeed[index - 1];
	}

	public void UiUpdateHeroLv() {
		_TxtHeroLv.text = ManagerGame.instance.GetHeroLevel().ToString();
	}

	public void UiUpdateHeroHP() {
		long now_hp = ManagerPlay.instance._PlayerBase._PlayerInfo._HP;
		// The first value is the player's current HP; this one is the full HP that the level table
		// gives for the hero's level, and it is shown after the slash.
		long max_hp = ManagerPlay.instance._LibDictionary.GetHeroLvByHP(ManagerGame.instance.GetHeroLevel());
		_TxtHeroHP.text = Utils.GetDisplayCurrency(now_hp) + "/" + Utils.GetDisplayCurrency(max_hp);
		// The bar's x scale is current over full HP, since 100 and 0.01 cancel; for example 750 of
		// 1000 gives 0.75.
		_PlayerHpBar.transform.localScale = new Vector3((100f * ((float)now_hp / (float)max_hp) * 0.01f), 1f, 1f);
	}

	public void UiUpdateHeroATK() {
		_TxtHeroATK.text = Utils.GetDisplayCurrency(ManagerPlay.instance._PlayerBase._PlayerInfo._ATK);
	}

	public void UiUpdateHeroExp() {
		ulong now_exp = ManagerGame.instance.GetHeroExp();
		ulong goal_exp = ManagerPlay.instance._LibDictionary.GetHeroLvByExp(ManagerGame.instance.GetHeroLevel());
		float expPercent = 0;
		// With zero experience the division is skipped and the text shows 0.00%.
		if(now_exp > 0) {
			expPercent = ((float)now_exp / (float)goal_exp) * 100;
		}
		// Shown to two decimals; for example 150 of 400 exp gives 37.50%.
		_TxtHeroExp.text = string.Format("{0:0.00}%", expPercent);

		if(now_exp > 0) {
            // The same ratio is scaled to the full bar, so 150/400 × 82.22 ≈ 30.83; the cap below
            // stops the bar from drawing past its full width.
            float flExpSize = ((float)now_exp / (float)goal_exp) * _PlayerExpBar_MaxScale;
            if (flExpSize > _PlayerExpBar_MaxScale)
            {
                flExpSize = _PlayerExpBar_MaxScale;
            }

			_PlayerExpBar.transform.localScale = new Vector3(flExpSize, 1f, 1f);
		} else {
			// With zero experience the bar collapses to zero width.
			_PlayerExpBar.transform.localScale = new Vector3(0f, 1f, 1f);
		}
	}

	public void UiUpdateGold() {
		_TxtGold.text = Utils.GetDisplayCurrency(ManagerGame.instance.GetGold());
	}

	public void UiUpdateRuby() {
		_TxtRuby.text = Utils.GetDisplayCurrency(ManagerGame.instance.GetRuby());
	}
	#region MISSON & SHOP CHECK VISIBLE
	public void UiVisibleIconCheckMission(bool isVisible) {
		_ObjIconCheckMission.SetActive(isVisible);
	}

	public void UiVisibleIconCheckShop(bool isVisible) {
		_ObjIconCheckShop.SetActive(isVisible);
	}

	public void UiVisibleIconCheckWeapon(bool isVisible) {
		_ObjIconCheckWeapon.SetActive(isVisible);
	}
	#endregion

	#region BUTTON EVNET
	public void OnBtnResetClick() {
		ManagerScenePlayNormal.instance.GameRestart();
	}

	/// <summary>
	/// The boss-call button opens the story popup in its boss mode rather than calling the boss
	/// directly.
	/// </summary>
	public void OnBtnBassCallClick() {
		ShowPopupBossCall();
	}

	#region GAME WAVE
	public void OnBtnGameWaveSpeedChange() { 
		int index = ManagerGame.instance.GetGameWaveSpeed();
		index += 1;

		// Speed cycles 1 → 2 → 3 → 1, matching the three sprites used by UiUpdateWaveSpeed.
		if(index > 3) {
			index = 1;
		}

		ManagerGame.instance.SetGameWaveSpeed(index);
		// The icon is refreshed here because Update does not redraw it.
		UiUpdateWaveSpeed();
	}

	public void OnBtnNextWave() {
		int nowWaveNum = ManagerGame.instance.GetWaveNumber();
		// The wave only advances while its number is below the length of _ArrEnemyWave3, so the
		// highest wave this button can reach equals that length.
		if(nowWaveNum < ManagerPlay.instance._LibEnemy._ArrEnemyWave3.Length) {
			ManagerGame.instance.AddWaveNumber();
		}
	}
	#endregion

	public void OnBtnCastleHpClick() {
		// The manager's flag decides whether this press starts or stops recovery, so one button
		// toggles both ways.
		if (ManagerScenePlayNormal.instance._IsCastleHpRecover == false) {
			ManagerScenePlayNormal.instance.StartLoopCastleHpRecover();
		} else {
			ManagerScenePlayNormal.instance.StopLoopCastleHpRecover();
		}
	}

	public void OnBtnAutoPlay() {
		if(ManagerPlay.instance._IsAutoPlay == false) {
			ManagerPlay.instance.OnAutoPlayStart();
		} else {
			ManagerPlay.instance.OnAutoPlayStop();
		} 
	}
	#endregion

	#region BOSS UI
	public void UiUpdateBossName(string bossName) {
		_TxtBossName.text = bossName;
	}

	public void UiUpdateBossHp() {
		long hp		= ManagerScenePlayNormal.instance._BossInfo._HP;
		long MaxHp	= ManagerScenePlayNormal.instance._BossInfo._MaxHP;

		_TxtBossHP.text = Utils.GetDisplayCurrency(hp) + " / " + Utils.GetDisplayCurrency(MaxHp);

		_SliderBossHP.minValue =  0;
		// The slider maximum is reset every frame, so the bar stays right even if the boss's max
		// HP changes.
		_SliderBossHP.maxValue = MaxHp;
		_SliderBossHP.value = hp;
	}

	public void ShowBossInfo() {
		_UiBossInfo.SetActive(true);
	}

	public void HideBossInfo() {
		_UiBossInfo.SetActive(false);
	}

	/// <summary>
	/// The boss-call button and the wave-count background are always shown in turn and never
	/// together.
	/// </summary>
	public void ChangeUiBossCall(bool isBossCall) {
		if(isBossCall == true) {
			_BtnBossCall.gameObject.SetActive(true);
			_BgWaveCount.SetActive(false);
		} else {
			_BtnBossCall.gameObject.SetActive(false);
			_BgWaveCount.SetActive(true);
		}
	}

	public void UiUpdateWaveKillCount() {
		long killCnt = ManagerGame.instance.GetNowWaveKillCount();
		long bossCallKillCount = ManagerPlay.instance._LibDictionary.GetBossCallKillCount(ManagerGame.instance.GetWaveNumber());

		// The shown kill count is capped at the boss-call threshold; 57 kills against a threshold
		// of 50 reads 50/50.
		if(killCnt > bossCallKillCount) {
			killCnt = bossCallKillCount;
		}

		_TxtNowWaveNum.text = ManagerGame.instance.GetWaveNumber() + " Wave";
		_TxtWaveCount.text = killCnt + "/" + bossCallKillCount;
	}
	#endregion

	#region REVIEW DIALOG
	public void CallReviewDialog() {
		// Any pending prompt is stopped first, so a repeat call restarts the 10 second wait
		// instead of queuing a second dialog.
		StopLoopReivewDialog();
		_LoopReviewDialog = StartCoroutine("LoopReviewDialog");
	}

	public void StopLoopReivewDialog() {
		if(_LoopReviewDialog != null) {
			StopCoroutine(_LoopReviewDialog);
			_LoopReviewDialog = null;
		}
	}

	IEnumerator LoopReviewDialog() {
		// The prompt appears 10 seconds after the call, unless StopLoopReivewDialog runs before
		// then.
		yield return new WaitForSeconds(10f);

		string msg_code = "DIALOG/DLG_MSG_GAME_REIVEW";

		Button.ButtonClickedEvent btnEventOk = new Button.ButtonClickedEvent();
		btnEventOk.AddListener(() => ReviewDialogConfirmOk());

		Button.ButtonClickedEvent btnEventCancel = new Button.ButtonClickedEvent();
		btnEventCancel.AddListener(() => ReviewDialogConfirmCancel());

		ShowDialogYesNo(msg_code, btnEventOk, btnEventCancel);
		// The review flag is set as soon as the dialog is shown, whichever answer the player
		// gives.
		ManagerGame.instance.SetIsReviewPopupView(true);
	}

	public void ReviewDialogConfirmOk() {
		// Opens the game's store listing outside the app.
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.welberel.castledefense");
	}

	public void ReviewDialogConfirmCancel() {
	}
	#endregion

	#region UNITY ADS
	public void OnBtnUnityAdViewClick() {
		string msg_code = "DIALOG/DLG_MSG_UNITY_AD_INFO";

		Button.ButtonClickedEvent btnEventOk = new Button.ButtonClickedEvent();
		btnEventOk.AddListener(() => UnityAdViewConfirm());

		// No cancel handler is passed, so the cancel event goes to the dialog as null.
		ShowDialogYesNo(msg_code, btnEventOk);
	}

	public void UnityAdViewConfirm() {
		// The ad button is hidden before the rewarded ad starts; nothing in this class shows it
		// again.
		_BtnUnityAd.SetActive(false);
		ManagerScenePlayNormal.instance._UnityAds.ShowRewardedAd(ManagerGame.AD_ID_UNITY_VIDEO);
	}
	#endregion

	#region POPUP MIN UI
	public void OnBtnPopupMonsterDicClick() {
		// This button plays _ArrSound index 2, while shop, weapon and setting play index 0 and
		// mission and ruby shop play no sound.
		ManagerGame.instance.AudioPlayOneShot(ManagerGame.instance._ArrSound[2]);
		_PopupMonsterDic.ShowPopup();
	}

	public void OnBtnPopupShopClick() {
		ManagerGame.instance.AudioPlayOneShot(ManagerGame.instance._ArrSound[0]);
		// This button opens the shop with argument 1 and the ruby button with argument 2.
		_PopupShop.ShowPopup(1);
	}

	public void OnBtnPopupWeaponClick() {
		ManagerGame.instance.AudioPlayOneShot(ManagerGame.instance._ArrSound[0]);
		_PopupWeapon.ShowPopup();
	}

	public void OnBtnPopupSettingClick() {
		ManagerGame.instance.AudioPlayOneShot(ManagerGame.instance._ArrSound[0]);
		_PopupSetting.ShowPopup();
	}

	public void OnBtnPopupMissionClick() {
		_PopupMission.ShowPopup();
	}

	public void OnBtnPopupShopRubyClick() {
		_PopupShop.ShowPopup(2);
	}
	#endregion

	#region POPUP INFO
	// 보스콜 팝업 띄우기
	private void ShowPopupBossCall() {
		// A boss call always uses story wave 1 and popup type 2, while ShowPopupStoryTalk defaults
		// to type 1.
		_PopupStoryTalk._StoryWaveNum = 1;
		_PopupStoryTalk.ShowPopup(2);
	}

	// 스토리 팝업 띄우기
	public void ShowPopupStoryTalk (int storyWaveNum, int type = 1) {
		_PopupStoryTalk._StoryWaveNum = storyWaveNum;
		_PopupStoryTalk.ShowPopup(type);
	}
	#endregion

	// 결과창 팝업 띄우기
	public void ShowPopupResult (bool isClear) {
		_PopupBossResult.ShowPopup(isClear);
	}

	// 도움말창 띄우기
	public void ShowPopupHelp () {
		_PopupHelp.ShowPopup();
	}

	#region DIALOG
	public void ShowDialogOk(string msg_code) {
		_DialogOk.ShowDialog(msg_code);
	}

	/// <summary>
	/// The cancel event is optional and reaches the dialog as null when omitted.
	/// </summary>
	public void ShowDialogYesNo(string msg_code, Button.ButtonClickedEvent btnEventOk, Button.ButtonClickedEvent btnEventCancel = null) {
		_DialogYesNo.ShowDialog(msg_code, btnEventOk, btnEventCancel);
	}

	public void ShowDialogYesNoQuit(string msg_code, Button.ButtonClickedEvent btnEventOk, Button.ButtonClickedEvent btnEventCancel = null) {
		_DialogYesNoQuit.ShowDialog(msg_code, btnEventOk, btnEventCancel);
	}
	#endregion
}
