/*
 * Drives the castle game end to end through GameHost commands (tap, press, drag, release, key) and
 * waits in game time, then checks the active scene, the text that GameHost.Show lists, and the
 * state held by ManagerGame.instance and the scene managers. Most tests enter play through
 * StartPlay. It runs Play.Start, reseeds Unity's random generator and lets a seed callback write
 * saved values before the first frames run. The help and the wave-1 story are skipped unless a
 * seed sets them back. Most tests end with Play.NoErrors, which fails with the whole engine log if
 * any error was logged.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The scene flow, saved progress, waves, hero, tower, kills, boss, stories and ending, through
/// the host's commands.</summary>
public class CastleTests
{
    /// <summary>
    /// Read at each use rather than stored, so after a scene restart it never refers to an earlier
    /// ManagerGame instance.
    /// </summary>
    static ManagerGame G { get { return ManagerGame.instance; } }

    /// <summary>Starts the castle scene past the help and the wave-1 story, seeded as given.</summary>
    public static string StartPlay(Action<ManagerGame> seed = null, string save = null)
    {
        // A null save gets a fresh save folder; passing the returned folder back in starts again
        // on the same saved progress.
        save = Play.Start("ScenePlayCastle", save);
        // Reseeds after the scene has started, so the random draws made during play are the same
        // on every run.
        UnityEngine.Random.InitState(7);
        // Marks the help as seen, so the help popup that otherwise opens seven seconds into the
        // first play does not appear.
        G.SetIsTutorialView(true);
        // Counts the wave-1 story as read unless the save already records a later one; the seed
        // runs after this, so it can undo either setting.
        if (G.GetStoryClearWaveNo() == 0) G.SetStoryClearWaveNo(1);
        seed?.Invoke(G);
        // One short wait lets the first frames run with the seeded values in place.
        GameHost.Wait(0.1f);
        return save;
    }

    /// <summary>
    /// Counts only exact name matches, for example spawned clones named like DeathCoil(Clone).
    /// </summary>
    static int Count(string name) { return Engine.SceneObjects().Count(go => go.name == name); }

    /// <summary>
    /// Polls done every 0.2 s of game time until it holds or the time is used up, then returns one
    /// last check; with 10 seconds it waits at most 50 times.
    /// </summary>
    static bool WaitFor(Func<bool> done, float seconds)
    {
        for (float t = 0f; t < seconds && !done(); t += 0.2f) GameHost.Wait(0.2f);
        return done();
    }

    [Fact]
    public void IntroLeadsThroughLoadingIntoPlay()
    {
        // With a fresh save the intro passes through the loading scene into play on wave 1 within
        // 4.5 s.
        Play.Start("SceneIntro");
        GameHost.Wait(4.5f);
        Assert.Equal("ScenePlayCastle", Engine.ActiveScene);
        Assert.Contains("TxtNowWaveNum: 1 Wave", GameHost.Show());
        Play.NoErrors();
    }

    [Fact]
    public void ProgressMadeInPlayIsThereAfterRestart()
    {
        string save = StartPlay();
        // Puts SKILL_02_01 in the first skill slot so the restart below can show it was saved with
        // the rest.
        G.SetSkillAreaSkillNo(ManagerGame.SKILL_AREA_01, "SKILL_02_01");
        string show = GameHost.Show();
        // A fresh save starts with 25,000 gold and 10 ruby.
        Assert.Contains("TxtGold: 25,000", show);
        Assert.Contains("TxtRuby: 10", show);
        // Skipping to wave 2 pays gold, so the wait ends as soon as gold rises above the starting
        // 25,000.
        GameHost.Run("tap BtnNextWave");
        Assert.True(WaitFor(() => G.GetGold() > 25000, 10f));
        long gold = G.GetGold();

        // Restarts the castle scene on the same save folder; the expected gold text uses
        // Utils.GetDisplayCurrency, the same grouping the HUD shows.
        StartPlay(null, save);
        show = GameHost.Show();
        Assert.Contains("TxtGold: " + Utils.GetDisplayCurrency(gold), show);
        Assert.Contains("TxtNowWaveNum: 2 Wave", show);
        Assert.Equal("SKILL_02_01", G.GetSkillAreaSkillNo(ManagerGame.SKILL_AREA_01));
        Play.NoErrors();
    }

    [Fact]
    public void EnemiesWalkToTheCastleUntilItFallsAndRestartReloads()
    {
        // Wave speed 3 is seeded so that three enemies are out after the two-second wait.
        StartPlay(g => g.SetGameWaveSpeed(3));
        CastleMN castle = ManagerScenePlayNormal.instance._Castle;
        Transform bar = castle._HUD._GoHUD.transform.Find("Health");
        // The castle health bar is a scaled transform; full health is an x scale of 1 and zero
        // health a scale of 0.
        Assert.Equal(1f, bar.localScale.x);
        GameHost.Wait(2f);
        Assert.Equal(3, GameObject.Find("GROUP_ENEMY").transform.childCount);
        // an enemy the hero only brushes past keeps walking to the castle
        GameObject enemy = GameObject.Find("GROUP_ENEMY").transform.GetChild(0).gameObject;
        Transform hero = GameObject.Find("Hero").transform;
        Vector3 heroAt = hero.position;
        // The hero stands on the enemy's spot for 0.2 s and is moved back, and 1.5 s later the
        // enemy must still target the castle.
        hero.position = enemy.transform.position;
        GameHost.Wait(0.2f);
        hero.position = heroAt;
        GameHost.Wait(1.5f);
        EnemyChildRegacyNormal legacy = enemy.GetComponent<EnemyChildRegacyNormal>();
        // Enemies come as either of two components; whichever one this enemy has, its target must
        // be named Castle.
        Assert.Equal("Castle", (legacy != null ? legacy._Target : enemy.GetComponent<EnemyChildHumanoidNormal>()._Target).name);
        // Setting 30 HP on both the castle data and its HUD lets the enemies bring it down within
        // the 20 s wait.
        castle._CastleInfo._NowHP = castle._HUD._Health = 30;
        Assert.True(WaitFor(() => GameObject.Find("ResultDie") != null, 20f));
        Assert.True(castle._CastleInfo._NowHP <= 0);
        Assert.Equal(0f, bar.localScale.x);
        Assert.Contains("TxtResultDie: Defeat", GameHost.Show());
        long gold = G.GetGold();

        // Restart reloads the scene: a new castle at the full 3000 HP, no defeat panel, and the
        // gold held at defeat is kept.
        GameHost.Run("tap BtnRestart");
        GameHost.Wait(0.1f);
        Assert.NotEqual(castle, ManagerScenePlayNormal.instance._Castle);
        Assert.Equal(3000, ManagerScenePlayNormal.instance._Castle._CastleInfo._NowHP);
        Assert.Null(GameObject.Find("ResultDie"));
        Assert.Equal(gold, G.GetGold());
        Play.NoErrors();
    }

    [Fact]
    public void HeroMovesAttacksAndUsesSkillsWithCoolDowns()
    {
        StartPlay(g =>
        {
            // Death coil step 3 is checked below as three coil clones and fire breath step 6 as a
            // breath bullet with damage 11.
            g.SetUpgradeItemStep(ManagerGame.UPGRADE_ITEM_SKILL_DEATH_COIL, 3);
            g.SetUpgradeItemStep(ManagerGame.UPGRADE_ITEM_SKILL_FIRE_BREATH, 6);
        });
        Vector3 start = GameObject.Find("Hero").transform.position;
        // Pressing and dragging the stick for one second moves the hero more than 4 units along z.
        GameHost.Run("press MyStick");
        GameHost.Run("drag MyStick 200 300");
        GameHost.Wait(1f);
        GameHost.Run("release MyStick");
        Assert.True(GameObject.Find("Hero").transform.position.z > start.z + 4f);

        GameHost.Run("press BtnA");
        GameHost.Wait(0.4f);
        GameHost.Run("release BtnA");
        Assert.Equal(3, Count("DeathCoil(Clone)"));
        GameHost.Wait(1f);
        GameHost.Run("press BtnB");
        GameHost.Wait(0.4f);
        GameHost.Run("release BtnB");
        Assert.Equal(11, GameObject.Find("FireBreath(Clone)").GetComponent<DtoBullet>()._Damage);

        GameHost.Wait(1f);
        // After the shield and the meteor are cast, C shows a cooldown of 4 and D of 5 and refuses
        // taps; 5 s later D's counter is gone and it is enabled again.
        GameHost.Run("tap BtnSkillC");
        GameHost.Wait(0.5f);
        Assert.Equal(1, Count("LightningShield(Clone)"));
        GameHost.Run("tap BtnSkillD");
        GameHost.Wait(0.5f);
        Assert.NotNull(GameObject.Find("Meteor(Clone)"));
        string show = GameHost.Show();
        Assert.Contains("[BtnSkillC] disabled", show);
        Assert.Contains("TxtSkillButtonCDelayCount: 4", show);
        Assert.Contains("TxtSkillButtonD_DelayCount: 5", show);
        // A tap on a button that does not react returns this text instead of an empty string.
        Assert.Equal("button BtnSkillD does not respond", GameHost.Run("tap BtnSkillD"));
        GameHost.Wait(5f);
        show = GameHost.Show();
        Assert.DoesNotContain("TxtSkillButtonD_DelayCount", show);
        Assert.DoesNotContain("[BtnSkillD] disabled", show);
        Play.NoErrors();
    }

    [Fact]
    public void FeverLiftsTheHeroAndEnemiesCanKillHim()
    {
        // A kill adds 1 to the fever count (see the kill test), so 99 reaches 100 once the first
        // kill lands.
        StartPlay(g => { g.SetFeverCnt(99); g.SetGameWaveSpeed(3); });
        Assert.True(WaitFor(() => G.GetNowWaveKillCount() > 0, 10f));
        GameHost.Run("tap BtnSkillC");
        // The fever tap is sent once skill C's attack 6 clip has stopped, stepping one frame at 30
        // per second.
        Animation clips = GameObject.Find("Hero").GetComponent<Animation>();
        while (clips.IsPlaying("attack 6")) GameHost.Wait(1f / 30f);
        Assert.Equal("", GameHost.Run("tap BtnSkillFever")); // in the frame the skill's clip ends
        GameHost.Wait(1f);
        // One second later fever is on, with the AllTarget effect and the hero flying; 9.5 s after
        // that it has ended.
        Assert.True(ManagerPlay.instance._IsFeverMode);
        Assert.NotNull(GameObject.Find("AllTarget(Clone)"));
        Assert.Contains("Hero plays fly", GameHost.Show());
        GameHost.Wait(9.5f);
        Assert.False(ManagerPlay.instance._IsFeverMode);

        PlayerBase hero = ManagerPlay.instance._PlayerBase;
        hero.transform.position = new Vector3(0f, 0f, -7f); // where the enemies stop before the castle
        // With 15 HP at the enemies' stopping point the hero dies; the defeat panel then appears
        // for the hero's death too, with the hero in DEATH state.
        hero._PlayerInfo._HP = 15;
        Assert.True(WaitFor(() => GameObject.Find("ResultDie") != null, 20f));
        Assert.Equal(PlayerBase.ActionState.DEATH, hero._AS);
        Play.NoErrors();
    }

    [Fact]
    public void GuardTowerFiresHomingBoltsWithTheUpgradeDamage()
    {
        // Tower step 5 gives bolts with damage 30, and the bolts must get a kill within 5 s.
        StartPlay(g => g.SetUpgradeItemStep(ManagerGame.UPGRADE_ITEM_TOWER, 5));
        Assert.True(WaitFor(() => GameObject.Find("TowerBolt(Clone)") != null, 10f));
        GameObject bolt = GameObject.Find("TowerBolt(Clone)");
        Assert.Equal(30, bolt.GetComponent<DtoBullet>()._Damage);
        Assert.True(WaitFor(() => G.GetNowWaveKillCount() > 0, 5f));
        Play.NoErrors();
    }

    [Fact]
    public void AKillPaysGoldExperienceFeverAndCounts()
    {
        // Level 2 with 995 experience: one kill lifts the hero to level 3 with 15 left over, ATK
        // rises to 11, and HP, lowered to 50 here, is back at 100.
        StartPlay(g => { g.SetHeroLevel(2); g.SetHeroExp(995); g.SetFeverCnt(10); });
        PlayerBase hero = ManagerPlay.instance._PlayerBase;
        hero._PlayerInfo._HP = 50;
        Assert.True(WaitFor(() => G.GetNowWaveKillCount() > 0, 10f));
        // One kill pays 100 gold on top of 25,000 and shows a +100 gold effect.
        Assert.Equal(25100, G.GetGold());
        Assert.Equal("+100", GameObject.Find("EffGold(Clone)").GetComponent<tk2dTextMesh>().text);
        Assert.Equal(3, G.GetHeroLevel());
        Assert.Equal(15ul, G.GetHeroExp());
        Assert.Equal(11, hero._PlayerInfo._ATK);
        Assert.Equal(100, hero._PlayerInfo._HP);
        // The same kill adds one each to fever, the kill mission, the 100-kill achievement, the
        // total kills and the wave counter of 1 out of 100.
        Assert.Equal(11, G.GetFeverCnt());
        Assert.Equal(1, G.GetMissionNowCnt(ManagerGame.MISSION_KILL_MONSTER));
        Assert.Equal(1, G.GetGPGsData(ManagerGpgsScript.A_MONSTER_KILL_100));
        Assert.Equal(1, G.GetTotalMonsterKill());
        Assert.Contains("TxtWaveCount: 1/100", GameHost.Show());
        Play.NoErrors();
    }

    [Fact]
    public void BossIsCalledFoughtPaidAndTheReviewQuestionComes()
    {
        // 99 of wave 1's 100 kills, so the next kill brings up the boss call button.
        StartPlay(g => g.SetNowWaveKillCount(99));
        Assert.True(WaitFor(() => GameObject.Find("BtnBossCall") != null, 10f));
        // The call goes through a talk line and a yes/no question; Yes starts the teleport effect,
        // and 6.5 s later the boss is out with 300 HP.
        GameHost.Run("tap BtnBossCall");
        Assert.Contains("TxtMsg: Their leader is a little stronger than me.", GameHost.Show());
        GameHost.Run("tap BtnNext");
        Assert.Contains("TxtAnswer: Call the boss", GameHost.Show());
        GameHost.Run("tap BtnAnswerYes");
        Assert.NotNull(GameObject.Find("EffTeleportation(Clone)"));
        GameHost.Wait(6.5f);
        DtoEnemy boss = ManagerScenePlayNormal.instance._BossInfo;
        Assert.Equal("T_ENEMY_BOSS", boss.tag);
        string show = GameHost.Show();
        Assert.Contains("TxtBossName: Bone Colossus", show);
        Assert.Contains(" / 300", show);

        // The boss is left with 5 HP and the hero is moved to z -3 with attack held, so the boss
        // dies and the result popup with its continue button appears.
        boss._HP = 5;
        ManagerPlay.instance._PlayerBase.transform.position = new Vector3(0f, 0f, -3f);
        GameHost.Run("press BtnA");
        Assert.True(WaitFor(() => GameObject.Find("BtnContinue") != null, 10f));
        // The kill marks the boss as found in the monster book and the result shows its big
        // picture, 1,000 gold, 5 ruby and 390 experience.
        Assert.True(G.GetMonsterDic("E_BOSS_SKULL_001"));
        Assert.Equal("BIG_E_BOSS_SKULL_001", ManagerScenePlayNormal.instance._UI._PopupBossResult._PicMonster.sprite.name);
        show = GameHost.Show();
        Assert.Contains("TxtMonsterName: Bone Colossus", show);
        Assert.Contains("TxtGold: 1,000", show);
        Assert.Contains("TxtRuby: 5", show);
        Assert.Contains("TxtExp: 390", show);
        // Balances are read just before Continue, because Continue is what pays the 1,000 gold and
        // 5 ruby.
        GameHost.Run("release BtnA");
        long gold = G.GetGold();
        int ruby = G.GetRuby();
        GameHost.Run("tap BtnContinue");
        Assert.Equal(gold + 1000, G.GetGold());
        Assert.Equal(ruby + 5, G.GetRuby());
        // After Continue play is on wave 2, the boss wave is 2 and the game runs at normal speed.
        Assert.Equal(2, G.GetWaveNumber());
        Assert.Equal(2, G.GetBossWaveNumber());
        Assert.Equal(1f, Time.timeScale);

        // About 10.5 s later the review question opens and is marked as shown; Yes opens a link,
        // which the log records as OpenURL.
        GameHost.Wait(10.5f);
        Assert.Contains("TxtMsg: Enjoying the defence?", GameHost.Show());
        Assert.True(G.GetIsReviewPopupView());
        GameHost.Run("tap BtnYes");
        Assert.Contains(Engine.Log, l => l.StartsWith("OpenURL"));
        Play.NoErrors();
    }

    [Fact]
    public void StoriesPauseTheGameAndTheEndingStoryLeadsToTheEnding()
    {
        // Story clear wave 0 makes the wave-1 story play, and the game is paused at time scale 0
        // while it shows.
        StartPlay(g => g.SetStoryClearWaveNo(0));
        Assert.Equal(0f, Time.timeScale);
        string[] lines = new string[4];
        // Four taps on Next pass four different lines; the story then closes, the game resumes and
        // wave 1's story is recorded as read.
        for (int i = 0; i < 4; i++)
        {
            lines[i] = GameHost.Show().Split('\n').First(l => l.StartsWith("TxtMsg: "));
            GameHost.Run("tap BtnNext");
        }
        Assert.Equal(4, lines.Distinct().Count());
        Assert.Null(GameObject.Find("PopupTalkStory"));
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(1, G.GetStoryClearWaveNo());

        // At wave 48 with wave 47's story read the ending story plays, and six taps through it
        // switch to the ending scene.
        StartPlay(g => { g.SetWaveNumber(48); g.SetStoryClearWaveNo(47); });
        Assert.Equal(0f, Time.timeScale);
        for (int i = 0; i < 6; i++) GameHost.Run("tap BtnNext");
        Assert.Equal("SceneEnding", Engine.ActiveScene);
        Play.NoErrors();
    }

    [Fact]
    public void EndingShowsTheRunResetsItAndAsksBeforeQuitting()
    {
        Play.Start("SceneEnding");
        G.SetTotalMonsterKill(0);
        G.SetTotalGold(56789);
        G.SetTotalPlayTimeSecond(3725);
        G.SetWaveNumber(48);
        // The totals are written after the ending scene starts; this wait lets it read and show
        // them.
        GameHost.Wait(0.1f);
        string show = GameHost.Show();
        Assert.Contains("TxtTotalMonsterKill: 0", show);
        Assert.Contains("TxtTotalGold: 56,789", show);
        // 3725 seconds shows as hours, minutes and seconds: 1 h, 2 min, 5 s.
        Assert.Contains("TxtTotalPlayTime: 01 : 02 : 05", show);
        // Showing the ending also counts one full clear and starts the run over at wave 1 with no
        // kills.
        Assert.Equal(1, G.GetAllClearWaveCnt());
        Assert.Equal(1, G.GetWaveNumber());
        Assert.Equal(0, G.GetTotalMonsterKill());

        // Quit does nothing until Escape has been pressed once; after that it asks first, and No
        // leaves the game running.
        GameHost.Run("tap BtnQuit");
        Assert.Null(GameObject.Find("DialogYesNoQuit"));
        GameHost.Run("key Escape");
        GameHost.Run("tap BtnQuit");
        Assert.Contains("TxtMsg: Do you want to quit the game?", GameHost.Show());
        GameHost.Run("tap BtnNo");
        Assert.False(Engine.QuitRequested);
        GameHost.Run("tap BtnSceneIntro");
        Assert.Equal("SceneIntro", Engine.ActiveScene);
        Play.NoErrors();
    }

    [Fact]
    public void BossCallWaitsForTheWaveKillTargetAndEvenWavesAdvance()
    {
        // Wave 3 needs 300 kills: at 299 there is no boss call, and reaching 300 shows it and
        // hides the wave counter.
        StartPlay(g => { g.SetWaveNumber(3); g.SetNowWaveKillCount(299); });
        Assert.Null(GameObject.Find("BtnBossCall"));
        Assert.Contains("TxtWaveCount: 299/300", GameHost.Show());
        G.SetNowWaveKillCount(300);
        GameHost.Wait(0.1f);
        Assert.NotNull(GameObject.Find("BtnBossCall"));
        Assert.Null(GameObject.Find("BgWaveCount"));

        // Wave 4 is even, so its 400th kill moves straight on to wave 5, resets the kill count and
        // counts a wave-clear mission, with no boss call.
        StartPlay(g => { g.SetWaveNumber(4); g.SetNowWaveKillCount(399); });
        Assert.True(WaitFor(() => G.GetWaveNumber() == 5, 10f));
        Assert.Equal(0, G.GetNowWaveKillCount());
        Assert.Equal(1, G.GetMissionNowCnt(ManagerGame.MISSION_WAVE_CLEAR));
        Assert.Null(GameObject.Find("BtnBossCall"));
        Play.NoErrors();
    }

    [Fact]
    public void ExperienceCarriesOverOnLevelUpAndStopsAtTheTopLevel()
    {
        // At level 1 with 900, adding 250 levels up with 150 carried over, so level 1 takes 1000.
        StartPlay(g => g.SetHeroExp(900));
        ManagerPlay.instance.AddExp(250);
        Assert.Equal(2, G.GetHeroLevel());
        Assert.Equal(150ul, G.GetHeroExp());
        Assert.NotNull(GameObject.Find("EffLevelUp(Clone)"));
        // At level 50 added experience is ignored, so level and experience both stay as they were.
        G.SetHeroLevel(50);
        ManagerPlay.instance.AddExp(5000);
        Assert.Equal(50, G.GetHeroLevel());
        Assert.Equal(150ul, G.GetHeroExp());
    }

    [Fact]
    public void EnemyStatsFollowTheirLevelBossesAndEventZones()
    {
        StartPlay();
        LibEnemy lib = ManagerPlay.instance._LibEnemy;
        // Fresh copies of the enemy prefabs take their stats in their first frame; the skull copy
        // is flagged as in an event zone before that frame.
        DtoEnemy orc = UnityEngine.Object.Instantiate(lib._DicEnemy["E_ORC_001"]).GetComponent<DtoEnemy>();
        DtoEnemy rune = UnityEngine.Object.Instantiate(lib._DicEnemy["E_SKULL_001"]).GetComponent<DtoEnemy>();
        rune.GetComponent<EnemyBase>()._IsEvzone = true;
        DtoEnemy boss = UnityEngine.Object.Instantiate(lib._DicEnemyBoss["E_BOSS_ORC_001"]).GetComponent<DtoEnemy>();
        GameHost.Wait(0.1f);
        Assert.Equal(new long[] { 32, 12, 22, 101 }, new[] { orc._HP, orc._ATK, (long)orc._EnemyExp, orc._EnemyGold });
        Assert.Equal(new long[] { 150, 400, 2000 }, new[] { rune._HP, (long)rune._EnemyExp, rune._EnemyGold });
        Assert.Equal(new long[] { 350, 75, 356626, 1020 }, new[] { boss._HP, boss._ATK, (long)boss._EnemyExp, boss._EnemyGold });
        // Halving the wave target kill valence rate and reloading the dictionary halves a new
        // orc's experience and gold: 22 to 11 and 101 to 50, rounded down.
        ManagerPlay.instance._LibDictionary._WAVE_TARGET_KILL_VALENCE_RATE = 0.5f;
        ManagerPlay.instance._LibDictionary.Init();
        DtoEnemy easier = UnityEngine.Object.Instantiate(lib._DicEnemy["E_ORC_001"]).GetComponent<DtoEnemy>();
        GameHost.Wait(0.1f);
        Assert.Equal(new long[] { 11, 50 }, new[] { (long)easier._EnemyExp, easier._EnemyGold });
    }

    [Fact]
    public void CastleTakesDamageInProportionUnlessGodMode()
    {
        StartPlay();
        CastleMN castle = ManagerScenePlayNormal.instance._Castle;
        // 1000 damage out of 3000 leaves 2000 and a bar scale of 2/3; in god mode the same hit
        // changes nothing.
        castle.TakeDamage(1000);
        Assert.Equal(2000, castle._CastleInfo._NowHP);
        Assert.Equal(2f / 3f, castle._HUD._GoHUD.transform.Find("Health").localScale.x, 3);
        G._IsGodMode = true;
        castle.TakeDamage(1000);
        Assert.Equal(2000, castle._CastleInfo._NowHP);
    }
}
