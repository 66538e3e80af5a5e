/*
 * Runs a dialogue popup whose story type ShowPopup sets before Init. Types 1 and 3 play the
 * _ArrTalkStory lines for _StoryWaveNum. Type 2 shows one boss prompt, picked by the level gap
 * between hero and boss, followed by yes/no answers. Init pauses the game, fills _LstTalkStory and
 * shows the first line. OnBtnNextTalk then steps through the lines and finishes according to the
 * type. An answer resumes play and then calls the boss, restarts from wave 1 or loads the ending
 * scene.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

/// <summary>
/// One line of dialogue: _TalkOwnerType is the 1-based index into _ArrImgOwner for the speaker, and
/// _TalkMsg is a message id looked up under "STORY/".
/// </summary>
[System.Serializable]
public class DtoTalkStoryItem
{
	public int _TalkOwnerType = 0;
	public string _TalkMsg;

	public DtoTalkStoryItem(){}
	public DtoTalkStoryItem(int ownerType, string msg)
	{ 
		_TalkOwnerType = ownerType;
		_TalkMsg = msg;
	}
}

public class PopupTalkStory : MonoBehaviour
{
	public Image[] _ArrImgOwner;
	public Text _TxtMsg;
	public GameObject _BtnNext;
	public Button[] _BtnAnswers;

	/// <summary>
	/// Matched against the first field of each _ArrTalkStory entry; type 1 also saves this value as
	/// the wave whose story is cleared.
	/// </summary>
	public int _StoryWaveNum;

	private List<DtoTalkStoryItem> _LstTalkStory;
	private int _NowTalkOrder;

	/// <summary>
	/// Each entry holds a wave number, a speaker and a message id, separated by commas; Init keeps,
	/// in table order, the entries whose first field equals the wave number as text.
	/// </summary>
	private string[] _ArrTalkStory = 
		new string[]
		{
			"1,1,STORY_WV_001_01_001",
			"1,2,STORY_WV_001_02_002",
			"1,1,STORY_WV_001_01_003",
			"1,2,STORY_WV_001_02_004",

			"48,1,STORY_ENDING_01_001",
			"48,2,STORY_ENDING_02_002",
			"48,1,STORY_ENDING_01_003_02",
			"48,2,STORY_ENDING_02_004",
			"48,1,STORY_ENDING_01_005",
			"48,2,STORY_ENDING_02_006"
		};

	/// <summary>
	/// Only entry 0 is read, for type 2. It gives the list one line, so Init reaches its prompt and
	/// the first Next press leads to the answers; the text shown comes from _ArrTalkBossQA_Type
	/// instead.
	/// </summary>
	private string[] _ArrTalkBoss = 
		new string[]
		{
			"1,1,STORY_BOSS_001_01_001"
		};

	private string[] _ArrTalkBossQA_Type = 
		new string[]
		{
			"STORY_BOSS_001_01_001",
			"STORY_BOSS_001_01_002",
			"STORY_BOSS_001_01_003"
		};

	private string _MSG_ID_BOSS_QA_YES = "STORY_BOSS_QA_YES";
	private string _MSG_ID_BOSS_QA_NO = "STORY_BOSS_QA_NO";

	private string _MSG_ID_STORY_ENDING_QA_YES = "STORY_ENDING_QA_YES";
	private string _MSG_ID_STORY_ENDING_QA_NO = "STORY_ENDING_QA_NO";

	char[] delimiterChars = { ','};

	/// <summary>
	/// Init treats 1 and 3 as table stories and every other value the way it treats the boss
	/// prompt.
	/// </summary>
	private int _StoryType = 1;//default 일반 윈



	private void Awake()
	{
		// ShowPopup activates the object before Init runs, so Awake has already created the list
		// that Init clears and reuses.
		_LstTalkStory = new List<DtoTalkStoryItem>();
	}

	private void Init()
	{
		ManagerPlay.instance.GamePause();

		_ArrImgOwner[0].gameObject.SetActive(false);
		_ArrImgOwner[1].gameObject.SetActive(false);

		_BtnAnswers[0].gameObject.SetActive(false);
		_BtnAnswers[1].gameObject.SetActive(false);
		_BtnNext.SetActive(true);

		_LstTalkStory.Clear();
		_NowTalkOrder = 0;

		int _wave_no = _StoryWaveNum;

		if(_StoryType == 1 || _StoryType == 3)
		{
            for (int i = 0; i < _ArrTalkStory.Length; i++)
            {
                string[] _msgSet = _ArrTalkStory[i].Split(delimiterChars);
                // The comparison is on strings, so wave 1 matches the field "1" but would not
                // match "01".
                if (_msgSet[0].Equals(_wave_no.ToString()))
                {
                    _LstTalkStory.Add(new DtoTalkStoryItem(int.Parse(_msgSet[1]), _msgSet[2]));
                }
            }
        }
		else
		{
            string[] _msgSet = _ArrTalkBoss[0].Split(delimiterChars);
            _LstTalkStory.Add(new DtoTalkStoryItem(int.Parse(_msgSet[1]), _msgSet[2]));
        }

		if(_LstTalkStory.Count > 0)
		{
			if(_StoryType == 2)
			{
				int _hero_lvl = ManagerGame.instance.GetHeroLevel();
				// Boss wave numbers are 1-based, so subtracting 1 gives the index into
				// _ArrEnemyBoss.
				int _boss_num = ManagerGame.instance.GetBossWaveNumber() - 1;
				string _boss_no = ManagerPlay.instance._LibEnemy._ArrEnemyBoss[_boss_num];
				int _boss_lvl = ManagerPlay.instance._LibEnemy._DicEnemyBoss[_boss_no].GetComponent<DtoEnemy>()._EnemyLv;
				int _idx_tb = 0;

                // Example with a boss at level 20: hero levels 15 to 19 give index 1, levels below
                // 15 give index 2, and level 20 or above keeps index 0.
                if (_hero_lvl < _boss_lvl && _hero_lvl + 5 >= _boss_lvl) // 일치
                {
                    _idx_tb = 1;
                }
                else if (_hero_lvl + 5 < _boss_lvl) // 프로필 + 5 < 보스 레벨
                {
                    _idx_tb = 2;
                }
               
				UpdateTalk(1, _ArrTalkBossQA_Type[_idx_tb]);
			}
			else
			{
				UpdateTalk(_LstTalkStory[_NowTalkOrder]._TalkOwnerType, _LstTalkStory[_NowTalkOrder]._TalkMsg);
			}
		}
	}

	private void UpdateTalk(int talkOwner, string msgId)
	{
		_ArrImgOwner[0].gameObject.SetActive(false);
		_ArrImgOwner[1].gameObject.SetActive(false);
		// talkOwner is 1-based, and only the values 1 and 2 map to the two owner images.
		_ArrImgOwner[talkOwner-1].gameObject.SetActive(true);

		_TxtMsg.gameObject.SetActive(true);
		_TxtMsg.text = I2.Loc.ScriptLocalization.Get("STORY/"+msgId);
	}

	public void OnBtnNextTalk()
	{
		_NowTalkOrder ++; 
		if(_NowTalkOrder < _LstTalkStory.Count)
		{
			UpdateTalk(_LstTalkStory[_NowTalkOrder]._TalkOwnerType, _LstTalkStory[_NowTalkOrder]._TalkMsg);
		}
		else 
		{
            // At the end of the list, type 1 saves the cleared story wave, resumes play and closes
            // the popup; type 3 loads the ending scene; any other type switches to the answer
            // buttons.
            if (_StoryType == 1)
            {
                ManagerGame.instance.SetStoryClearWaveNo(_StoryWaveNum);
                ManagerPlay.instance.GameResume();
                ClosePopup();
            }
            else if (_StoryType == 3)
            {
                SceneManager.LoadScene("SceneEnding");
            }
            else
            {
                OnStoryQAShow();
            }
		}
	}
	
	public void OnStoryQAShow()
	{
		_ArrImgOwner[0].gameObject.SetActive(false);
		_ArrImgOwner[1].gameObject.SetActive(true);

		_BtnNext.SetActive(false);
		_TxtMsg.gameObject.SetActive(false);

		_BtnAnswers[0].gameObject.SetActive(true);
		_BtnAnswers[1].gameObject.SetActive(true);

		Text _txtAnsYes = _BtnAnswers[0].GetComponentInChildren<Text>();
		Text _txtAnsNo = _BtnAnswers[1].GetComponentInChildren<Text>();

		if(_StoryType == 2)
		{
			_txtAnsYes.text = I2.Loc.ScriptLocalization.Get("STORY/"+ _MSG_ID_BOSS_QA_YES);
			_txtAnsNo.text = I2.Loc.ScriptLocalization.Get("STORY/"+ _MSG_ID_BOSS_QA_NO);
		}
		else if(_StoryType == 3)
		{
			_txtAnsYes.text = I2.Loc.ScriptLocalization.Get("STORY/"+ _MSG_ID_STORY_ENDING_QA_YES);
			_txtAnsNo.text = I2.Loc.ScriptLocalization.Get("STORY/"+ _MSG_ID_STORY_ENDING_QA_NO);
		}
	}

	public void OnBtnAnswer(int type)
	{
		// Play resumes first, whatever the answer, because Init paused the game.
		ManagerPlay.instance.GameResume();
		if(_StoryType == 2)
		{
			if(type == 1)
			{
				ClosePopup();
				ManagerScenePlayNormal.instance.OnBossCall();
			}
			else 
			{
				ClosePopup();
			}
		}
		else
		{
            ClosePopup();
            // Only a yes to the ending story resets the wave and boss wave to 1, counts an
            // all-clear and restarts; every other non-boss answer loads the ending scene.
            if (_StoryType == 3 && type == 1)
            {
                ManagerGame.instance.SetWaveNumber(1);
                ManagerGame.instance.SetBossWaveNumber(1);
                ManagerGame.instance.AddAllClearWaveCnt();
                ManagerScenePlayNormal.instance.GameRestart();
            }
            else
            {
                SceneManager.LoadScene("SceneEnding");
            }
		}
		ClosePopup();
	}

	public void ShowPopup(int type = 1)
	{	
		gameObject.SetActive(true);
		_StoryType = type;
		Init();
	}

	public void ClosePopup()
	{
		gameObject.SetActive(false);
	}
}
