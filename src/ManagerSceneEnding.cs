/*
 * Fills the ending screen on start with the total monster kills, gold and play time read from
 * ManagerGame, then records an all-clear and calls EndingGameInit. The totals are read before
 * those two calls. The buttons either return to the intro scene or, on Android while Escape is
 * held, open a yes/no dialog whose yes handler quits the application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ManagerSceneEnding : MonoBehaviour
{
	public Text _TxtTotalMonsterKill;
	public Text _TxtTotalGold;
	public Text _TxtTotalPlayTime;

	public DialogYesNo _DialogYesNoQuit;

	void Start()
	{
		Init();
	}

	private void Init()
	{
		// Restores normal time flow in case the time scale was 0 when this scene loaded.
		Time.timeScale = 1;

		_TxtTotalMonsterKill.text = Utils.GetDisplayNumberComma(ManagerGame.instance.GetTotalMonsterKill());

		_TxtTotalGold.text = Utils.GetDisplayNumberComma(ManagerGame.instance.GetTotalGold());

		// Example: 3725 seconds gives 3725/60/60 = 1 hour, 3725%3600/60 = 2 minutes and 3725%60 =
		// 5 seconds, shown as "01 : 02 : 05"; the 00 format pads to two digits, but 100 hours or
		// more still prints every digit.
		long totalTime = ManagerGame.instance.GetTotalPlayTimeSecond();
		string hour = string.Format("{0,2:00}", totalTime / 60 / 60);
		string min = string.Format("{0,2:00}", totalTime % 3600 / 60);
		string sec = string.Format("{0,2:00}", totalTime % 60);
		_TxtTotalPlayTime.text = hour + " : " + min + " : " + sec;

		ManagerGame.instance.AddAllClearWaveCnt();
		ManagerGame.instance.EndingGameInit();
	}

	public void OnBtnSceneIntro()
	{
		SceneManager.LoadScene ("SceneIntro");
	}

	public void OnBtnQuit()
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			// GetKey is true only while Escape is held at the moment this handler runs.
			if (Input.GetKey(KeyCode.Escape))
			{
				string _title = "TITLE/MSG_QUIT";
				Button.ButtonClickedEvent _set_ev_yesClicked = new Button.ButtonClickedEvent();
				_set_ev_yesClicked.AddListener(() =>
				{
					OnGameExitYes();
				});

				_DialogYesNoQuit.ShowDialog(_title, _set_ev_yesClicked, null);
			}
		}
	}

	public void OnGameExitYes()
	{
		Application.Quit();
	}
}
