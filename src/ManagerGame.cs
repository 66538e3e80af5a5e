/*
 * Persistent singleton that holds game-wide settings and saves the player's progress. Awake keeps
 * the first instance alive across scene loads, destroys any later copy, and on the first run seeds
 * gold, rubies and the two skill slots. Nearly every value is a typed ES2 entry under a fixed or
 * composed string key. Getters return a default chosen per value when the key is absent, and the
 * Add and Use helpers read, change and save in turn. The music and effect on/off flags are kept in
 * PlayerPrefs instead, and two AudioSource components on this object play music and effects.
 */
using UnityEngine;

public class ManagerGame : MonoBehaviour
{
    /// <summary>
    /// Set by the first Awake; other classes reach saved data and config through it.
    /// </summary>
    public static ManagerGame instance;

	/// <summary>
	/// Holds every AudioSource on this object in component order: index 0 plays music and index 1
	/// plays one-shot effects, so the object needs at least two.
	/// </summary>
	AudioSource[] _Audio;

    [HideInInspector]
    public bool _IsGPGsLoginSuccess;
    public bool _IsGodMode;

    [Header("- AUDIO SOUND -")]
	public AudioClip[] _ArrSound;

    // _ArrSound 슬롯 이름
    public enum EnumSound
    {
        /// <summary>
        /// The value is an index into _ArrSound, so RewardConfirm needs a clip at position 4.
        /// </summary>
        RewardConfirm = 4,
    }

    public int _MAX_WAVE_NUM = 4;

    [Header("- Init config -")]
    public long _StartGold = 25000;
    public int _StartRuby = 10;
    public int _UnityAdRuby = 20;
    public int _ReviewPopupLevel = 5;
    /// <summary>
    /// Cooldown in seconds between rewarded ad views; the shop's ad button measures elapsed time
    /// against it to build its mm:ss countdown.
    /// </summary>
    public int _UnityAdMaxSecond = 120;
    public int _ReivewPopupWaveNum = 2;

    public static string TAG_CONFIG_BGM = "CONFIG_BGM";
    public static string TAG_CONFIG_SOUND = "CONFIG_SOUND";

	public static string MISSION_NEW_MONSTER = "MS_NEW_MONSTER"; //신규 몬스터 발견

    public static string MISSION_KILL_MONSTER = "MS_KILL_MONSTER"; //적군 처치

    public static string MISSION_SPECIAL_SKILL_COUNT = "MS_SPECIAL_SKILL_COUNT"; //유닛 특수기 발동

    public static string MISSION_WAVE_CLEAR = "MS_WAVE_CLEAR"; //웨이브 클리어

    public static string SKILL_AREA_01 = "SKILL_AREA_01";
    public static string SKILL_AREA_02 = "SKILL_AREA_02";

    public static string AD_ID_UNITY_VIDEO = "AD_UNITY_VIDEO";

    public static string UPGRADE_ITEM_CASTLE = "UP_ITEM_CASTLE";
    public static string UPGRADE_ITEM_TOWER = "UP_ITEM_TOWER";
    public static string UPGRADE_ITEM_POTION_HP = "UP_ITEM_POTION_HP";

    public static string UPGRADE_ITEM_SKILL_DEATH_COIL = "UP_ITEM_SKILL_DEATH_COIL";
    public static string UPGRADE_ITEM_SKILL_FIRE_BREATH = "UP_ITEM_SKILL_FIRE_BREATH";
    public static string UPGRADE_ITEM_SKILL_LIGHTNING_SHIELD = "UP_ITEM_SKILL_LIGHTNING_SHIELD";
    public static string UPGRADE_ITEM_SKILL_LIGHTNING_STORM = "UP_ITEM_SKILL_LIGHTNING_STORM";

    /// <summary>
    /// Skill numbers in the fire breath set; the second skill slot is seeded with the first of them
    /// on the first run.
    /// </summary>
    public static string[] _ARR_SKILL_NO_FIRE_BREATH = { "SKILL_02_01", "SKILL_02_02", "SKILL_02_03", "SKILL_02_04", "SKILL_02_05", "SKILL_02_06" };

	public void Awake()
	{
		// A second ManagerGame destroys its own object and returns before touching saved data, so
		// only the first instance runs setup.
		if (instance != null) 
		{
			Destroy (this.gameObject);
			return;
		}
		instance = this;

		DontDestroyOnLoad(gameObject);

		Screen.sleepTimeout = SleepTimeout.NeverSleep;

		_Audio = GetComponents<AudioSource> ();

		// The first-run flag reads true when its key is missing. A fresh install therefore gets
		// the starting gold, rubies and skill slots once, and the flag is cleared before seeding.
		if (GetIsFirst () == true) 
		{           
			SetIsFirst(false);

			SetGold(_StartGold);
            SetRuby(_StartRuby);

            SetSkillAreaSkillNo(SKILL_AREA_01, "SKILL_01_06");
            SetSkillAreaSkillNo(SKILL_AREA_02, "SKILL_02_01");
		}
	}

    /// <summary>
    /// Resets progress and sets the first-run flag again, so the next Awake reseeds the starting
    /// values. It then places the player at wave 3, boss wave 2, with 200 kills.
    /// </summary>
    void TestInit()
    {
        EndingGameInit();
        //isFirst
        SetIsFirst(true);
        SetWaveNumber(3);
        SetBossWaveNumber(2);
        SetNowWaveKillCount(200);
    }

    /// <summary>
    /// Returns progression to its starting state but keeps and adds to currency: waves, hero,
    /// upgrade items, missions, weapons and lifetime counters are all reset.
    /// </summary>
    public void EndingGameInit()
    {
        SetWaveNumber(1);
        SetBossWaveNumber(1);
        SetNowWaveKillCount(0);
        SetHeroLevel(1);
        SetHeroExp(0);

        // Rubies are raised to at least _StartRuby before 300 are added. With _StartRuby 10, a
        // player holding 4 ends with 310 and one holding 50 ends with 350.
        if (GetRuby() < _StartRuby)
        {
            SetRuby(_StartRuby);
        }
        AddRuby(300);
        // AddGold also adds to the lifetime total, but SetTotalGold(0) runs later in this method,
        // so the total ends at 0.
        AddGold(100000);

        SetUpgradeItemStep(ManagerGame.UPGRADE_ITEM_CASTLE, 1);
        SetUpgradeItemStep(ManagerGame.UPGRADE_ITEM_POTION_HP, 1);
        SetUpgradeItemStep(ManagerGame.UPGRADE_ITEM_TOWER, 1);

        SetUpgradeItemStep(ManagerGame.UPGRADE_ITEM_SKILL_DEATH_COIL, 1);
        SetUpgradeItemStep(ManagerGame.UPGRADE_ITEM_SKILL_FIRE_BREATH, 1);
        SetUpgradeItemStep(ManagerGame.UPGRADE_ITEM_SKILL_LIGHTNING_SHIELD, 1);
        SetUpgradeItemStep(ManagerGame.UPGRADE_ITEM_SKILL_LIGHTNING_STORM, 1);

        SetStoryClearWaveNo(0);

        SetMissionLevel(ManagerGame.MISSION_NEW_MONSTER, 1);
        SetMissionLevel(ManagerGame.MISSION_KILL_MONSTER, 1);
        SetMissionLevel(ManagerGame.MISSION_SPECIAL_SKILL_COUNT, 1);
        SetMissionLevel(ManagerGame.MISSION_WAVE_CLEAR, 1);

        SetMissionNowCnt(ManagerGame.MISSION_NEW_MONSTER, 0);
        SetMissionNowCnt(ManagerGame.MISSION_KILL_MONSTER, 0);
        SetMissionNowCnt(ManagerGame.MISSION_SPECIAL_SKILL_COUNT, 0);
        SetMissionNowCnt(ManagerGame.MISSION_WAVE_CLEAR, 0);

        SetMissionBonusCnt(ManagerGame.MISSION_NEW_MONSTER, 0);
        SetMissionBonusCnt(ManagerGame.MISSION_KILL_MONSTER, 0);
        SetMissionBonusCnt(ManagerGame.MISSION_SPECIAL_SKILL_COUNT, 0);
        SetMissionBonusCnt(ManagerGame.MISSION_WAVE_CLEAR, 0);
        
        //무기업그레이드 초기화
        for (int i = 1; i <= 20; i++)
        {
            SetUpgradeWeaponStep(i, 0);
        }

        SetNowWeaponLevel(0);
        SetTotalGold(0);
        SetTotalMonsterKill(0);
        SetTotalPlayTimeSecond(0);
    }

	#region AUDIO

	/// <summary>
	/// The clip is always assigned, so a later SetConfigBGM(1) can start it; it only plays now when
	/// music is enabled.
	/// </summary>
	public void AudioPlayBGM(AudioClip clip)
	{
        _Audio[0].clip = clip;
        if(GetConfigBGM() == 1)
        {
            _Audio[0].Play();
        }
	}

	public void AudioStopBGM()
	{
		if (_Audio[0].isPlaying) 
		{
			_Audio[0].Stop ();
		}
	}

	/// <summary>
	/// Does nothing when effects are off; PlayOneShot lets overlapping effects play on the one
	/// source.
	/// </summary>
	public void AudioPlayOneShot(AudioClip clip)
	{
        if(GetConfigSound() == 1)
        {
		    _Audio[1].PlayOneShot (clip);
        }
	}

    #endregion

	#region DATA


	void SetIsFirst(bool isFirst)
	{
		ES2.Save (isFirst, "__IS_FIRST__");
	}
	
	/// <summary>
	/// A missing key means the game has never run, hence the true default.
	/// </summary>
	bool GetIsFirst()
	{
		bool isFirst = true;
		
		if (ES2.Exists ("__IS_FIRST__")) 
		{
			isFirst = ES2.Load<bool>("__IS_FIRST__");
		}
		
		return isFirst;
	}


    #region GOLD
    public long GetGold()
    {
        long gold = 0;

        if (ES2.Exists("__GOLD__"))
        {
            gold = ES2.Load<long>("__GOLD__");
        }

        return gold;
    }

	/// <summary>
	/// Every gain is also added to the lifetime total, while SetGold alone does not touch it.
	/// </summary>
	public void AddGold(long gold)
	{
		long now = GetGold();

		now += gold;

		SetGold(now);

        AddTotalGold(gold);
	}

	/// <summary>
	/// Returns false and saves nothing when the balance is too small; spending the exact balance is
	/// allowed and leaves 0. With 500 stored, UseGold(600) fails and UseGold(500) succeeds.
	/// </summary>
	public bool UseGold(long gold)
	{
		long now = GetGold();

		if (gold > now) 
		{ 
			return false;
		}

		now -= gold;
		SetGold(now);

		return true;
	}

	public void SetGold(long gold)
	{
		ES2.Save (gold, "__GOLD__");
	}


    //all game accumulate gold
    public void SetTotalGold(long gold)
    {
        ES2.Save(gold, "__TOTAL_GOLD__");
    }

    public long GetTotalGold()
    {
        long gold = 0;

        if (ES2.Exists("__TOTAL_GOLD__"))
        {
            gold = ES2.Load<long>("__TOTAL_GOLD__");
        }
        return gold;
    }

    public void AddTotalGold(long gold)
    {
        long now = GetTotalGold();

        now += gold;

        SetTotalGold(now);
    }
    #endregion

    public void SetIsReviewPopupView(bool value)
    {
        ES2.Save(value, "__IS_REVIEW_POPUP_VIEW__");
    }

    public bool GetIsReviewPopupView()
    {
        bool value = false;

        if (ES2.Exists("__IS_REVIEW_POPUP_VIEW__"))
        {
            value = ES2.Load<bool>("__IS_REVIEW_POPUP_VIEW__");
        }
        return value;
    }

    public void SetIsTutorialView(bool value)
    {
        ES2.Save(value, "__IS_TUTORIAL_VIEW__");
    }

    public bool GetIsTutorialView()
    {
        bool value = false;

        if (ES2.Exists("__IS_TUTORIAL_VIEW__"))
        {
            value = ES2.Load<bool>("__IS_TUTORIAL_VIEW__");
        }
        return value;
    }

    #region TOTAL DATE

    /// <summary>
    /// Lifetime kill and play-time counters read 0 when unsaved, and EndingGameInit resets them to
    /// 0.
    /// </summary>
    public void SetTotalMonsterKill(long cnt)
    {
        ES2.Save(cnt, "__TOTAL_MONSTER_KILL__");
    }

    public long GetTotalMonsterKill()
    {
        long cnt = 0;

        if (ES2.Exists("__TOTAL_MONSTER_KILL__"))
        {
            cnt = ES2.Load<long>("__TOTAL_MONSTER_KILL__");
        }
        return cnt;
    }


    public void AddTotalMonsterKill()
    {
        long cnt = GetTotalMonsterKill();
        cnt += 1;
        SetTotalMonsterKill(cnt);
    }

    public void SetTotalPlayTimeSecond(long value)
    {
        ES2.Save(value, "__TOTAL_PLAY_TIME_SECOND__");
    }

    public long GetTotalPlayTimeSecond()
    {
        long sec = 0;

        if (ES2.Exists("__TOTAL_PLAY_TIME_SECOND__"))
        {
            sec = ES2.Load<long>("__TOTAL_PLAY_TIME_SECOND__");
        }
        return sec;
    }

    public void AddTotalPlayTimeSecond(long value)
    {
        long now = GetTotalPlayTimeSecond();
        now += value;
        SetTotalPlayTimeSecond(now);
    }
    #endregion

    #region RUBY
    public int GetRuby()
	{
		int ruby = 0;
		
		if (ES2.Exists ("__RUBY__")) 
		{
			ruby = ES2.Load<int>("__RUBY__");
		}
		return ruby;
	}
	
	public void AddRuby(int ruby)
	{
		int now = GetRuby();
		
		now += ruby;
		
		SetRuby(now);
	}
	
	/// <summary>
	/// Follows the same rule as UseGold, applied to the int ruby balance.
	/// </summary>
	public bool UseRuby(int ruby)
	{
		int now = GetRuby();
		
		if (ruby > now) 
		{ 
			return false;
		}

		now -= ruby;
		SetRuby(now);
		
		return true;
	}

	public void SetRuby(int ruby)
	{
		ES2.Save (ruby, "__RUBY__");
	}
    #endregion

    /// <summary>
    /// Keeps one bool per enemy number under its own key; a missing key reads as false.
    /// </summary>
    public void SetMonsterDic(string enemyNo, bool isBossClear)
    {
        ES2.Save(isBossClear, "__MONSTER_DIC_NO_" + enemyNo + "__");
    }

    public bool GetMonsterDic(string enemyNo)
    {
        bool isBossClear = false;

        if (ES2.Exists("__MONSTER_DIC_NO_" + enemyNo + "__"))
        {
            isBossClear = ES2.Load<bool>("__MONSTER_DIC_NO_" + enemyNo + "__");
        }

        return isBossClear;
    }

	/// <summary>
	/// Waves count from 1, so 1 is the default when nothing is saved.
	/// </summary>
	public int GetWaveNumber()
	{
		int waveNum = 1;

		if (ES2.Exists ("__WAVE_NUMBER__")) 
		{
			waveNum = ES2.Load<int>("__WAVE_NUMBER__");
		}
		return waveNum;
	}

	public void SetWaveNumber(int waveNumber)
	{
		ES2.Save (waveNumber, "__WAVE_NUMBER__");
	}

	public void AddWaveNumber()
	{
		int num = GetWaveNumber();

		num += 1;

		SetWaveNumber(num);
	}

    /// <summary>
    /// Holds the kill count for the current wave; AddNowWaveKillCount raises it one at a time and
    /// EndingGameInit resets it to 0.
    /// </summary>
    public long GetNowWaveKillCount()
    {
        long num = 0;
        
        if (ES2.Exists("__WAVE_KILL_COUNT__"))
        {
            num = ES2.Load<long>("__WAVE_KILL_COUNT__");
        }
        return num;
    }

    public void AddNowWaveKillCount()
    {
        long num = GetNowWaveKillCount();
        
        num += 1;
        
        SetNowWaveKillCount(num);
    }

    public void SetNowWaveKillCount(long killCnt)
    {
        ES2.Save(killCnt, "__WAVE_KILL_COUNT__");
    }



    public void SetBossWaveNumber(int num)
    {
        ES2.Save(num, "__BOSS_WAVE_NUMBER__");
    }

    public int GetBossWaveNumber()
    {
        int waveNum = 1;

        if (ES2.Exists("__BOSS_WAVE_NUMBER__"))
        {
            waveNum = ES2.Load<int>("__BOSS_WAVE_NUMBER__");
        }
        return waveNum;
    }

    public void AddBossWaveNumber()
    {
        int num = GetBossWaveNumber();

        num += 1;

        SetBossWaveNumber(num);
    }

    //all clear wave
    public int GetAllClearWaveCnt()
    {
        int num = 0;

        if (ES2.Exists("__ALL_CLEAR_WAVE_CNT__"))
        {
            num = ES2.Load<int>("__ALL_CLEAR_WAVE_CNT__");
        }
        return num;
    }

    public void SetAllClearWaveCnt(int cnt)
    {
        ES2.Save(cnt, "__ALL_CLEAR_WAVE_CNT__");
    }

    public void AddAllClearWaveCnt()
    {
        int cnt = GetAllClearWaveCnt();

        cnt += 1;

        SetAllClearWaveCnt(cnt);
    }
    #region HERO

    public void SetHeroLevel(int lv)     
	{	
		ES2.Save (lv, "__HERO__LV");	
	}
	
	public int GetHeroLevel()    
	{	
		int lv = 1; 
		
		if (ES2.Exists ("__HERO__LV")) 
		{
			lv = ES2.Load<int>("__HERO__LV");
		}
		return lv;	
	}
	
	public void SetHeroExp(ulong exp)    
	{	
		ES2.Save (exp, "__HERO__EXP");	
	}
	
	public ulong GetHeroExp()    
	{	
		ulong exp = 0; 
		
		if (ES2.Exists ("__HERO__EXP")) { exp = ES2.Load<ulong> ("__HERO__EXP"); } return exp;	
	}

	/// <summary>
	/// Adds exp and levels up at most once per call. With max 100 and 80 stored, adding 50 gives
	/// 130, so the level rises by one and 30 carries over; adding 250 instead gives one level and
	/// keeps 230. Returns whether a level was gained.
	/// </summary>
	public bool AddHeroExp(ulong exp, ulong max)
	{
		bool isUpdate = false;

		ulong now = GetHeroExp();
		now += exp;

		if (now >= max) 
		{
			int hlv = GetHeroLevel();
			hlv += 1;

			SetHeroLevel(hlv);

			isUpdate = true;

            now = now - max;
		}

		SetHeroExp (now);

		return isUpdate;
	}

    #endregion

    #region ClearWave
    /// <summary>
    /// Story progress starts at 0, meaning no wave has been cleared.
    /// </summary>
    public void SetStoryClearWaveNo(int waveNum)
    {
        ES2.Save(waveNum, "__STORY_CLEAR_WAVE_NUM__");
    }

    public int GetStoryClearWaveNo()
    {
        int waveNum = 0;

        if (ES2.Exists("__STORY_CLEAR_WAVE_NUM__"))
        {
            waveNum = ES2.Load<int>("__STORY_CLEAR_WAVE_NUM__");
        }
        return waveNum;
    }


    #endregion

    #region MISSION

    //mission level
    public int GetMissionLevel(string missionNo)
    {
        // Mission keys are __MISSION__ plus the mission number plus a suffix, with separate
        // suffixes for level, current count and bonus count; level starts at 1.
        int level = 1;

        if (ES2.Exists("__MISSION__" + missionNo + "__LEVEL__"))
        {
            level = ES2.Load<int>("__MISSION__" + missionNo + "__LEVEL__");
        }
        return level;
    }

    public void SetMissionLevel(string missionNo, int level)
    {
        ES2.Save(level, "__MISSION__" + missionNo + "__LEVEL__");
    }

    public void AddMissionLevel(string missionNo, int level)
    {
        int now = GetMissionLevel(missionNo);

        now += level;

        SetMissionLevel(missionNo, now);
    }


    //mission now cnt
    public long GetMissionNowCnt(string missionNo)
    {
        long cnt = 0;

        if (ES2.Exists("__MISSION__" + missionNo + "__NOW_CNT_"))
        {
            cnt = ES2.Load<long>("__MISSION__" + missionNo + "__NOW_CNT_");
        }
        return cnt;
    }

    public void SetMissionNowCnt(string missionNo, long cnt)
    {
        ES2.Save(cnt, "__MISSION__" + missionNo + "__NOW_CNT_");
    }

    /// <summary>
    /// Adds cnt to the mission's progress, and when the sum reaches max the mission gains one level
    /// and one unclaimed bonus. The sum is saved as is in both cases: with max 10, 8 stored and 3
    /// added, 11 is kept after the level-up.
    /// </summary>
    public void AddMissionNowCnt(string missionNo, long cnt, long max)
    {
        long now = GetMissionNowCnt(missionNo);

        now += cnt;

        if (now >= max)
        {
            AddMissionBonusCnt(missionNo, 1);
            AddMissionLevel(missionNo, 1);
        }
        ES2.Save(now, "__MISSION__" + missionNo + "__NOW_CNT_");
    }

    //mission bonus cnt
    public int GetMissionBonusCnt(string missionNo)
    {
        int cnt = 0;

        if (ES2.Exists("__MISSION__" + missionNo + "__BONUS_CNT"))
        {
            cnt = ES2.Load<int>("__MISSION__" + missionNo + "__BONUS_CNT");
        }
        return cnt;
    }

    public void SetMissionBonusCnt(string missionNo, int cnt)
    {
        ES2.Save(cnt, "__MISSION__" + missionNo + "__BONUS_CNT");
    }

    public void AddMissionBonusCnt(string missionNo, int cnt)
    {
        int now = GetMissionBonusCnt(missionNo);

        ES2.Save(now + cnt, "__MISSION__" + missionNo + "__BONUS_CNT");
    }

    /// <summary>
    /// Claims one pending bonus by decrementing the count and returning true; with none pending it
    /// leaves the count unchanged and returns false.
    /// </summary>
    public bool UseMissionBonusCnt(string missionNo)
    {
        bool isResult = false;

        int now = GetMissionBonusCnt(missionNo);


        if (now > 0)
        {
            now -= 1;
            SetMissionBonusCnt(missionNo, now);
            isResult = true;
        }

        return isResult;
    }

    public bool IsMissionBonus(string missionNo)
    {
        int now = GetMissionBonusCnt(missionNo);

        if (now > 0)
        {
            return true;
        }

        return false;
    }


    #endregion

    #region SKILL

    /// <summary>
    /// The key is __ + area + __, the same pattern upgrade items and GPGs data use, so names must
    /// differ across all three to keep their values separate.
    /// </summary>
    public void SetSkillAreaSkillNo(string skillArea, string skillNo)
    {
        ES2.Save(skillNo, "__" + skillArea + "__");
    }


    /// <summary>
    /// Returns an empty string when the area has never been assigned.
    /// </summary>
    public string GetSkillAreaSkillNo(string skillArea)
    {
        string skillNo = string.Empty;

        if (ES2.Exists("__" + skillArea + "__"))
        {
            skillNo = ES2.Load<string>("__" + skillArea + "__");
        }
        return skillNo;
    }
    #endregion

    #region UPGRADE

    public void SetUpgradeItemStep(string itemNo, int step)
    {
        ES2.Save(step, "__" + itemNo + "__");
    }

    /// <summary>
    /// The default step is 1, and a stored 0 also reads as 1, so AddUpgradeItemStep on a 0 entry
    /// starts counting from 1.
    /// </summary>
    public int GetUpgradeItemStep(string itemNo)
    {
        int step = 1;

        if (ES2.Exists("__" + itemNo + "__"))
        {
            step = ES2.Load<int>("__" + itemNo + "__");
        }
        //step can't be 0 (is base step set data)
        if(step == 0) { step = 1; }

        return step;
    }

    public void AddUpgradeItemStep(string itemNo, int step)
    {
        int now = GetUpgradeItemStep(itemNo);

        now += step;

        SetUpgradeItemStep(itemNo, now);
    }



    #endregion

    #region WEAPON UPGRADE

    public void SetNowWeaponLevel(int lv)
    {
        ES2.Save(lv, "__WEAPON__LV__");
    }

    public int GetNowWeaponLevel()
    {
        int lv = 0;

        if (ES2.Exists("__WEAPON__LV__"))
        {
            lv = ES2.Load<int>("__WEAPON__LV__");
        }
        return lv;
    }


    /// <summary>
    /// Each weapon level keeps its own step under a key that contains the level number; unsaved
    /// levels read as step 0.
    /// </summary>
    public void SetUpgradeWeaponStep(int lv, int step)
    {
        ES2.Save(step, "__WEAPON__LV__" + lv + "__STEP__");
    }

    public int GetUpgradeWeaponStep(int lv)
    {
        int step = 0;

        if (ES2.Exists("__WEAPON__LV__" + lv + "__STEP__"))
        {
            step = ES2.Load<int>("__WEAPON__LV__" + lv + "__STEP__");
        }

        return step;
    }


    #endregion

    #region GooleGamesService(GPGs) Data

    public void SetGPGsData(string id, long cnt)
    {
        ES2.Save(cnt, "__" + id + "__");
    }

    public long GetGPGsData(string id)
    {
        long cnt = 0;

        if (ES2.Exists("__" + id + "__"))
        {
            cnt = ES2.Load<long>("__" + id + "__");
        }

        return cnt;
    }

    /// <summary>
    /// Returns the updated total after saving it.
    /// </summary>
    public long AddGPGsData(string id, long cnt)
    {
        long now = GetGPGsData(id);

        now += cnt;

        SetGPGsData(id, now);

        return now;
    }

    #endregion

    #region GooleGamesService(GPGs) Achivement

    /// <summary>
    /// Unlock flags use an __ACHIEVEMENT__ prefix, which keeps them apart from the counters saved
    /// by SetGPGsData.
    /// </summary>
    public void SetGPGsAchievement(string id, bool isUnlock)
    {
        ES2.Save(isUnlock, "__ACHIEVEMENT__" + id + "__");
    }

    public bool GetGPGsAchievement(string id)
    {
        bool isUnlock = false;

        if (ES2.Exists("__ACHIEVEMENT__" + id + "__"))
        {
            isUnlock = ES2.Load<bool>("__ACHIEVEMENT__" + id + "__");
        }

        return isUnlock;
    }
    #endregion

    #region GAME SPEED

    public void SetGameWaveSpeed(int speed)
    {
        ES2.Save(speed, "__GAME_WAVE_SPEED__");
    }

    /// <summary>
    /// Speed defaults to 1 when it has never been set.
    /// </summary>
    public int GetGameWaveSpeed()
    {
        int speed = 1;

        if (ES2.Exists("__GAME_WAVE_SPEED__"))
        {
            speed = ES2.Load<int>("__GAME_WAVE_SPEED__");
        }

        return speed;
    }
    #endregion

    #region GUARD TOWER

    public void SetGuardTowerLevel(int type, int level)
    {
        ES2.Save(level, "__GUARD_TOWER_TYPE_" + type + "__");
    }

    /// <summary>
    /// Each tower type has its own key, and levels start at 1.
    /// </summary>
    public int GetGuardTowerLevel(int type)
    {
        int level = 1;

        if (ES2.Exists("__GUARD_TOWER_TYPE_" + type + "__"))
        {
            level = ES2.Load<int>("__GUARD_TOWER_TYPE_" + type + "__");
        }
        return level;
    }

    #endregion

    #region FEVER CNT

    public void SetFeverCnt(int cnt)
    {
        ES2.Save(cnt, "__FEVER_CNT__");
    }

    public int GetFeverCnt()
    {
        int cnt = 1;

        if (ES2.Exists("__FEVER_CNT__"))
        {
            cnt = ES2.Load<int>("__FEVER_CNT__");
        }
        return cnt;
    }

    /// <summary>
    /// Counts toward max and wraps around. With 1 stored, cnt 1 and max 3, the first call saves 2
    /// and returns false; the next reaches 3, saves 0 and returns true. After such a wrap the saved
    /// value is 0, while a count that was never saved reads as 1.
    /// </summary>
    public bool AddFeverCnt(int cnt, int max)
    {
       
        bool result = false;
        int now = GetFeverCnt();
        now += cnt;

        if (now >= max)
        {
            now = 0;
            result = true;
        }

        SetFeverCnt(now);

        return result;
    }

    #endregion

    #region UNITY ADS

    /// <summary>
    /// Stores the string that the ad button parses; "0" is the marker it checks for to mean no
    /// cooldown.
    /// </summary>
    public void SetUnityAdViewTime(string viewTime)
    {
        ES2.Save(viewTime, "__UNITY_AD_TIME__");
    }

    /// <summary>
    /// A missing key reads as "0", the same as a cleared cooldown.
    /// </summary>
    public string GetUnityAdViewTime()
    {
        string time = "0";

        if (ES2.Exists("__UNITY_AD_TIME__"))
        {
            time = ES2.Load<string>("__UNITY_AD_TIME__");
        }
        return time;
    }

    #endregion

    #region GAME CONFIG

	/// <summary>
	/// A value of 1 enables music and starts the current clip if it is not playing. Any other value
	/// pauses it, so a later enable resumes from the same point.
	/// </summary>
	public void SetConfigBGM(int value)
	{
        PlayerPrefs.SetInt(TAG_CONFIG_BGM, value);

        if (value == 1)
        {
            if (!_Audio[0].isPlaying)
            {
                _Audio[0].Play();
            }
        }
        else
        {
            _Audio[0].Pause();
        }
	}

	/// <summary>
	/// Kept in PlayerPrefs rather than ES2; music counts as on (1) until it is set.
	/// </summary>
	public int GetConfigBGM()
	{
        return PlayerPrefs.GetInt(TAG_CONFIG_BGM, 1);
	}


	/// <summary>
	/// Only saves the flag, because AudioPlayOneShot reads it on every call, so nothing needs
	/// stopping here.
	/// </summary>
	public void SetConfigSound(int value)
	{
        PlayerPrefs.SetInt(TAG_CONFIG_SOUND, value);
	}

	public int GetConfigSound()
	{
        return PlayerPrefs.GetInt(TAG_CONFIG_SOUND, 1);
	}
    #endregion
    #endregion
}
