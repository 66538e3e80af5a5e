/*
 * Drives the normal play scene. Awake wires the static instance, sibling components and the tagged
 * enemy generator. GameInit resets the kill count, sets play mode, initialises shared play state
 * and the castle, then starts two endless one-second coroutines: one lights the mission, shop and
 * weapon notice icons and adds to total play time; the other pushes leaderboard scores and toggles
 * the ad button. A boss win clears enemies, unlocks achievements and advances the wave before the
 * result popup. Castle repair runs as a stoppable coroutine that spends gold each tick.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ManagerScenePlayNormal : MonoBehaviour
{
    public static ManagerScenePlayNormal instance = null;
    /// <summary>
    /// Static, so it keeps its value across scene reloads; GameInit sets it back to zero each time
    /// this scene starts.
    /// </summary>
    public static int _NowEnemyKillCnt = 0;

    [Header("- Common -")]
    public long _Gold = 0;
    public int _WaveEnemyNowCnt;

    public int _WaveEnemyGroupMaxCnt;
    public int _WaveEnemyGroupNowCnt;
    public int _WaveEnemyKillCnt;
    public bool _IsBossCall;    // 해당 스테이지 보스 웨이브를 생성할지 검증 true면 센 몹 나온다.
    public int _MaxBossCnt;
    public int _NowBossCnt;
    public WaveMode _WaveMode;
    [HideInInspector]
    public UiScenePlayNormal _UI;

    [Header("- OBJECT CASTLE -")]
    public CastleMN _Castle;
    
    public bool _IsCastleHpRecover = false;
    /// <summary>
    /// Handle of the running repair coroutine, kept so Stop can end that exact run; null when none
    /// is running.
    /// </summary>
    private Coroutine _LoopCastleRecover = null;    


    [Header("- AUDIO BGM -")]
    public AudioClip[] _ArrBgm;
    public AudioClip[] _ArrAudioEffect;
    
    [Header("- ENEMY GENERATE -")]
    public EnemyGenerate2 _EnemyGenerate;    

    [HideInInspector]
    public DtoEnemy _BossInfo;
    [HideInInspector]
    public ManagerGpgsScript _GPGs;
    /// <summary>
    /// Last value sent to each leaderboard; a score is sent only when the current value exceeds it,
    /// and both start at zero on every scene load.
    /// </summary>
    long _LastGpgs_MONSTER_SLAYER;
    long _LastGpgs_WAVE_CLEAR;
    private Coroutine _LoopLastGpgsUpdate = null;

    [HideInInspector]
    public UnityAdsHelper _UnityAds;

    [Header("- Attribute -")]
    public int _WaveEnemyMaxCnt = 10;
    public int _BossClearBonusRuby = 5;
    /// <summary>
    /// The same value is also the HP restored per repair tick, so one gold buys one point of castle
    /// HP.
    /// </summary>
    public long _CastleHpRecoverGold = 100;     // 성 체력 회복에 필요한 골드
    public float _CastleHpRecoverDelayTime = 0.5f;      // 성 체력 회복 딜레이

    public enum WaveMode
    {
        WAIT,
        PLAY,
        BOSS,
    }

    void Awake()
    {
        instance = this;
        _UI = GetComponent<UiScenePlayNormal>();
        // Throws if no object carries the T_ENEMY_GENERATE tag, because FindWithTag then returns
        // null.
        _EnemyGenerate = GameObject.FindWithTag("T_ENEMY_GENERATE").GetComponent<EnemyGenerate2>();
        _GPGs = GetComponent<ManagerGpgsScript>();
        _UnityAds = GetComponent<UnityAdsHelper>();
    }

    void Start()
    {
        ManagerGame.instance.AudioPlayBGM(_ArrBgm[0]);
        GameInit();
    }

    private void Update()
    {
        // On Android the Escape key is the hardware back button; no event is given for the No
        // choice, and Yes quits the application.
        if (Application.platform == RuntimePlatform.Android)
        {
            // Check if Back was pressed this frame
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                //Quit the application
                string msg_code = "TITLE/MSG_QUIT";

                Button.ButtonClickedEvent eventYes = new Button.ButtonClickedEvent();
                eventYes.AddListener(delegate
                {
                    OnGameExitYes();
                });

                _UI.ShowDialogYesNoQuit(msg_code, eventYes, null);
            }
        }
    }

    void GameInit()
    {
        _NowEnemyKillCnt = 0;
        _WaveMode = WaveMode.PLAY;
        ManagerPlay.instance.Init();
        _Castle.Init();
        StartCoroutine("LoopCheckMissionAndShop");
        StartLoopLastGpgsUpdate();

        if (ManagerGame.instance.GetIsTutorialView() == false)
        {
            // The help popup appears 7 seconds in only until it has been shown once, because
            // ShowPopupHelp sets the tutorial flag.
            Invoke("ShowPopupHelp", 7.0f);
        }
    }

    private void ShowPopupHelp()
    {
        ManagerGame.instance.SetIsTutorialView(true);
        _UI.ShowPopupHelp();
    }

    #region [ LoopCheckMissionAndShop ]
    /// <summary>
    /// Polls once a second for as long as the scene lives, switching each notice icon on when at
    /// least one mission has a bonus, a shop item or the next weapon step is affordable.
    /// </summary>
    IEnumerator LoopCheckMissionAndShop()
    {
        string[] arrMissionNo =
        {
            ManagerGame.MISSION_WAVE_CLEAR,
            ManagerGame.MISSION_SPECIAL_SKILL_COUNT,
            ManagerGame.MISSION_KILL_MONSTER,
        };

        string[] arrShopNo =
        {
            ManagerGame.UPGRADE_ITEM_CASTLE,            // 성
            ManagerGame.UPGRADE_ITEM_POTION_HP,         // 체력포션

            ManagerGame.UPGRADE_ITEM_TOWER,             // 타워

            // 특수능력
            ManagerGame.UPGRADE_ITEM_SKILL_DEATH_COIL,       // 데스코일
            ManagerGame.UPGRADE_ITEM_SKILL_FIRE_BREATH,      // 파이어브레스
            ManagerGame.UPGRADE_ITEM_SKILL_LIGHTNING_SHIELD, // 번개방파제
            ManagerGame.UPGRADE_ITEM_SKILL_LIGHTNING_STORM,  // 체인라이트닝
        };

        while (true)
        {
            // 미션 확인
            bool isVisibleMission = false;
            for (int i = 0; i < arrMissionNo.Length; i++)
            {
                int cnt = ManagerGame.instance.GetMissionBonusCnt(arrMissionNo[i]);
                if (cnt > 0)
                {
                    isVisibleMission = true;
                    break;
                }
            }

            _UI.UiVisibleIconCheckMission(isVisibleMission);

            // 상점확인                                                
            bool isVisibleShop = false;
            for (int i = 0; i < arrShopNo.Length; i++)
            {
                int step = ManagerGame.instance.GetUpgradeItemStep(arrShopNo[i]);

                // The first three entries (castle, potion, tower) are checked against gold at the
                // next level's price, and the skill entries against the ruby cost of their level 0
                // info, so the cut at 3 depends on the array order above.
                if (i < 3)
                {
                    // An item already at its max level is skipped; e.g. step 4 with max level 5
                    // checks the cost of level 5, while step 5 skips the item.
                    if ((step + 1) <= ManagerPlay.instance._LibShop.GetItemMaxLevel(arrShopNo[i]))
                    {
                        DtoShopItem infoShop = ManagerPlay.instance._LibShop.GetItemInfo(arrShopNo[i], step + 1);
                        if (infoShop._CostGold <= ManagerGame.instance.GetGold())
                        {
                            isVisibleShop = true;
                            break;
                        }
                    }
                }
                else
                {
                    if ((step + 1) <= ManagerPlay.instance._LibShop.GetItemMaxLevel(arrShopNo[i]))
                    {
                        DtoShopItem infoShop = ManagerPlay.instance._LibShop.GetItemInfo(arrShopNo[i], 0);
                        if (infoShop._CostRuby <= ManagerGame.instance.GetRuby())
                        {
                            isVisibleShop = true;
                            break;
                        }
                    }
                }
            }

            _UI.UiVisibleIconCheckShop(isVisibleShop);

            // 무기 확인
            bool isVisibleWeapon = false;
            int nowWeaponLv = ManagerGame.instance.GetNowWeaponLevel();
            int nowWeaponStep = ManagerGame.instance.GetUpgradeWeaponStep(nowWeaponLv);
            long gold = ManagerPlay.instance._LibWeapon.GetWeaponGold(nowWeaponLv, nowWeaponStep);
            int ruby = Utils.GetGoldToRuby(gold);

            // step가 19이면 무기 다음 레벨을 보유했는지
            if (nowWeaponStep >= ManagerPlay.instance._LibWeapon._WP_MAX_STEP)
            {
                // At the top step, the price checked becomes the first step of the next weapon
                // level.
                gold = ManagerPlay.instance._LibWeapon.GetWeaponGold(nowWeaponLv + 1, 0);
                ruby = Utils.GetGoldToRuby(gold);
            }

            // Either currency is enough to light the icon; the ruby price is the gold price
            // converted by Utils.GetGoldToRuby.
            if(gold <= ManagerGame.instance.GetGold() || ruby <= ManagerGame.instance.GetRuby())
            {
                // 다음 무기로 업그레이드 가능
                isVisibleWeapon = true;
            }

            _UI.UiVisibleIconCheckWeapon(isVisibleWeapon);

            // The wait below uses scaled time, so while Time.timeScale is 0 no ticks pass and no
            // play time is added.
            ManagerGame.instance.AddTotalPlayTimeSecond(1);

            yield return new WaitForSeconds(1.0f);
        }
    }
    #endregion


    public void StopLoopLastGpgsUpdate()
    {
        if (_LoopLastGpgsUpdate != null)
        {
            StopCoroutine(_LoopLastGpgsUpdate);
        }
        _LoopLastGpgsUpdate = null;
    }

    public void StartLoopLastGpgsUpdate()
    {
        // Stopping any earlier run first keeps at most one copy of the loop alive.
        StopLoopLastGpgsUpdate();
        _LoopLastGpgsUpdate = StartCoroutine("LoopLastGpgsUpdate");
    }

    // 1초에 한번씩 마지막에 Gpgs와 통신한 정보와 다르면 업데이트.
    IEnumerator LoopLastGpgsUpdate()
    {
        float delayTime = 1.0f;
        float gpgsUpdateDelayMaxTime = 10.0f;
        // The countdown starts at 10 and drops by 1 each tick, and the tick that finds it at 0
        // sends and resets it. After the first one-second wait, scores therefore go out at about
        // 11 seconds and then every 11 seconds.
        float gpgsUpdateDelayNowTime = gpgsUpdateDelayMaxTime;
        yield return new WaitForSeconds(delayTime);

        while (true)
        {
            if(gpgsUpdateDelayNowTime <= 0)
            {
                gpgsUpdateDelayNowTime = gpgsUpdateDelayMaxTime;

                long now_MONSTER_SLAYER = ManagerGame.instance.GetGPGsData(ManagerGpgsScript.L_MONSTER_SLAYER);
                // Only increases are pushed; a value at or below the last one sent is ignored.
                if (now_MONSTER_SLAYER > _LastGpgs_MONSTER_SLAYER)
                {
                    _LastGpgs_MONSTER_SLAYER = now_MONSTER_SLAYER;
                    // Gpgs에 L_MONSTER_SLAYER이 now_MONSTER_SLAYER로 점수 업데이트.
                    _GPGs.UpdateGPGsScore(ManagerGpgsScript.L_MONSTER_SLAYER, now_MONSTER_SLAYER);
                }

                long now_WAVE_CLEAR = ManagerGame.instance.GetGPGsData(ManagerGpgsScript.L_WAVE_CLEAR);
                if (now_WAVE_CLEAR > _LastGpgs_WAVE_CLEAR)
                {
                    _LastGpgs_WAVE_CLEAR = now_WAVE_CLEAR;                    
                    _GPGs.UpdateGPGsScore(ManagerGpgsScript.L_WAVE_CLEAR, now_WAVE_CLEAR);
                }
            }
            else
            {
                gpgsUpdateDelayNowTime -= delayTime;
            }

            // Unity Ad 상태 Check
            string unityAdViewTime = ManagerGame.instance.GetUnityAdViewTime();
            
            // "0" means no ad view time is stored. Any other value is read as a DateTime in binary
            // form.
            if (unityAdViewTime.Equals("0") == true)
            {
                // 버튼 출력
                _UI._BtnUnityAd.SetActive(true);
            }
            else
            {
                string unityAdLastString = ManagerGame.instance.GetUnityAdViewTime();
                long unityLastLong = System.Convert.ToInt64(unityAdLastString);
                System.DateTime now_DateTime = System.DateTime.Now;
                System.DateTime unityLastTime = System.DateTime.FromBinary(unityLastLong);
                System.TimeSpan ts = now_DateTime.Subtract(unityLastTime);
                // These are the whole seconds since the last view. E.g. with a limit of 300, a
                // view 299 seconds ago keeps the button hidden, and at 300 it shows. The stored
                // time is then reset to "0", so later ticks take the first branch.
                int sec = (int)ts.TotalSeconds;

                if (sec >= ManagerGame.instance._UnityAdMaxSecond)
                {
                    // 버튼 출력
                    _UI._BtnUnityAd.SetActive(true);
                    ManagerGame.instance.SetUnityAdViewTime("0");
                }
                else
                {
                    // 버튼 비활성
                    _UI._BtnUnityAd.SetActive(false);
                }
            }

            yield return new WaitForSeconds(delayTime);
        }
    }

    public void BossStageEnd(bool isClear)
    {
        ManagerGame.instance.AudioStopBGM();

        if(isClear == true)
        {
            StartCoroutine("BossClearSuccess");
        }
        else
        {
            StartCoroutine("BossClearFail");
        }
    }

    /// <summary>
    /// Hides the boss panel and plays the clear sound, then after 0.5 seconds stops every enemy
    /// before removing them one by one, 0.025 seconds apart.
    /// </summary>
    IEnumerator BossClearSuccess()
    {
        _UI.HideBossInfo();
        ManagerGame.instance.AudioStopBGM();
        ManagerGame.instance.AudioPlayOneShot(_ArrAudioEffect[0]);
        yield return new WaitForSeconds(0.5f);

        // 모든 몬스터 게임 나가게 한다!!
        Transform _EnemyGroup = GameObject.Find("GROUP_ENEMY").transform;

        for (int i = _EnemyGroup.childCount - 1; i >= 0; i--)
        {
            // Marking all children dead first stops them all at once, while the next loop plays
            // the deaths gradually; every child under GROUP_ENEMY must carry an EnemyBase here.
            _EnemyGroup.GetChild(i).GetComponent<EnemyBase>()._ES = EnemyBase.EnemyState.DIE;
        }

        for (int i = _EnemyGroup.childCount - 1; i >= 0; i--)
        {
            EnemyChildRegacyNormal ragacy = _EnemyGroup.GetChild(i).gameObject.GetComponent<EnemyChildRegacyNormal>();

            if (ragacy != null)
            {
                ragacy.ActionDie();
            }
            else
            {
                EnemyChildHumanoidNormal humanoid = _EnemyGroup.GetChild(i).gameObject.GetComponent<EnemyChildHumanoidNormal>();
                if (humanoid != null)
                {
                    humanoid.ActionDie();
                }
            }

            yield return new WaitForSeconds(0.025f);
        }

        // Achievements use the wave number before it is advanced, so clearing wave 10 unlocks the
        // 10-wave achievement.
        int oldWaveNum = ManagerGame.instance.GetWaveNumber();
        if (oldWaveNum == 10)
        {
            // 10wave 클리어
            instance._GPGs.UnLockGPGsMission(ManagerGpgsScript.A_WAVE_CLEAR_10);
        }
        else if (oldWaveNum == 20)
        {
            // 20wave 클리어
            instance._GPGs.UnLockGPGsMission(ManagerGpgsScript.A_WAVE_CLEAR_20);
        }
        else if (oldWaveNum == 30)
        {
            // 30wave 클리어
            instance._GPGs.UnLockGPGsMission(ManagerGpgsScript.A_WAVE_CLEAR_30);
        }
        else if (oldWaveNum == 40)
        {
            // 40wave 클리어
            instance._GPGs.UnLockGPGsMission(ManagerGpgsScript.A_WAVE_CLEAR_40);
        }


        ManagerGame.instance.AddWaveNumber();
        ManagerGame.instance.AddGPGsData(ManagerGpgsScript.L_WAVE_CLEAR, 1);

        // The check uses the advanced number; e.g. with a maximum of 40, clearing wave 39 makes it
        // 40 and unlocks the all-clear achievement.
        int waveNum = ManagerGame.instance.GetWaveNumber();
        if (waveNum >= ManagerGame.instance._MAX_WAVE_NUM)
        {
            // 모든 스테이지 클리어
            instance._GPGs.UnLockGPGsMission(ManagerGpgsScript.A_BOSS_CLEAR);
        }

        yield return new WaitForSeconds(0.5f);
        _UI.ShowPopupResult(true);
    }

    /// <summary>
    /// On failure there is no wave advance and no enemy clearing; it hides the boss panel, waits
    /// 0.5 seconds, plays the player death sound and shows the failed result.
    /// </summary>
    IEnumerator BossClearFail()
    {
        _UI.HideBossInfo();
        yield return new WaitForSeconds(0.5f);
        // 슬프게 소리 냄
        ManagerGame.instance.AudioPlayOneShot(ManagerPlay.instance._ArrSound[(int)ManagerPlay.Soundkind.PLAYER_DIE]);
        _UI.ShowPopupResult(false);
    }

    public void GameRestart()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    public void OnBossCall()
    {
        _EnemyGenerate.BossCallTeleport();
    }

    #region [ CASTLE HP RECOVER ]
    public void StartLoopCastleHpRecover()
    {
        StopLoopCastleHpRecover();
        // The flag must be true before the coroutine starts, because StartCoroutine runs the loop
        // up to its first yield at once, and the while condition reads the flag.
        instance._IsCastleHpRecover = true;
        _LoopCastleRecover = StartCoroutine("LoopCastleHpRecover");
    }

    public void StopLoopCastleHpRecover()
    {
        if (_LoopCastleRecover != null)
        {
            StopCoroutine(_LoopCastleRecover);
            _LoopCastleRecover = null;
        }
        // Clearing the flag alone would end the loop at its next check; stopping the coroutine as
        // well ends it at once.
        instance._IsCastleHpRecover = false;
    }

    IEnumerator LoopCastleHpRecover()
    {
        // Each tick adds _CastleHpRecoverGold HP, clamps it at the maximum and charges the same
        // gold. E.g. with max 1000, current 950 and a step of 100, HP becomes 1000, the loop ends
        // and 100 gold is spent.
        while (_IsCastleHpRecover == true)
        {
            long nMaxHp = _Castle._CastleInfo._MaxHP;
            long nNowHp = _Castle._CastleInfo._NowHP;
            nNowHp = nNowHp + _CastleHpRecoverGold;
            if (nNowHp >= nMaxHp)
            {
                // 체력이 꽉 찼다.
                nNowHp = nMaxHp;
                _IsCastleHpRecover = false;
            }

            _Castle._CastleInfo._NowHP = nNowHp;
            _Castle._HUD._Health = _Castle._CastleInfo._NowHP;
            _Castle._HUD.UpdateHealthBar();

            ManagerGame.instance.UseGold(_CastleHpRecoverGold);
            yield return new WaitForSeconds(_CastleHpRecoverDelayTime);
        }

        yield break;
    }
    #endregion

    public void OnGameExitYes()
    {
        Application.Quit();
    }
}
