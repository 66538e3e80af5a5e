/*
 * Exercises the castle scene's popups and HUD buttons through GameHost commands, then checks
 * prices, balances, levels, saved settings and what GameHost.Show lists. Most tests start play
 * with CastleTests.StartPlay and seed saved values in its callback. Run sends several commands in
 * turn and joins their replies, so an empty result means every command was taken, while a button
 * that does not react shows up as its refusal text. Active relies on GameObject.Find, which finds
 * only active objects. Ad timing is driven by writing past times into the saved ad-view time.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The castle scene's shop, weapons, missions, monster book, settings, help,
/// HUD buttons, Google Play Games, the back key and analytics, through the host's commands.</summary>
public class PopupTests
{
    static ManagerGame G { get { return ManagerGame.instance; } }

    /// <summary>
    /// Each command's reply is appended in order; an accepted command replies with an empty string.
    /// </summary>
    static string Run(params string[] lines) { return string.Concat(lines.Select(GameHost.Run)); }

    static bool Active(string name) { return GameObject.Find(name) != null; }

    /// <summary>
    /// The time that many seconds before now, as DateTime.ToBinary text, the form these tests store
    /// as the ad-view time.
    /// </summary>
    static string AdTime(int secondsAgo) { return DateTime.Now.AddSeconds(-secondsAgo).ToBinary().ToString(); }

    [Fact]
    public void ShopUpgradesForGoldAndRubyUntilFull()
    {
        // Lightning storm starts one below its top level 7 and the potion at level 2; the castle
        // is set to 100 HP so the upgrade's refill can be seen.
        CastleTests.StartPlay(g => { g.SetUpgradeItemStep(ManagerGame.UPGRADE_ITEM_SKILL_LIGHTNING_STORM, 6); g.SetUpgradeItemStep(ManagerGame.UPGRADE_ITEM_POTION_HP, 2); });
        CastleMN castle = ManagerScenePlayNormal.instance._Castle;
        castle._CastleInfo._NowHP = 100;
        Run("tap BtnPopupShop");
        Assert.Contains("TxtItemBuff: 1 Lv | Castle HP + 3,000\nTxtItemNextLevelByUp: 2 Lv next\n[BtnBuy]\nTxtUpgradeCost: 20,000", GameHost.Show());
        Assert.Contains("TxtItemBuff: 2 Lv | Potion heals 140", GameHost.Show());
        // The castle upgrade takes 20,000 of the 25,000 gold and sets the castle to its new
        // maximum of 4,200, the old 3,000 plus 1,200.
        Run("tap UP_ITEM_CASTLE/BtnBuy");
        Assert.Equal(5000, G.GetGold());
        Assert.Equal(2, G.GetUpgradeItemStep(ManagerGame.UPGRADE_ITEM_CASTLE));
        Assert.Equal(4200, castle._CastleInfo._NowHP);
        Assert.Contains("TxtItemBuff: 2 Lv | Castle HP + 4,200\nTxtItemNextLevelByUp: 3 Lv next\n[BtnBuy]\nTxtUpgradeCost: 26,000", GameHost.Show());

        // The tower takes the last 5,000 gold; the potion then finds no gold, stays at level 2 and
        // shows the not-enough-gold message.
        Run("tap UP_ITEM_TOWER/BtnBuy", "tap UP_ITEM_POTION_HP/BtnBuy");
        Assert.Equal(0, G.GetGold());
        Assert.Equal(2, G.GetUpgradeItemStep(ManagerGame.UPGRADE_ITEM_TOWER));
        Assert.Equal(2, G.GetUpgradeItemStep(ManagerGame.UPGRADE_ITEM_POTION_HP));
        Assert.Contains("TxtMsg: Not enough gold.", GameHost.Show());
        // Storm is paid in ruby: 10 is not enough, while 30 leaves 3 after a cost of 27 and
        // reaches level 7, after which the button shows full and refuses taps.
        Run("tap BtnOk", "tap UP_ITEM_SKILL_LIGHTNING_STORM/BtnBuy");
        Assert.Contains("TxtMsg: Not enough ruby.", GameHost.Show());
        Assert.Equal(10, G.GetRuby());

        G.SetRuby(30);
        Run("tap BtnOk", "tap UP_ITEM_SKILL_LIGHTNING_STORM/BtnBuy");
        Assert.Equal(3, G.GetRuby());
        Assert.Equal(7, G.GetUpgradeItemStep(ManagerGame.UPGRADE_ITEM_SKILL_LIGHTNING_STORM));
        Assert.True(Active("UP_ITEM_SKILL_LIGHTNING_STORM/TxtFullUp"));
        Assert.Equal("button UP_ITEM_SKILL_LIGHTNING_STORM/BtnBuy does not respond", Run("tap UP_ITEM_SKILL_LIGHTNING_STORM/BtnBuy"));
        Play.NoErrors();
    }

    [Fact]
    public void RubyPacksAreDeclinedAndAdsPayTwentyRubyThenCountDown()
    {
        CastleTests.StartPlay();
        // The ad offer pays 20 ruby, taking 10 to 30, and hides its button.
        Run("tap BtnUnityAd");
        Assert.Contains("TxtMsg: Watch a short video to get 20 ruby?", GameHost.Show());
        Run("tap BtnYes");
        Assert.Equal(30, G.GetRuby());
        Assert.False(Active("BtnUnityAd"));

        // Clearing the view time makes the ad available again in the ruby shop.
        G.SetUnityAdViewTime("0");
        // Both packs ask before buying; with purchases not set to succeed, ruby stays at 30.
        Run("tap BtnPopupShopRuby", "tap BtnInappRuby300");
        Assert.Contains("TxtMsg: Do you want to buy this ruby pack?", GameHost.Show());
        Run("tap BtnYes", "tap BtnInappRuby1000", "tap BtnYes");
        GameHost.Wait(1f);
        Assert.Equal(30, G.GetRuby());
        // The ad in the ruby shop adds 20 more and starts a two-minute reuse clock, read as 02:00
        // or 01:59 depending on the frame.
        Run("tap BtnAdView");
        GameHost.Wait(1f);
        Assert.Equal(50, G.GetRuby());
        Assert.Matches("TxtReuseTime: 0(2:00|1:59)", GameHost.Show());
        Assert.Equal("button BtnAdView does not respond", Run("tap BtnAdView"));
        Play.NoErrors();
    }

    [Fact]
    public void PaidRubyPackAddsItsRubyOnceConsumed()
    {
        Play.Start("SceneIntro");
        GameHost.Wait(4.5f);
        // Purchases succeed only inside this block; finally restores the default even if a command
        // throws, so later tests still see failing purchases.
        AndroidInAppPurchaseManager.Client.PurchasesSucceed = true;
        try
        {
            Run("tap BtnPopupShopRuby", "tap BtnInappRuby1000", "tap BtnYes");
            GameHost.Wait(0.2f);
        }
        finally { AndroidInAppPurchaseManager.Client.PurchasesSucceed = false; }
        Assert.Equal(1210, G.GetRuby());
        Play.NoErrors();
    }

    [Fact]
    public void WeaponStepsForGoldOrRubyOpenTheNextWeaponAndRaiseAtk()
    {
        CastleTests.StartPlay(g => g.SetRuby(100));
        Run("tap BtnPopupWeapon");
        // Twenty weapons are listed, and the second weapon's gold button refuses taps while the
        // first is not yet full.
        Assert.Equal(20, GameObject.Find("PopupWeapon/ContainerContent").transform.childCount);
        Assert.Equal("button BtnBuyGold#2 does not respond", Run("tap BtnBuyGold#2"));
        // Three gold steps end at 4,000 gold with a not-enough-gold message; three ruby steps take
        // 100 to 97, leaving weapon 1 full at 5/5 with ATK +30 and hero ATK 40.
        Run("tap BtnBuyGold", "tap BtnBuyGold", "tap BtnBuyGold");
        Assert.Equal(4000, G.GetGold());
        Assert.Contains("TxtMsg: Not enough gold.", GameHost.Show());
        Run("tap BtnOk", "tap BtnBuyRuby", "tap BtnBuyRuby", "tap BtnBuyRuby");
        Assert.Equal(97, G.GetRuby());
        string show = GameHost.Show();
        Assert.Contains("TxtHeroATK: 40", show);
        Assert.Contains("TxtLvStep: Lv 5/5\nTxtAtk: ATK + 30\n[BtnBuyGold] disabled\nTxtFullUp: FULL", show);

        // Buying once more opens weapon 2 at step 1, makes it the current weapon and raises hero
        // ATK to 50.
        Run("tap BtnBuyRuby");
        Assert.Equal(1, G.GetUpgradeWeaponStep(2));
        Assert.Equal(2, G.GetNowWeaponLevel());
        Assert.Contains("TxtHeroATK: 50", GameHost.Show());
        Play.NoErrors();
    }

    [Fact]
    public void FinishedMissionPaysItsRubyBonusOnce()
    {
        CastleTests.StartPlay();
        // Reports one wave clear, which meets level 1's target of 1 and offers a 2-ruby bonus.
        ManagerPlay.instance._LibMission.CheckMissionComplete(ManagerGame.MISSION_WAVE_CLEAR, 1);
        Run("tap BtnPopupMission");
        Assert.Contains("TxtMissionState: 1 / 1\n[BtnComplete]\nTxtBonus: 2", GameHost.Show());
        Assert.Equal("button MS_KILL_MONSTER/BtnComplete does not respond", Run("tap MS_KILL_MONSTER/BtnComplete"));
        // Collecting takes ruby from 10 to 12 once; the target then rises to 2 and the button is
        // no longer interactable.
        Run("tap MS_WAVE_CLEAR/BtnComplete");
        Assert.Equal(12, G.GetRuby());
        Assert.Contains("TxtMissionState: 1 / 2\n[BtnComplete] not interactable", GameHost.Show());
        Play.NoErrors();
    }

    [Fact]
    public void MonsterBookNamesAndPicturesTheFoundBossesOnly()
    {
        // With only E_BOSS_ORC_001 found, slot 13 of the 24 shows its picture and name, and the
        // other 23 show the empty picture with no name.
        CastleTests.StartPlay(g => g.SetMonsterDic("E_BOSS_ORC_001", true));
        Run("tap BtnPopupMonsterDic");
        ListeItemMonsterDicGrid2[] items = GameObject.Find("PopupMonsterDic").GetComponentsInChildren<ListeItemMonsterDicGrid2>();
        Assert.Equal(24, items.Length);
        Assert.Equal(new[] { 13 }, Enumerable.Range(0, 24).Where(i => items[i]._Pic.gameObject.activeSelf));
        Assert.Equal(23, items.Count(i => i._PicEmpty.gameObject.activeSelf && i._TxtMonsterName.text == string.Empty));
        Assert.Equal("DIC_E_BOSS_ORC_001", items[13]._Pic.sprite.name);
        Assert.Contains("TxtMonsterName: Orc Chieftain", GameHost.Show());
        Play.NoErrors();
    }

    [Fact]
    public void SoundSettingsToggleAndStayAfterRestart()
    {
        string save = CastleTests.StartPlay();
        // Source 0 plays the music; the one-shot count on source 1 shows whether any effect sound
        // played.
        AudioSource[] audio = G.GetComponents<AudioSource>();
        Assert.True(audio[0].isPlaying);
        // Turning effects and music off stops the music, and closing the popup afterwards plays no
        // effect sound.
        Run("tap BtnPopupSetting", "tap BtnEffect", "tap BtnBgm");
        Assert.True(Active("ImgEffectDisable") && Active("ImgBgmDisable"));
        Assert.False(audio[0].isPlaying);
        int shots = audio[1].oneShotCount;
        Run("tap BtnClose");
        Assert.Equal(shots, audio[1].oneShotCount);

        // A restart on the same save keeps both off; turning music back on starts it again.
        CastleTests.StartPlay(null, save);
        Assert.False(G.GetComponents<AudioSource>()[0].isPlaying);
        Run("tap BtnPopupSetting");
        Assert.True(Active("ImgEffectDisable") && Active("ImgBgmDisable"));
        Run("tap BtnBgm");
        Assert.False(Active("ImgBgmDisable"));
        Assert.True(G.GetComponents<AudioSource>()[0].isPlaying);
        Play.NoErrors();
    }

    [Fact]
    public void HelpComesSevenSecondsIntoTheFirstPlayAndPausesUntilClosed()
    {
        CastleTests.StartPlay(g => g.SetIsTutorialView(false));
        // Help is due seven seconds into play: absent at 6.7 s and open at 7.0 s on page 1 of 2,
        // with the game paused.
        GameHost.Wait(6.7f);
        Assert.False(Active("PopupHelp"));
        GameHost.Wait(0.3f);
        Assert.Contains("TxtPageNumber: 1 / 2", GameHost.Show());
        Assert.True(Active("Help1") && !Active("Help2"));
        Assert.Equal(0f, Time.timeScale);
        // Next twice goes through both pages, closes the help, resumes the game and records the
        // help as viewed.
        Run("tap PopupHelp/BtnNext");
        Assert.Contains("TxtPageNumber: 2 / 2", GameHost.Show());
        Assert.True(Active("Help2") && !Active("Help1"));
        Run("tap PopupHelp/BtnNext");
        Assert.False(Active("PopupHelp"));
        Assert.Equal(1f, Time.timeScale);
        Assert.True(G.GetIsTutorialView());
        Play.NoErrors();
    }

    [Fact]
    public void RepairAutoPlayWaveSpeedNextWaveAndReset()
    {
        CastleTests.StartPlay();
        CastleMN castle = ManagerScenePlayNormal.instance._Castle;
        // Repairing from 2,750 fills the castle to 3,000 for 300 gold, taking 25,000 to 24,700.
        castle._CastleInfo._NowHP = 2750;
        Run("tap BtnCastleHp");
        GameHost.Wait(1.5f);
        Assert.Equal(3000, castle._CastleInfo._NowHP);
        Assert.Equal(24700, G.GetGold());
        // From 1,000, two taps 0.6 s apart end at 1,200.
        castle._CastleInfo._NowHP = 1000;
        Run("tap BtnCastleHp");
        GameHost.Wait(0.6f);
        Run("tap BtnCastleHp");
        GameHost.Wait(1f);
        Assert.Equal(1200, castle._CastleInfo._NowHP);

        Vector3 start = GameObject.Find("Hero").transform.position;
        // Auto play moves the hero and casts the lightning shield within 3 s; touching the stick
        // hands control back.
        Run("tap BtnAutoPlay");
        GameHost.Wait(3f);
        Assert.True(ManagerPlay.instance._IsAutoPlay);
        Assert.NotEqual(start, GameObject.Find("Hero").transform.position);
        Assert.True(Active("LightningShield(Clone)"));
        Run("press MyStick", "drag MyStick 200 300", "release MyStick");
        Assert.False(ManagerPlay.instance._IsAutoPlay);

        // Each tap moves the wave speed on: two taps from 1 reach 3 and a third wraps back to 1;
        // Next wave then moves to wave 2, and Reset reloads the scene with a new castle.
        Run("tap BtnGameWaveSpeedChange", "tap BtnGameWaveSpeedChange");
        Assert.Equal(3, G.GetGameWaveSpeed());
        Assert.Equal("WAVE_SPEED_3", GameObject.Find("IconWaveSpeed").GetComponent<Image>().sprite.name);
        Run("tap BtnGameWaveSpeedChange", "tap BtnNextWave");
        Assert.Equal(1, G.GetGameWaveSpeed());
        Assert.Equal(2, G.GetWaveNumber());
        Run("tap BtnReset");
        GameHost.Wait(0.1f);
        Assert.NotEqual(castle, ManagerScenePlayNormal.instance._Castle);
        Play.NoErrors();
    }

    [Fact]
    public void GooglePlayGamesSignsInAndShowsAchievementsAndScores()
    {
        // Wave 10 is even with 999 of its 1,000 kills, so one kill moves on to wave 11; the
        // wave-clear leaderboard value starts at 7.
        CastleTests.StartPlay(g => { g.SetGPGsData(ManagerGpgsScript.L_WAVE_CLEAR, 7); g.SetRuby(10); g.SetWaveNumber(10); g.SetNowWaveKillCount(999); g.SetStoryClearWaveNo(10); });
        Assert.True(G._IsGPGsLoginSuccess);
        // Buying a death coil step reports steps toward the death coil achievement.
        Run("tap BtnPopupShop", "tap UP_ITEM_SKILL_DEATH_COIL/BtnBuy", "tap BtnClose");
        // At 99 of the 100-kill achievement, the next kill unlocks it.
        G.SetGPGsData(ManagerGpgsScript.A_MONSTER_KILL_100, 99);
        long kills = G.GetTotalMonsterKill();
        Run("press BtnA");
        // Holds attack for up to 30 s until the total kill count changes.
        for (int i = 0; i < 60 && G.GetTotalMonsterKill() == kills; i++) GameHost.Wait(0.5f);
        Run("release BtnA");
        Assert.Equal(11, G.GetWaveNumber());
        GameHost.Wait(11f);
        // After 11 s the achievement and leaderboard pages are opened, and the log must show both
        // unlocks, the death coil steps and a leaderboard score of 8.
        Run("tap BtnGPGsMission", "tap BtnGPGsRank");
        Assert.Contains("  unlocked " + ManagerGpgsScript.A_MONSTER_KILL_100, Engine.Log);
        Assert.Contains("  unlocked " + ManagerGpgsScript.A_WAVE_CLEAR_10, Engine.Log);
        Assert.Contains(Engine.Log, l => l.StartsWith("  " + ManagerGpgsScript.A_SPELL_DEATH_COIL_COMPLETE + " steps "));
        Assert.Contains("  " + ManagerGpgsScript.L_WAVE_CLEAR + " 8", Engine.Log);
        Play.NoErrors();
    }

    [Fact]
    public void BackKeyAsksToQuitAndYesQuits()
    {
        CastleTests.StartPlay();
        // The back key asks before quitting and Yes requests a quit; on the ending scene Escape
        // and then Quit lead to the same question.
        Run("key Escape");
        Assert.Contains("TxtMsg: Do you want to quit the game?", GameHost.Show());
        Run("tap BtnYes");
        Assert.True(Engine.QuitRequested);

        Play.Start("SceneEnding");
        Run("key Escape", "tap BtnQuit", "tap BtnYes");
        Assert.True(Engine.QuitRequested);
        Play.NoErrors();
    }

    [Fact]
    public void EachSceneSendsItsAnalyticsView()
    {
        Play.Start("SceneIntro");
        GameHost.Wait(4.5f);
        // Substring(16) removes the 16-character prefix "Analytics view: ", leaving the scene
        // names in the order the scenes opened.
        Assert.Equal(new[] { "SceneIntro", "SceneLoading", "ScenePlayCastle" },
            Engine.Log.Where(l => l.StartsWith("Analytics view: ")).Select(l => l.Substring(16)));
        Play.Start("SceneEnding");
        Assert.Contains("Analytics view: SceneEnding", Engine.Log);
        Play.NoErrors();
    }

    [Fact]
    public void UpgradeTopLevelsAndTheCurrencyEachItemCosts()
    {
        CastleTests.StartPlay();
        LibShopUpgrade shop = ManagerPlay.instance._LibShop;
        string[] items = { ManagerGame.UPGRADE_ITEM_CASTLE, ManagerGame.UPGRADE_ITEM_POTION_HP, ManagerGame.UPGRADE_ITEM_TOWER,
            ManagerGame.UPGRADE_ITEM_SKILL_DEATH_COIL, ManagerGame.UPGRADE_ITEM_SKILL_FIRE_BREATH,
            ManagerGame.UPGRADE_ITEM_SKILL_LIGHTNING_SHIELD, ManagerGame.UPGRADE_ITEM_SKILL_LIGHTNING_STORM };
        // Castle, potion and tower go up to level 30, while the four skills stop at 5, 6, 7 and 7.
        Assert.Equal(new[] { 30, 30, 30, 5, 6, 7, 7 }, items.Select(shop.GetItemMaxLevel));
        // The first three never cost ruby at level 1, and the skills cost no gold even at their
        // top level.
        Assert.All(items.Take(3), i => Assert.Equal(0, shop.GetItemInfo(i, 1)._CostRuby));
        Assert.All(items.Skip(3), i => Assert.Equal(0, shop.GetItemInfo(i, shop.GetItemMaxLevel(i))._CostGold));
    }

    [Fact]
    public void GoldToRubyRoundsUpAndTheSavedWeaponArmsTheHero()
    {
        CastleTests.StartPlay(g => { g.SetNowWeaponLevel(3); g.SetUpgradeWeaponStep(3, 2); });
        // One ruby per 50,000 gold, rounded up: 0 gives 0, 1 and 50,000 give 1, and 50,001 gives
        // 2.
        Assert.Equal(new[] { 0, 1, 1, 2 }, new long[] { 0, 1, 50000, 50001 }.Select(Utils.GetGoldToRuby));
        // Weapon 3 at step 2 adds 75 to the base ATK of 10.
        Assert.Equal(10 + 75, ManagerPlay.instance._PlayerBase._PlayerInfo._ATK);
    }

    [Fact]
    public void MissionTargetsRiseByLevelAndEachTargetReachedGivesOneBonus()
    {
        CastleTests.StartPlay();
        LibMission lib = ManagerPlay.instance._LibMission;
        string[] missions = { ManagerGame.MISSION_KILL_MONSTER, ManagerGame.MISSION_SPECIAL_SKILL_COUNT };
        // Targets for levels 1 to 3 are 200, 400 and 600 kills, and 1, 3 and 5 special skills.
        Assert.Equal(new[] { 200, 400, 600, 1, 3, 5 }, missions.SelectMany(m => new[] { 1, 2, 3 }.Select(l =>
        {
            G.SetMissionLevel(m, l);
            return lib.GetMissionMaxCnt(m);
        })));

        string kill = ManagerGame.MISSION_KILL_MONSTER;
        G.SetMissionLevel(kill, 1);
        // 199 and then 1 reach the 200 target and give one bonus; a further kill past the target
        // gives no second bonus.
        lib.CheckMissionComplete(kill, 199);
        Assert.Equal(0, G.GetMissionBonusCnt(kill));
        lib.CheckMissionComplete(kill, 1);
        lib.CheckMissionComplete(kill, 1);
        Assert.Equal(1, G.GetMissionBonusCnt(kill));
        // While the bonus is waiting the shown target stays at 200; using the bonus moves it to
        // level 2's 400.
        Assert.Equal(200, lib.GetMissionMaxCnt(kill, true));
        G.UseMissionBonusCnt(kill);
        Assert.Equal(400, lib.GetMissionMaxCnt(kill, true));
    }

    [Fact]
    public void AdWaitsTwoMinutesFromTheLastView()
    {
        // The last view was 118 s ago, so the ad is still waiting; moved to 120 s ago, the next
        // second clears the time to "0", shows both ad buttons and accepts a tap.
        CastleTests.StartPlay(g => g.SetUnityAdViewTime(AdTime(118)));
        Run("tap BtnPopupShopRuby");
        GameHost.Wait(1f);
        G.SetUnityAdViewTime(AdTime(120));
        GameHost.Wait(1f);
        Assert.Contains("TxtReuseTime: Watch an ad", GameHost.Show());
        Assert.Equal("0", G.GetUnityAdViewTime());
        Assert.True(Active("BtnUnityAd") && Active("BtnAdView"));
        Assert.Equal(string.Empty, Run("tap BtnAdView"));
    }
}
