/*
 * Holds the inspector-tuned balance numbers and turns them into per-level values for the hero,
 * normal and boss monsters, guard tower, HP potion, castle, skills and wave kill targets. Most
 * stats grow linearly as a start value plus (level - 1) times a rate, truncated to whole numbers.
 * Boss EXP and gold, potion gold and castle gold instead compound from a start value once per
 * level. Init precomputes normal-monster stats into a list indexed by level - 1, which
 * GetEnemyInfoByLevel reads, so Init must run first. A shared valence rate scales kill targets and
 * monster EXP and gold, and ManagerGame's god-mode flag overrides hero attack and boss kill
 * targets.
 */
using System.Collections.Generic;
using UnityEngine;

public class LibDictionary : MonoBehaviour
{
    //========================
    //========================
    [Header("- HERO CONFIG -")]
    [SerializeField]
    public long _HERO_HP_START = 100; // 히어로 기본 체력
    /// <summary>
    /// The HP gain is (level - 1) times this rate, truncated, so 0.2 adds one HP every five levels.
    /// It is not a percentage of the start value.
    /// </summary>
    [SerializeField]
    public float _HERO_HP_INCREASE_RATE = 0.2f; // 히어로 레벨 상승시마다 체력 증가율
    //------------
    [SerializeField]
    public long _HERO_ATK_START = 10; // 히어로 기본 공격력
    /// <summary>
    /// The attack gain works the same way as the HP gain, so 0.5 gives one extra attack every two
    /// levels.
    /// </summary>
    [SerializeField]
    public float _HERO_ATK_INCREASE_RATE = 0.5f; // 히어로 레벨 상승시마다 공격력 증가율
    //------------
    [SerializeField]
    public ulong _HERO_EXP_START = 1000; // 히어로 기본 EXP
    /// <summary>
    /// GetHeroLvByExp multiplies this rate by (level - 1) and by a power of two; see that method
    /// for the full formula.
    /// </summary>
    [SerializeField]
    public float _HERO_EXP_INCREASE_RATE = 0.05f;
    //------------
    [SerializeField]
    public int _MaxHeroLevel = 50; // 히어로 최대 레벨

    //========================
    //========================
    [Header("- MONSTER CONFIG -")]
    [SerializeField]
    public int _MONSTER_MAX_LEVEL = 60; // 적군 최대 레벨

    /// <summary>
    /// The monster HP, ATK, EXP and gold rates below each add (level - 1) times the rate to their
    /// start value, with truncation, so 0.2 adds one point every five levels.
    /// </summary>
    [SerializeField]
    public long _MONSTER_HP_START = 30; // 적군 시작 HP
    [SerializeField]
    public float _MONSTER_HP_INCREASE_RATE = 0.2f; // 적군 HP 레벨당 증가율

    [SerializeField]
    public long _MONSTER_ATK_START = 10;
    [SerializeField]
    public float _MONSTER_ATK_INCREASE_RATE = 0.2f; // 적군 ATK 레벨당 증가율

    [SerializeField]
    public ulong _MONSTER_EXP_START = 20; // EXP
    [SerializeField]
    public float _MONSTER_EXP_INCREASE_RATE = 0.2f;

    [SerializeField]
    public long _MONSTER_GOLD_START = 100; // GOLD 지급값
    [SerializeField]
    public float _MONSTER_GOLD_INCREASE_RATE = 0.1f;

    //========================
    //========================
    [Header("- MOSNTER BOSS CONFIG -")]
    [SerializeField]
    public int _MONSTER_BOSS_MAX_LEVEL = 100; // 적군 보스 최대 레벨
    /// <summary>
    /// This is a multiplier on a normal monster's HP at the same level, not a per-level rate. With
    /// 10, a boss has ten times that HP.
    /// </summary>
    [SerializeField]
    public float _MONSTER_BOSS_HP_INCREASE_RATE = 10;
    /// <summary>
    /// This multiplies a normal monster's attack at the same level.
    /// </summary>
    [SerializeField]
    public float _MONSTER_BOSS_ATK_INCREASE_RATE = 5;
    [SerializeField]
    public ulong _MONSTER_BOSS_EXP_START = 300; // EXP
    /// <summary>
    /// Boss EXP compounds at this rate once per level in GetMonsterBossMaxExp. That method writes
    /// 0.25 into this field when asked for a level of 50 or more, and the new value stays for all
    /// later calls.
    /// </summary>
    [SerializeField]
    public float _MONSTER_BOSS_EXP_INCREASE_RATE = 0.3f;
    [SerializeField]
    public long _MONSTER_BOSS_GOLD_START = 10000; // GOLD
    /// <summary>
    /// GetEnemyBossInfoByLevel uses this as a multiplier on the same-level normal monster's gold.
    /// GetMonsterBossMaxGold uses it as the per-level compound rate.
    /// </summary>
    [SerializeField]
    public float _MONSTER_BOSS_GOLD_INCREASE_RATE = 10;

    //========================
    //========================
    [Header("- GUARD TOWER -")]
    [SerializeField]
    public long _GUARD_TOWER_ATK_START = 10; // 기본 공격력
    /// <summary>
    /// Each level adds this fraction of the start attack, so 0.5 with a start of 10 adds 5 per
    /// level.
    /// </summary>
    [SerializeField]
    public float _GUARD_TOWER_ATK_INCREASE_RATE = 0.5f; // 상승 증가율
    [SerializeField]
    public long _GUARD_TOWER_GOLD_START = 5000; // 기본 CostGOLD
    [SerializeField]
    public float _GUARD_TOWER_GOLD_INCREASE_RATE = 0.5f; // CostGOLD 상승률
    [SerializeField]
    public int _GUARD_TOWER_MAX_LEVEL = 30; // 최대 레벨

    //========================
    //========================
    [Header("- HERO HP POTION -")]
    [SerializeField]
    public long _HERO_HP_POTION_GOLD_START = 5000; // 기본 CostGOLD
    /// <summary>
    /// This is a compound rate: each level adds this fraction of the previous level's cost,
    /// truncated.
    /// </summary>
    [SerializeField]
    public float _HERO_HP_POTION_GOLD_INCREASE_RATE = 0.3f; // CostGOLD 상승률
    //------------
    [SerializeField]
    public long _HERO_HP_POTION_HP_START = 100; // 기본 히어로 체력
    /// <summary>
    /// Each level adds this fraction of the start HP, so growth is linear.
    /// </summary>
    [SerializeField]
    public float _HERO_HP_POTION_HP_INCEASE_RATE = 0.4f; // 체력 상승률
    //------------
    [SerializeField]
    public int _HERO_HP_POTION_MAX_LEVEL = 30; // 최대 레벨

    //========================
    //========================
    [Header("- CASTLE -")]

    [SerializeField]
    public long _CASTLE_HP_START = 3000; // 기본 성벽 체력
    /// <summary>
    /// Each level adds this fraction of the start castle HP, so growth is linear.
    /// </summary>
    [SerializeField]
    public float _CASTLE_HP_INCREASE_RATE = 0.4f; // 성벽 체력

    [SerializeField]
    public long _CASTLE_HP_GOLD_START = 20000; // 기본 CostGOLD
    /// <summary>
    /// This is a compound rate like the potion cost rate.
    /// </summary>
    [SerializeField]
    public float _CASTLE_HP_GOLD_INCREASE_RATE = 0.3f; // CostGOLD 상승률
    //------------
    [SerializeField]
    public int _CASTLE_HP_MAX_LEVEL = 30; // 최대 레벨

    //========================
    [Header("- SKILL UPGRADE DEATH COIL -")]
    [SerializeField]
    public int _SKILL_DEATH_COIL_MAX_LEVEL = 5;
    [SerializeField]
    public int _SKILL_DEATH_COIL_RUBY_START = 10; // 기본 CostRuby
    /// <summary>
    /// This amount is added to the start ruby cost once for each level above 1.
    /// </summary>
    [SerializeField]
    public int _SKILL_DEATH_COIL_RUBY_INCREASE = 2; // 증가비율

    //========================
    [Header("- SKILL UPGRADE FIRE BREATH -")]
    [SerializeField]
    public int _SKILL_FIRE_BREATH_MAX_LEVEL = 6;
    [SerializeField]
    public int _SKILL_FIRE_BREATH_RUBY_START = 10; // 기본 CostRuby
    [SerializeField]
    public int _SKILL_FIRE_BREATH_RUBY_INCREASE = 2; // 증가비율
    [SerializeField]
    public long _SKILL_FIRE_BREATH_ATK_START = 1; // 기본 증가량(시작 데미지)
    [SerializeField]
    public long _SKILL_FIRE_BREATH_ATK_INCREASE = 2; // 증가량

    //========================
    [Header("- SKILL UPGRADE LIGHTNING SHIELD -")]
    [SerializeField]
    public int _SKILL_LIGHTNING_SHIELD_MAX_LEVEL = 7;
    [SerializeField]
    public int _SKILL_LGIHTNING_SHIELD_RUBY_START = 10; // 기본 CostRuby
    [SerializeField]
    public int _SKILL_LGIHTNING_SHIELD_RUBY_INCREASE = 3; // 증가비율
    [SerializeField]
    public int _SKILL_LGIHTNING_SHIELD_TARGET_CNT_START = 1; // 기본 대상수(시작)
    [SerializeField]
    public int _SKILL_LGIHTNING_SHIELD_TARGET_CNT_INCREASE = 1; // 대상수 증가치

    //========================
    [Header("- SKILL UPGRADE LIGHTNING STORM -")]
    [SerializeField]
    public int _SKILL_LIGHTNING_STORM_MAX_LEVEL = 7;
    [SerializeField]
    public int _SKILL_LIGHTNING_STORM_RUBY_START = 12; // 기본 CostRuby
    [SerializeField]
    public int _SKILL_LIGHTNING_STORM_RUBY_INCREASE = 3; // 증가비율
    [SerializeField]
    public long _SKILL_LIGHTNING_STORM_ATK_START = 3; // 기본 증가량(시작 데미지)
    [SerializeField]
    public long _SKILL_LIGHTNING_STORM_ATK_INCREASE = 3; // 증가량

    //========================
    [Header("- Wave Config -")]
    [SerializeField]
    public int _WAVE_TARGET_KILL_START = 100; // 최초 목표 킬수
    [SerializeField]
    public int _WAVE_TARGET_KILL_START_INCREASE = 100; // 최초 목표 킬수 증가 Valance
    /// <summary>
    /// This always scales boss kill targets. It scales monster EXP and gold only when it differs
    /// from 1.
    /// </summary>
    [SerializeField]
    public float _WAVE_TARGET_KILL_VALENCE_RATE = 1F; // 전체 난이도 값

    //========================
    private List<DtoEnemyInfo> _LstMonsterInfo;
    /// <summary>
    /// Holds cached stats for one monster level. Init fills these into _LstMonsterInfo, which stays
    /// null until Init runs, and sets _HP equal to _MaxHP.
    /// </summary>
    private class DtoEnemyInfo
    {
        public int _EnemyLv = 1;
        public ulong _EnemyExp = 10; // EXP
        public long _EnemyGold = 10; // GOLD
        public long _ATK = 1; // ATK
        public long _HP = 1;
        public long _MaxHP = 1;
    }

    private void Start()
    {
    }

    /// <summary>
    /// Rebuilds the table for levels 1 through _MONSTER_MAX_LEVEL from the current config values.
    /// Later inspector changes take effect only after another call.
    /// </summary>
    public void Init()
    {
        _LstMonsterInfo = new List<DtoEnemyInfo>();
        for (int i = 1; i <= _MONSTER_MAX_LEVEL; i++)
        {
            DtoEnemyInfo info = new DtoEnemyInfo();
            info._MaxHP = GetMonsterMaxHp(i);
            info._HP = info._MaxHP;
            info._ATK = GetMonsterMaxAtk(i);
            info._EnemyExp = GetMonsterMaxExp(i);
            info._EnemyGold = GetMonsterMaxGold(i);
            _LstMonsterInfo.Add(info);
        }
    }

    //========================
    public void GetHeroInitInfo(ref DtoPlayer info)
    {
        // Derives max HP, max EXP and attack from info._Lv and fills HP and _Exp to their max
        // values. Passing by ref lets the writes reach the caller's variable even if DtoPlayer is
        // a value type.
        info._MaxHp = GetHeroLvByHP(info._Lv);
        info._MaxExp = GetHeroLvByExp(info._Lv);
        info._HP = info._MaxHp;
        info._ATK = GetHeroLvByATK(info._Lv);
        info._Exp = info._MaxExp;
    }

    //========================
    public long GetHeroLvByATK(int lv)
    {
        long result = 0;
        // Example: level 4 gives 10 + (long)(3 * 0.5) = 10 + 1 = 11, because the fractional part
        // is dropped.
        result = _HERO_ATK_START + (long)((lv - 1) * _HERO_ATK_INCREASE_RATE);
        // God mode replaces the computed value at every level.
        if (ManagerGame.instance._IsGodMode)
        {
            result = 9999999999;
        }
        return result;
    }

    //========================
    public long GetHeroLvByHP(int lv)
    {
        long result = 0;
        // Example: level 6 gives 100 + (long)(5 * 0.2) = 101.
        result = _HERO_HP_START + (long)((lv - 1) * _HERO_HP_INCREASE_RATE);
        return result;
    }

    //========================
    public ulong GetHeroLvByExp(int lv)
    {
        ulong result = 0;
        // This sets the divisor for the doubling exponent: 5 below level 15, 6 for levels 15 to
        // 44, and 7 from 45 up. The curve therefore doubles less often at higher levels.
        int nCalc = 5; // 기본계산값
        if (lv >= 15 && lv < 45)
        {
            nCalc = 6;
        }
        else if (lv >= 45)
        {
            nCalc = 7;
        }
        // lv / nCalc is integer division. Level 10 gives 2^2 = 4, then 9 * 0.05 * 4 = 1.8,
        // truncated to 1, so 1001. Level 20 gives 2^3 = 8 and 19 * 0.05 * 8 = 7.6, so 1007. Level
        // 1 yields the start value.
        result = _HERO_EXP_START + (ulong)((lv - 1) * _HERO_EXP_INCREASE_RATE * (int)Mathf.Pow(2, lv / nCalc));
        return result;
    }

    //========================
    public void GetEnemyInfoByLevel(ref DtoEnemy enemy)
    {
        // Copies the cached stats stored at index level - 1. Init must have run, and the level
        // must be from 1 to _MONSTER_MAX_LEVEL, or the list access throws.
        enemy._MaxHP = _LstMonsterInfo[enemy._EnemyLv - 1]._MaxHP;
        enemy._HP = enemy._MaxHP;
        enemy._ATK = _LstMonsterInfo[enemy._EnemyLv - 1]._ATK;
        enemy._EnemyExp = _LstMonsterInfo[enemy._EnemyLv - 1]._EnemyExp;
        enemy._EnemyGold = _LstMonsterInfo[enemy._EnemyLv - 1]._EnemyGold;
    }

    public void GetEnemyBossInfoByLevel(ref DtoEnemy enemy)
    {
        // Boss stats are computed on demand rather than read from the table, so boss levels are
        // not limited to _MONSTER_MAX_LEVEL. At level 3, base HP is 30 + (long)(2 * 0.2) = 30, and
        // times 10 that gives 300.
        enemy._MaxHP = (long)(GetMonsterMaxHp(enemy._EnemyLv) * _MONSTER_BOSS_HP_INCREASE_RATE);
        enemy._HP = enemy._MaxHP;
        enemy._ATK = (long)(GetMonsterMaxAtk(enemy._EnemyLv) * _MONSTER_BOSS_ATK_INCREASE_RATE);
        // EXP uses the compounding boss formula, while gold multiplies the normal monster's gold.
        // At level 1 gold is 100 * 10 = 1000 with a valence rate of 1.
        enemy._EnemyExp = GetMonsterBossMaxExp(enemy._EnemyLv);
        enemy._EnemyGold = (long)(GetMonsterMaxGold(enemy._EnemyLv) * _MONSTER_BOSS_GOLD_INCREASE_RATE);
    }

    //========================
    private long GetMonsterMaxHp(int lv)
    {
        long result = 0;
        // Example: level 11 gives 30 + (long)(10 * 0.2) = 32.
        result = _MONSTER_HP_START + (long)((lv - 1) * _MONSTER_HP_INCREASE_RATE);
        return result;
    }

    //========================
    private long GetMonsterMaxAtk(int lv)
    {
        long result = 0;
        result = _MONSTER_ATK_START + (long)((lv - 1) * _MONSTER_ATK_INCREASE_RATE);
        return result;
    }

    //========================
    private ulong GetMonsterMaxExp(int lv)
    {
        ulong result = 0;
        result = _MONSTER_EXP_START + (ulong)((lv - 1) * _MONSTER_EXP_INCREASE_RATE);
        // Example: level 11 gives 20 + 2 = 22, and a valence rate of 1.5 turns that into 33.
        if (_WAVE_TARGET_KILL_VALENCE_RATE != 1)
        {
            result = (ulong)(result * _WAVE_TARGET_KILL_VALENCE_RATE);
        }
        return result;
    }

    //========================
    private long GetMonsterMaxGold(int lv)
    {
        long result = 0;
        result = _MONSTER_GOLD_START + (long)((lv - 1) * _MONSTER_GOLD_INCREASE_RATE);
        if (_WAVE_TARGET_KILL_VALENCE_RATE != 1)
        {
            result = (long)(result * _WAVE_TARGET_KILL_VALENCE_RATE);
        }
        return result;
    }

    //========================
    private ulong GetMonsterBossMaxExp(int lv)
    {
        ulong result = 0;
        // The lower rate is written into the field itself, so every later call at any level also
        // compounds at 0.25.
        if (lv >= 50)
        {
            _MONSTER_BOSS_EXP_INCREASE_RATE = 0.25f;
        }
        // Level 1 starts at the start EXP, and each further level adds the running total times the
        // rate, truncated. With 0.3 this gives 300, 390, then 507 at level 3.
        for (int i = 1; i <= lv; i++)
        {
            if (i == 1)
            {
                result += _MONSTER_BOSS_EXP_START;
            }
            else
            {
                result += (ulong)(result * _MONSTER_BOSS_EXP_INCREASE_RATE);
            }
        }
        // Valence scaling runs after compounding, so it multiplies the final total once.
        if (_WAVE_TARGET_KILL_VALENCE_RATE != 1)
        {
            result = (ulong)(result * _WAVE_TARGET_KILL_VALENCE_RATE);
        }
        return result;
    }

    //========================
    private long GetMonsterBossMaxGold(int lv)
    {
        long result = 0;
        // Gold compounds the same way; with a rate of 10 each level adds ten times the total,
        // giving 10000, 110000 and 1210000 for levels 1 to 3.
        for (int i = 1; i <= lv; i++)
        {
            if (i == 1)
            {
                result += _MONSTER_BOSS_GOLD_START;
            }
            else
            {
                result += (long)(result * _MONSTER_BOSS_GOLD_INCREASE_RATE);
            }
        }
        if (_WAVE_TARGET_KILL_VALENCE_RATE != 1)
        {
            result = (long)(result * _WAVE_TARGET_KILL_VALENCE_RATE);
        }
        return result;
    }

    //========================
    public long GetGuardTowerMaxAtk(int lv)
    {
        long result = 0;
        // Growth is linear in the start value: level 3 gives 10 + (long)(2 * 10 * 0.5) = 20.
        result = _GUARD_TOWER_ATK_START + (long)((lv - 1) * _GUARD_TOWER_ATK_START * _GUARD_TOWER_ATK_INCREASE_RATE);
        return result;
    }

    //========================
    public long GetGuardTowerMaxGold(int lv)
    {
        long result = 0;
        // Example: level 3 costs 5000 + 2 * 5000 * 0.5 = 10000.
        result = _GUARD_TOWER_GOLD_START + (long)((lv - 1) * _GUARD_TOWER_GOLD_START * _GUARD_TOWER_GOLD_INCREASE_RATE);
        return result;
    }

    //========================
    public long GetHeroHpPotionMaxHp(int lv)
    {
        long result = 0;
        // Example: level 3 heals 100 + (long)(2 * 100 * 0.4) = 180.
        result = _HERO_HP_POTION_HP_START + (long)((lv - 1) * _HERO_HP_POTION_HP_START * _HERO_HP_POTION_HP_INCEASE_RATE);
        return result;
    }

    //========================
    public long GetHeroHpPotionMaxGold(int lv)
    {
        long result = 0;
        // Cost compounds from the start value: 5000, 6500 and 8450 for levels 1 to 3 at 0.3. A
        // level below 1 skips the loop and returns 0.
        for (int i = 1; i <= lv; i++)
        {
            if (i == 1)
            {
                result += _HERO_HP_POTION_GOLD_START;
            }
            else
            {
                result += (long)System.Math.Truncate(result * _HERO_HP_POTION_GOLD_INCREASE_RATE);
            }
        }
        return result;
    }

    //========================
    public long GetCastleHpMaxHp(int lv)
    {
        long result = 0;
        // Example: level 3 gives 3000 + 2 * 3000 * 0.4 = 5400.
        result = _CASTLE_HP_START + (long)((lv - 1) * _CASTLE_HP_START * _CASTLE_HP_INCREASE_RATE);
        return result;
    }

    //========================
    public long GetCastleHpMaxGold(int lv)
    {
        long result = 0;
        // This compounds like the potion cost: 20000, 26000 and 33800 for levels 1 to 3 at 0.3.
        for (int i = 1; i <= lv; i++)
        {
            if (i == 1)
            {
                result += _CASTLE_HP_GOLD_START;
            }
            else
            {
                result += (long)System.Math.Truncate(result * _CASTLE_HP_GOLD_INCREASE_RATE);
            }
        }
        return result;
    }

    //========================
    public bool CheckBossCallKillCount(int waveNum, long killCnt)
    {
        bool isCall = false;
        // Reaching the target exactly counts, so with a target of 300 a kill count of 300 returns
        // true.
        if (killCnt >= GetBossCallKillCount(waveNum))
        {
            isCall = true;
        }
        return isCall;
    }

    //========================
    public bool CheckBossCallUiShow(int waveNum)
    {
        bool isCall = false;
        // Only even waves from 2 upward return true: 2, 4 and 6 show it, while 0, 1 and 3 do not.
        if (waveNum > 1 && waveNum % 2 == 0)
        {
            isCall = true;
        }
        return isCall;
    }

    //========================
    public int GetBossCallKillCount(int waveNum)
    {
        int nResult = _WAVE_TARGET_KILL_START;
        // The target is the wave number times the increase, scaled by the valence rate and
        // truncated. Wave 3 with 100 and a rate of 1 gives 300.
        nResult = waveNum * _WAVE_TARGET_KILL_START_INCREASE;
        nResult = (int)(nResult * _WAVE_TARGET_KILL_VALENCE_RATE);
        // God mode drops the target to 1, so a single kill is enough.
        if (ManagerGame.instance._IsGodMode)
        {
            nResult = 1;
        }
        return nResult;
    }

    //========================
    public int GetSkillDeathCoilMaxRuby(int lv)
    {
        int nResult = 1;
        // Cost is linear: level 3 costs 10 + 2 * 2 = 14 rubies.
        nResult = _SKILL_DEATH_COIL_RUBY_START + ((lv - 1) * (_SKILL_DEATH_COIL_RUBY_INCREASE));
        return nResult;
    }

    //========================
    public int GetSkillDeathCoilMissileCount(int lv)
    {
        int nResult = 1;
        // The missile count equals the skill level.
        nResult = lv;
        return nResult;
    }

    //========================
    public int GetSkillFireBreathMaxRuby(int lv)
    {
        int nResult = 1;
        nResult = _SKILL_FIRE_BREATH_RUBY_START + ((lv - 1) * (_SKILL_FIRE_BREATH_RUBY_INCREASE));
        return nResult;
    }

    //========================
    public long GetSkillFireBreathAtkPercent(int lv)
    {
        long nResult = 1;
        // Example: level 3 gives 1 + 2 * 2 = 5.
        nResult = _SKILL_FIRE_BREATH_ATK_START + ((lv - 1) * (_SKILL_FIRE_BREATH_ATK_INCREASE));
        return nResult;
    }

    //========================
    public int GetSkillLightningShieldMaxRuby(int lv)
    {
        int nResult = 1;
        // Example: level 2 costs 10 + 3 = 13.
        nResult = _SKILL_LGIHTNING_SHIELD_RUBY_START + ((lv - 1) * (_SKILL_LGIHTNING_SHIELD_RUBY_INCREASE));
        return nResult;
    }

    //========================
    public long GetSkillLightningShieldTargetCnt(int lv)
    {
        long nResult = 1;
        // The target count equals the skill level.
        nResult = lv;
        return nResult;
    }

    //========================
    public int GetSkillLightningStormMaxRuby(int lv)
    {
        int nResult = 1;
        nResult = _SKILL_LIGHTNING_STORM_RUBY_START + ((lv - 1) * (_SKILL_LIGHTNING_STORM_RUBY_INCREASE));
        return nResult;
    }

    //========================
    public long GetSkillLightningStormAtkPercent(int lv)
    {
        long nResult = 1;
        // Example: level 4 gives 3 + 3 * 3 = 12.
        nResult = _SKILL_LIGHTNING_STORM_ATK_START + ((lv - 1) * (_SKILL_LIGHTNING_STORM_ATK_INCREASE));
        return nResult;
    }
}
