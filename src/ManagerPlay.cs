/*
 * Runs one play session as a singleton: it tracks the game state, counts down the potion and skill
 * button cooldowns every frame, and turns each enemy kill into exp, gold, fever charge, wave
 * progress, mission and achievement updates. Persistent numbers such as wave, level, gold and
 * fever count live in ManagerGame, and scene UI and boss data live in ManagerScenePlayNormal. This
 * class reads and writes those through their static instances. Awake must run before Init, because
 * Init calls library components that Awake collects. Init then moves the state synchronously from
 * GAME_INIT through GAME_READY to GMAE_PLAY.
 */
using UnityEngine;
using UnityEngine.UI;

public class ManagerPlay : MonoBehaviour
{
    public enum GameState
    {
        GAME_INIT,
        GAME_READY,
        GMAE_PLAY,
        GAME_PAUSE,
        GAME_RESUME,
        GAME_CLEAR,
        GAME_OVER,
        GAME_RESULT
    }

    /// <summary>
    /// Set in Awake, so the most recently awoken ManagerPlay is the one other code reaches.
    /// </summary>
    public static ManagerPlay instance;

    #region Var
    /// <summary>
    /// Only written by the state methods below. CheckEnemyKill reads it, and counts a kill toward
    /// the wave only while it is GMAE_PLAY.
    /// </summary>
    public GameState _GS;

    [HideInInspector]
    public PlayerBase _PlayerBase;
    public static string TAG_NAME_EMPTY = "T_EMPTY";
    public static string TAG_NAME_ENEMY_BOSS = "T_ENEMY_BOSS";
    public static string TAG_NAME_ENEMY = "T_ENEMY";
    public static string TAG_NAME_CASTLE = "T_CASTLE";
    public static string TAG_NAME_DIE = "T_DIE";

    [HideInInspector]
    public CharSorceressMN _CharSorceressMN;

    [HideInInspector]
    public LibEnemy _LibEnemy;
    [HideInInspector]
    public LibDictionary _LibDictionary;
    [HideInInspector]
    public LibSkill _LibSkill;
    [HideInInspector]
    public LibMission _LibMission;
    [HideInInspector]
    public LibShopUpgrade _LibShop;
    [HideInInspector]
    public LibAutoPlay _LibAutoPlay;
    [HideInInspector]
    public LibWeapon _LibWeapon;

    /// <summary>
    /// While true, CheckEnemyKill skips the wave-advance check and counts boss kills down through
    /// _NowBossCnt instead. OnPlayContinue sets it back to false.
    /// </summary>
    public bool _IsBossCall;
    public int _MaxBossCnt;
    /// <summary>
    /// Each boss kill during a boss call decrements this, and the stage is cleared once it reaches
    /// zero or below.
    /// </summary>
    public int _NowBossCnt;

    [Header("- AUDIO SOUND -")]
    public AudioClip[] _ArrSound;

    // _ArrSound 슬롯 이름
    public enum Soundkind
    {
        PLAYER_DIE = 2,
    }

    [Header("- Attribute -")]
    public bool _IsFeverMode;
    [HideInInspector]
    public bool _IsFeverActive;


    /// <summary>
    /// Divisor for the fever percentage in Update and the cap passed to AddFeverCnt. With 100, a
    /// count of 37 shows as 37%.
    /// </summary>
    public int _MaxFeverCnt = 100;

    [Header("- UI Item Potion -")]
    public Button _BtnPotion;
    public Text _TxtPotionDelayCount;
    public Image _ImgPotionBlind;
    [HideInInspector]
    public float _PotionWaitTimeNow;
    public float _PotionWaitTimeMax = 5.0f;

    [Header("- UI Skill C Button -")]
    public Button _BtnSkillC;
    public Text _TxtSkillButtonCDelayCount;
    public Image _ImgSkillButtonCBlind;
    public float _SkillButtonCWaitTimeNow;
    public float _SkillButtonCWaitTimeMax = 5.0f;

    [Header("- UI Skill D Button -")]
    public Button _BtnSkillD;
    public Text _TxtSkillButtonD_DelayCount;
    public Image _ImgSkillButtonD_Blind;
    public float _SkillButtonD_WaitTimeNow;
    public float _SkillButtonD_WaitTimeMax = 5.0f;

    [Header("- UI Fever Button -")]
    public Button _BtnSkillFever;
    public Text _TxtSkillFever_Percent;
    public Image _ImgSkillFever_Blind;

    [Header("- Auto Play -")]
    public bool _IsAutoPlay;
    #endregion

    /// <summary>
    /// Each library is fetched from this object or its children, so each one must exist in that
    /// hierarchy before Init runs.
    /// </summary>
    private void Awake()
    {
        instance = this;
        _LibEnemy = GetComponentInChildren<LibEnemy>();
        _LibDictionary = GetComponentInChildren<LibDictionary>();
        _LibSkill = GetComponentInChildren<LibSkill>();
        _LibMission = GetComponentInChildren<LibMission>();
        _LibShop = GetComponentInChildren<LibShopUpgrade>();
        _LibAutoPlay = GetComponentInChildren<LibAutoPlay>();
        _LibWeapon = GetComponentInChildren<LibWeapon>();
    }

    private void Start()
    {
        // Looks up the object tagged "Player" and reads two components from it. Code that uses
        // _PlayerBase before Start has run sees null.
        _PlayerBase = GameObject.FindWithTag("Player").GetComponent<PlayerBase>();
        _CharSorceressMN = GameObject.FindWithTag("Player").GetComponent<CharSorceressMN>();
    }

    private void Update()
    {
        // Each cooldown block skips itself when its button isn't assigned. Time.deltaTime is
        // scaled time, so setting timeScale to 0 in GamePause freezes every countdown.
        if (_BtnPotion != null)
        {
            // Re-enables the button only when the timer is full and the blind is still showing, so
            // the re-enable happens once per cooldown. Init sets the timers to their max so
            // buttons start ready.
            if (_PotionWaitTimeNow >= _PotionWaitTimeMax && _ImgPotionBlind.gameObject.activeSelf == true)
            {
                _ImgPotionBlind.gameObject.SetActive(false);
                _BtnPotion.enabled = true;
            }
            else
            {
                _PotionWaitTimeNow += Time.deltaTime;

                // Both values are truncated before subtracting. With max 5.0 and now 2.7 this
                // shows 5 - 2 = 3, and at 4.9 it shows 1.
                var vRemainSec = (int)_PotionWaitTimeMax - (int)_PotionWaitTimeNow;
                _TxtPotionDelayCount.text = vRemainSec.ToString();
            }
        }


        // Same cooldown pattern as the potion, driven by _SkillButtonCWaitTimeNow, which
        // OnSkillAction(3) resets to 0.
        if (_BtnSkillC != null)
        {
            if (_SkillButtonCWaitTimeNow >= _SkillButtonCWaitTimeMax && _ImgSkillButtonCBlind.gameObject.activeSelf == true)
            {
                _ImgSkillButtonCBlind.gameObject.SetActive(false);
                _BtnSkillC.enabled = true;
            }
            else
            {
                _SkillButtonCWaitTimeNow += Time.deltaTime;

                var vRemainSec = (int)_SkillButtonCWaitTimeMax - (int)_SkillButtonCWaitTimeNow;
                _TxtSkillButtonCDelayCount.text = vRemainSec.ToString();
            }

        }

        // Same cooldown pattern, driven by _SkillButtonD_WaitTimeNow, which OnSkillAction(4)
        // resets to 0.
        if (_BtnSkillD != null)
        {
            if (_SkillButtonD_WaitTimeNow >= _SkillButtonD_WaitTimeMax && _ImgSkillButtonD_Blind.gameObject.activeSelf == true)
            {
                _ImgSkillButtonD_Blind.gameObject.SetActive(false);
                _BtnSkillD.enabled = true;
            }
            else
            {
                _SkillButtonD_WaitTimeNow += Time.deltaTime;

                var vRemainSec = (int)_SkillButtonD_WaitTimeMax - (int)_SkillButtonD_WaitTimeNow;
                _TxtSkillButtonD_DelayCount.text = vRemainSec.ToString();
            }
        }

        if (_BtnSkillFever != null)
        {
            // The percentage is refreshed only while the fever button is blinded, that is, while
            // it is still charging.
            if (_ImgSkillFever_Blind.gameObject.activeSelf == true)
            {
                int vFeverPercent = 0;
                if (ManagerGame.instance.GetFeverCnt() > 0)
                {
                    // The float division keeps fractions until the final cast truncates. With a
                    // count of 45 and a max of 100, this gives 45.
                    vFeverPercent = (int)(((float)ManagerGame.instance.GetFeverCnt() / (float)_MaxFeverCnt) * 100.0f);
                }
                _TxtSkillFever_Percent.text = vFeverPercent.ToString() + "%";
            }
        }
    }

    /// <summary>
    /// Filling the timers to max makes Update clear any active blinds on the next frame. The shop
    /// and dictionary are initialised before GameInit, because the story check and later stat
    /// lookups rely on the dictionary.
    /// </summary>
    public void Init()
    {
        _PotionWaitTimeNow = _PotionWaitTimeMax;
        _SkillButtonCWaitTimeNow = _SkillButtonCWaitTimeMax;
        _SkillButtonD_WaitTimeNow = _SkillButtonD_WaitTimeMax;

        _LibShop.Init();
        _LibDictionary.Init();

        GameInit();
    }


    /// <summary>
    /// The chain GameInit → GameReady → GamePlay runs in one call, so after Init returns _GS is
    /// already GMAE_PLAY.
    /// </summary>
    private void GameInit()
    {
        _GS = GameState.GAME_INIT;

        CheckStoryTalk();

        GameReady();
    }

    private void GameReady()
    {
        _GS = GameState.GAME_READY;

        GamePlay();
    }


    private void GamePlay()
    {
        _GS = GameState.GMAE_PLAY;
    }

    public void GamePause()
    {
        _GS = GameState.GAME_PAUSE;
        // Stops scaled time, which halts the cooldown timers in Update and anything else driven by
        // scaled time.
        Time.timeScale = 0;
    }

    public void GameResume()
    {
        // GAME_RESUME lasts only until GamePlay is called right after, so the resulting state is
        // GMAE_PLAY.
        _GS = GameState.GAME_RESUME;
        Time.timeScale = 1;

        GamePlay();
    }

    private void GameClear()
    {
        _GS = GameState.GAME_CLEAR;

        GameResult(true);
    }

    public void GameOver()
    {
        _GS = GameState.GAME_OVER;

        GameResult(false);
    }

    /// <summary>
    /// Both a clear and a game over end here. The outcome is passed to the scene manager's
    /// boss-stage end handler.
    /// </summary>
    private void GameResult(bool isClear)
    {
        _GS = GameState.GAME_RESULT;

        ManagerScenePlayNormal.instance.BossStageEnd(isClear);
    }

    /// <summary>
    /// Shows a story popup only when the current wave is past the last wave whose story was
    /// recorded.
    /// </summary>
    public void CheckStoryTalk()
    {
        bool isTalk = false;
        int talkNo = 1;

        int nowWave = ManagerGame.instance.GetWaveNumber();
        int savedWave = ManagerGame.instance.GetStoryClearWaveNo();

        // For example, with nowWave 48 and savedWave 47 the popup opens with talk 3. Wave 1 uses
        // the default talk 1, and other waves show nothing.
        if (nowWave > savedWave)
        {
            switch (nowWave)
            {
                case 1:
                    isTalk = true;
                    break;

                case 48:
                    talkNo = 3;
                    isTalk = true;
                    break;
                default:
                    isTalk = false;
                    break;
            }


            if (isTalk == true)
            {
                ManagerScenePlayNormal.instance._UI.ShowPopupStoryTalk(nowWave, talkNo);
            }

        }// end if
    }

    /// <summary>
    ///  플레이어 레벨업 실행
    /// </summary>
    public void LevelUpPlayer()
    {
        // A pooled level-up effect is attached to the player so it follows the player, and starts
        // at the player's position.
        GameObject obj = ObjectPoolManager.instance.GetEffectLevelUp();
        obj.transform.SetParent(_PlayerBase.gameObject.transform);
        obj.transform.position = _PlayerBase.gameObject.transform.position; 

        // Takes the new level from ManagerGame and refills the player info from the dictionary for
        // that level. The weapon attack is then added on top of the refreshed base attack.
        _PlayerBase._PlayerInfo._Lv = ManagerGame.instance.GetHeroLevel();
        instance._LibDictionary.GetHeroInitInfo(ref _PlayerBase._PlayerInfo);
        _PlayerBase._PlayerInfo._ATK+= _PlayerBase._PlayerInfo._WeaponATK;

        // Refreshes the health bar with the HP produced by the refill.
        _PlayerBase._HUD.setHealth(_PlayerBase._PlayerInfo._HP);
    }

    /// <summary>
    /// 경험치 추출 및 레벨업
    /// </summary>
    /// <param name="exp"></param>
    public void AddExp(ulong exp)
    {
        // The exp cap for the current level comes from the dictionary. Exp is only added below the
        // dictionary's max hero level, and AddHeroExp returning true means a level was gained.
        ulong vMaxExp = _LibDictionary.GetHeroLvByExp(ManagerGame.instance.GetHeroLevel());
        if (ManagerGame.instance.GetHeroLevel() < instance._LibDictionary._MaxHeroLevel)
        {
            bool vLevelUp = ManagerGame.instance.AddHeroExp(exp, vMaxExp);
            if (vLevelUp)
            {
                LevelUpPlayer();
            }
        }
    }

    public void CheckEnemyKill(DtoEnemy enemyInfo)
    {
        // Kills arriving before Start has found the player are ignored entirely, including wave
        // and mission counting.
        if(_PlayerBase == null)
        {
            return;
        }

        // fever count add per kill monster
        if (!_IsFeverActive && !_IsFeverMode)
        {
            // One charge per kill. A true result means the count reached _MaxFeverCnt, which
            // unlocks the fever button and hides its blind.
            bool vOk = ManagerGame.instance.AddFeverCnt(1, _MaxFeverCnt);

            if (vOk)
            {
                _IsFeverActive = true;
                _BtnSkillFever.enabled = true;
                _ImgSkillFever_Blind.gameObject.SetActive(false);
            }

        }

        // add gold & exp
        if(!enemyInfo._IsBoss)
        {
            // Bosses give no exp or gold here. Their reward is granted in OnPlayContinue from the
            // scene's stored boss info.
            AddExp(enemyInfo._EnemyExp);
            ManagerGame.instance.AddGold(enemyInfo._EnemyGold);

            ManagerScenePlayNormal.instance._GPGs.UpdateGPGsAchievementTypeAdd(ManagerGpgsScript.A_GOLD_100000, enemyInfo._EnemyGold, 100000);
            ManagerScenePlayNormal.instance._GPGs.UpdateGPGsAchievementTypeAdd(ManagerGpgsScript.A_GOLD_1000000, enemyInfo._EnemyGold, 1000000);
            ManagerScenePlayNormal.instance._GPGs.UpdateGPGsAchievementTypeAdd(ManagerGpgsScript.A_GOLD_10000000, enemyInfo._EnemyGold, 10000000);

            // Print effect gold
            GameObject obj = ObjectPoolManager.instance.GetEffectGold();
            EffGold effGold = obj.GetComponent<EffGold>();

            // The gold effect appears above the enemy, raised by the y offset from its HUDInfo.
            // This requires a HUDInfo on every non-boss enemy.
            HUDInfo vInfo = enemyInfo.gameObject.GetComponent<HUDInfo>();
            Vector3 vPos = enemyInfo.gameObject.transform.position;
            vPos.y += vInfo._Offset.y;
            effGold.Init(vPos, enemyInfo._EnemyGold);

            // Mission - Monster Kill
            _LibMission.CheckMissionComplete(ManagerGame.MISSION_KILL_MONSTER, 1);
        }

        // add total monster kill
        ManagerGame.instance.AddGPGsData(ManagerGpgsScript.L_MONSTER_SLAYER, 1);

        ManagerScenePlayNormal.instance._GPGs.UpdateGPGsAchievementTypeAdd(ManagerGpgsScript.A_MONSTER_KILL_100, 1, 100);

        ManagerScenePlayNormal.instance._GPGs.UpdateGPGsAchievementTypeAdd(ManagerGpgsScript.A_MONSTER_KILL_1000, 1, 1000);

        ManagerScenePlayNormal.instance._GPGs.UpdateGPGsAchievementTypeAdd(ManagerGpgsScript.A_MONSTER_KILL_10000, 1, 10000);

        ManagerScenePlayNormal.instance._GPGs.UpdateGPGsAchievementTypeAdd(ManagerGpgsScript.A_MONSTER_KILL_100000, 1, 100000);

        ManagerScenePlayNormal.instance._GPGs.UpdateGPGsAchievementTypeAdd(ManagerGpgsScript.A_MONSTER_KILL_1000000, 1, 1000000);


        ManagerGame.instance.AddTotalMonsterKill();

        // Count next wave
        if (instance._GS == GameState.GMAE_PLAY)
        {
            ManagerGame.instance.AddNowWaveKillCount();
        }

        
        // Wave progress is checked only outside a boss call and below ManagerGame's max wave. It
        // applies once the dictionary says this wave's kill count is enough.
        if (!_IsBossCall && ManagerGame.instance.GetWaveNumber() < ManagerGame.instance._MAX_WAVE_NUM 
            && instance._LibDictionary.CheckBossCallKillCount(ManagerGame.instance.GetWaveNumber(), ManagerGame.instance.GetNowWaveKillCount()))
        {
            // Next wave & complete wave mission
            if (ManagerGame.instance.GetWaveNumber() % 2 == 0)
            {
                ManagerGame.instance.AddWaveNumber();
                ManagerGame.instance.SetNowWaveKillCount(0);

                ManagerGame.instance.AddGPGsData(ManagerGpgsScript.L_WAVE_CLEAR, 1);

                // The wave is read back after AddWaveNumber, so subtracting one gives the wave
                // just cleared. The wave-clear achievements at 10, 20, 30 and 40 are keyed on that
                // value.
                int vWave = ManagerGame.instance.GetWaveNumber() - 1; // the wave just cleared
                if (vWave == 10)
                {
                    ManagerScenePlayNormal.instance._GPGs.UnLockGPGsMission(ManagerGpgsScript.A_WAVE_CLEAR_10);
                }
                else if (vWave == 20)
                {
                    ManagerScenePlayNormal.instance._GPGs.UnLockGPGsMission(ManagerGpgsScript.A_WAVE_CLEAR_20);
                }
                else if (vWave == 30)
                {
                    ManagerScenePlayNormal.instance._GPGs.UnLockGPGsMission(ManagerGpgsScript.A_WAVE_CLEAR_30);
                }
                else if (vWave == 40)
                {
                    ManagerScenePlayNormal.instance._GPGs.UnLockGPGsMission(ManagerGpgsScript.A_WAVE_CLEAR_40);
                }

                instance._LibMission.CheckMissionComplete(ManagerGame.MISSION_WAVE_CLEAR, 1);

                // Runs after the wave number changes, so a story tied to the new wave can appear.
                CheckStoryTalk();
            }
            // Call boss
            else if(ManagerGame.instance.GetWaveNumber() == 1)
            {
                ManagerScenePlayNormal.instance._UI.ChangeUiBossCall(true);
            }
        }

        // is boss call
        if (_IsBossCall && enemyInfo._IsBoss)
        {
            // Counts only boss kills made while a boss call is active.
            _NowBossCnt--;

            if (_NowBossCnt <= 0)
            {
                // Records the boss in the monster dictionary and counts a wave-clear mission
                // before GameClear ends the stage with a clear result.
                ManagerGame.instance.SetMonsterDic(enemyInfo._EnemyNo, true);

                instance._LibMission.CheckMissionComplete(ManagerGame.MISSION_WAVE_CLEAR, 1);

                // game clear
                GameClear();
            }
        }
    }

    /// <summary>
    /// Ignored during fever mode. Actions 3 and 4 trigger a skill and restart its cooldown, action
    /// 9 spends the fever charge, and other values do nothing.
    /// </summary>
    public void OnSkillAction(int actionType)
    {
        if (_IsFeverMode)
            return;

        if (actionType == 3)
        {
            _PlayerBase.gameObject.SendMessage("OnSkillActionType", 3);
            _SkillButtonCWaitTimeNow = 0.0f;
            _BtnSkillC.enabled = false;
            _ImgSkillButtonCBlind.gameObject.SetActive(true);
        }
        else if (actionType == 4)
        {
            _PlayerBase.gameObject.SendMessage("OnSkillActionType", 4);
            _SkillButtonD_WaitTimeNow = 0.0f;
            _BtnSkillD.enabled = false;
            _ImgSkillButtonD_Blind.gameObject.SetActive(true);
        }
        else if (actionType == 9)
        {
            // Clearing _IsFeverActive lets CheckEnemyKill start charging fever again.
            _IsFeverActive = false;
            _BtnSkillFever.enabled = false;
            _ImgSkillFever_Blind.gameObject.SetActive(true);
            _PlayerBase.gameObject.SendMessage("OnSkillActionType", 9);
        }
    }

    public void OnSkillSp()
    {}

    /// <summary>
    /// Only action 1, the HP potion, is handled.
    /// </summary>
    public void OnUseItemAction(int actionType)
    {
        if (actionType == 1)
            OnUseHpPotion();
    }

    /// <summary>
    /// Grants the boss rewards from _BossInfo. These reads must come before _BossInfo is set to
    /// null below.
    /// </summary>
    public void OnPlayContinue()
    {
        instance._LibMission.CheckMissionComplete(ManagerGame.MISSION_NEW_MONSTER, 1);

        ManagerGame.instance.AddGold(ManagerScenePlayNormal.instance._BossInfo._EnemyGold);
        instance.AddExp(ManagerScenePlayNormal.instance._BossInfo._EnemyExp);

        ManagerGame.instance.AddRuby(ManagerScenePlayNormal.instance._BossClearBonusRuby);

        ManagerScenePlayNormal.instance._GPGs.UpdateGPGsAchievementTypeAdd(ManagerGpgsScript.A_GOLD_100000, ManagerScenePlayNormal.instance._BossInfo._EnemyGold, 100000);
        ManagerScenePlayNormal.instance._GPGs.UpdateGPGsAchievementTypeAdd(ManagerGpgsScript.A_GOLD_1000000, ManagerScenePlayNormal.instance._BossInfo._EnemyGold, 1000000);
        ManagerScenePlayNormal.instance._GPGs.UpdateGPGsAchievementTypeAdd(ManagerGpgsScript.A_GOLD_10000000, ManagerScenePlayNormal.instance._BossInfo._EnemyGold, 10000000);
        
        
        instance._IsBossCall = false;

        ManagerScenePlayNormal.instance._BossInfo = null;

        ManagerGame.instance.SetNowWaveKillCount(0);
        // Resets the kill count and advances the boss wave before resuming, so CheckStoryTalk and
        // the review check see the new wave.
        ManagerGame.instance.AddBossWaveNumber();

        ManagerGame.instance.AudioPlayBGM(ManagerScenePlayNormal.instance._ArrBgm[0]);

        // Restores timeScale to 1 and returns the state to GMAE_PLAY.
        instance.GameResume();

        instance.CheckStoryTalk();

        ManagerScenePlayNormal.instance._UI.ChangeUiBossCall(false);

        // The review dialog is offered once the wave reaches ManagerGame's review threshold and
        // the popup has not been viewed yet.
        if (ManagerGame.instance.GetWaveNumber() >= ManagerGame.instance._ReivewPopupWaveNum && ManagerGame.instance.GetIsReviewPopupView() == false)
        {
            ManagerScenePlayNormal.instance._UI.CallReviewDialog();
        }
    }

    public void OnUseHpPotion()
    {
        // Restarts the potion cooldown that Update counts back up. Slot 1 of _ArrSound is the use
        // sound.
        _PotionWaitTimeNow = 0.0f;
        _BtnPotion.enabled = false;
        _ImgPotionBlind.gameObject.SetActive(true);

        ManagerGame.instance.AudioPlayOneShot(instance._ArrSound[1]);

        DtoShopItem vItem = instance._LibShop.GetItemInfo(ManagerGame.UPGRADE_ITEM_POTION_HP, 0);

        long vTempHp = instance._PlayerBase._PlayerInfo._HP;
        // Max HP comes from the hero level, and the potion's _AddBuff is added, then capped at
        // that max. For example, HP 80 with a buff of 50 and a max of 100 ends at 100.
        long vTempMaxHp = instance._LibDictionary.GetHeroLvByHP(ManagerGame.instance.GetHeroLevel());

        vTempHp += vItem._AddBuff;

        if (vTempHp > vTempMaxHp)
            vTempHp = vTempMaxHp;

        _PlayerBase._PlayerInfo._HP = vTempHp;
        _PlayerBase._HUD.setHealth(vTempHp);
    }

    public void OnAutoPlayStart()
    {
        _IsAutoPlay = true;
        // The auto-play icon is yellow while auto-play is on and gray while it is off.
        ManagerScenePlayNormal.instance._UI._IconAutoPlayOnOff.color = Color.yellow;
        _LibAutoPlay.StartAutoPlay();
    }

    public void OnAutoPlayStop()
    {
        _IsAutoPlay = false;
        ManagerScenePlayNormal.instance._UI._IconAutoPlayOnOff.color = Color.gray;
        _LibAutoPlay.StopAutoPlay();
    }

    /// <summary>
    /// Starts auto-play only if it is off, so opening a popup never restarts a running auto-play.
    /// </summary>
    public void OnPopupOpenRunAutoPlay()
    {
        if (!_IsAutoPlay)
            OnAutoPlayStart();
    }
}
