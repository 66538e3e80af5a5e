// ScenePlayCastle: the play managers and their libraries, the HUD, the castle, the hero with its
// joystick, the enemy gates, the guard tower, the pools and prefabs, the popups and dialogs of play.
using System;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Events;
using UnityEngine.UI;

public static partial class Scenes
{
    static readonly string[] HeroClips = { "idle", "fly", "stand", "stand blink", "stand to fly", "fly to stand", "attack 1", "attack 2",
        "attack 3", "attack 4", "attack 5", "attack 6", "fly attack", "walk", "run", "roll", "fly forward", "fly left", "fly right",
        "fly backward", "hit 1", "hit 2", "death", "talk", "deny" };

    public static void Castle()
    {
        Build.Common();
        Build.ManagerGame();
        Build.Obj("GROUP_ENEMY");
        Build.Obj("GROUP_HUD");

        ObjectPoolManager pool = Build.Add<ObjectPoolManager>("ObjectPoolManager");
        GameObject hud = Build.Obj("HUD");
        Build.Obj("Health", hud.transform).AddComponent<SpriteRenderer>();
        pool._PF_HUD = Build.Prefab(hud);
        GameObject gold = Build.Obj("EffGold", null, typeof(tk2dTextMesh), typeof(EffGold));
        gold.GetComponent<EffGold>()._Offset = new Vector3(0f, 0.5f, 0f);
        pool._PF_EFFECT_GOLD = Build.Prefab(gold);
        pool._PF_EFFECT_LEVEL_UP = Effect("EffLevelUp", 2f);
        pool._PF_EFFECT_TELEPORTATION = Effect("EffTeleportation", 4f);
        pool._PF_EFFECT_01 = Effect("Eff01", 1f);
        pool._PF_EFFECT_ENEMY_RUNE = Build.Prefab(Build.Obj("EffEnemyRune"));

        // The play manager and its libraries.
        ManagerPlay mp = Build.Add<ManagerPlay>("ManagerPlay");
        mp._ArrSound = Build.Clips("PLAY_SOUND", 3); // slots 0 to 2 (PLAYER_DIE)
        Transform libs = mp.transform;
        LibEnemy libEnemy = Build.Add<LibEnemy>("LibEnemy", libs);
        string[] names = new string[libEnemy._ArrEnemyName.Length + 1];
        libEnemy._ArrEnemyName.CopyTo(names, 0);
        names[names.Length - 1] = libEnemy._ArrEnemyWave3[libEnemy._ArrEnemyWave3.Length - 1];
        libEnemy._LstEnemy = Array.ConvertAll(names, n => Enemy(n, Array.IndexOf(names, n) + 1, false));
        libEnemy._LstEnemyBoss = Array.ConvertAll(libEnemy._ArrEnemyBoss, n => Enemy(n, 2 * Array.IndexOf(libEnemy._ArrEnemyBoss, n) + 2, true));
        libEnemy._LstEnemyPic = Array.ConvertAll(libEnemy._ArrEnemyBoss, n =>
        {
            DtoEnemyPic pic = Build.Add<DtoEnemyPic>(n, libEnemy.transform);
            pic._EnemyNo = n;
            pic._SPRITE_DIC = new Sprite("DIC_" + n);
            pic._SPRITE_BIG = new Sprite("BIG_" + n);
            return pic;
        });
        Build.Add<LibDictionary>("LibDictionary", libs);
        Build.Add<LibMission>("LibMission", libs);
        Build.Add<LibShopUpgrade>("LibShopUpgrade", libs);
        LibSkill libSkill = Build.Add<LibSkill>("LibSkill", libs);
        libSkill._ArrSkill_01 = new[] { Skill("SKILL_01_06", libSkill.transform, Bolt("DeathCoil", 10f, 0.5f, true, 2f, 8f)) };
        GameObject breath = Bolt("FireBreath", 8f, 1.2f, false, 1.2f, 0f);
        libSkill._ArrSkill_02 = Array.ConvertAll(ManagerGame._ARR_SKILL_NO_FIRE_BREATH, n => Skill(n, libSkill.transform, breath));
        libSkill._ArrSkill_03 = libSkill._ArrSkill_04 = libSkill._ArrSkill_05 = libSkill._ArrSkill_06 = libSkill._ArrSkill_07 = new DtoSkill[0]; // empty, as the engine reads an empty list
        LibAutoPlay auto = Build.Add<LibAutoPlay>("LibAutoPlay", libs);
        auto._ARR_POS = new GameObject[5];
        for (int i = 0; i < 5; i++) auto._ARR_POS[i] = At(Build.Obj("POS_" + (i + 1), auto.transform), -6f + 3f * i, -4f + (i % 2) * 4f);
        Build.Add<LibWeapon>("LibWeapon", libs)._ARR_Icon = Build.Sprites("WEAPON", 20);

        // The scene manager, its HUD and the services it uses.
        GameObject msObj = Build.Obj("ManagerScenePlayNormal");
        ManagerScenePlayNormal ms = msObj.AddComponent<ManagerScenePlayNormal>();
        UiScenePlayNormal ui = msObj.AddComponent<UiScenePlayNormal>();
        msObj.AddComponent<ManagerGpgsScript>();
        msObj.AddComponent<UnityAdsHelper>();
        ms._ArrBgm = Build.Clips("BGM", 2);
        ms._ArrAudioEffect = Build.Clips("EFFECT", 1);

        // The castle.
        GameObject castle = At(Build.Obj("Castle"), 0f, -10f);
        castle.tag = "T_CASTLE";
        castle.AddComponent<DtoCastle>();
        castle.AddComponent<HUDInfo>()._Offset = new Vector3(0f, 4f, 0f);
        ms._Castle = castle.AddComponent<CastleMN>();

        // The camera, following the hero.
        GameObject camObj = Build.Obj("MainCamera");
        camObj.tag = "MainCamera";
        Camera cam = camObj.AddComponent<Camera>();
        CameraFollow follow = camObj.AddComponent<CameraFollow>();

        // The hero.
        GameObject hero = At(Build.Obj("Hero"), 8f, -3f);
        hero.tag = "Player";
        hero.AddComponent<DtoPlayer>();
        hero.AddComponent<HUDInfo>()._Offset = new Vector3(0f, 2f, 0f);
        Build.Anim(hero, HeroClips);
        hero.AddComponent<NavMeshAgent>().stoppingDistance = 0.5f;
        hero.AddComponent<SphereCollider>();
        CharSorceressMN sorceress = hero.AddComponent<CharSorceressMN>();
        sorceress._POS_STAFF_END = Build.Obj("POS_STAFF_END", hero.transform).transform;
        sorceress._POS_STAFF_END.localPosition = new Vector3(0f, 1.2f, 0.6f);
        sorceress._POS_GROUND = Build.Obj("POS_GROUND", hero.transform).transform;
        sorceress._POS_GROUND.localPosition = new Vector3(0f, 0f, 4f);
        sorceress._PF_MAGIC_EFFECT_THROW = libSkill._ArrSkill_01[0]._PF_SPELL;
        sorceress._PF_MAGIC_EFFECT_DIRECTION = breath;
        sorceress._PF_MAGIC_EFFECT_METEOR = Crash("Meteor", 30, 4f, 2f);
        sorceress._PF_MAGIC_EFFECT_ALL_TARGET = Crash("AllTarget", 50, 40f, 10f);
        GameObject guard = Build.Obj("LightningShield");
        guard.AddComponent<DtoBullet>();
        guard.AddComponent<CollisionEffect>();
        SphereCollider shield = guard.AddComponent<SphereCollider>();
        shield.isTrigger = true;
        shield.radius = 3f;
        guard.AddComponent<SelfDestroy>()._DestroyTime = 5f;
        sorceress._PF_MAGIC_EFFECT_GUARD = Build.Prefab(guard);
        follow.target = hero.transform;
        camObj.transform.position = hero.transform.position + new Vector3(0f, 12f, -10f);

        // The joystick and the A/B buttons.
        Canvas stickCanvas = Build.Canvas("CanvasJoystick");
        JoystickTouchZone stick = Build.Ui("MyStick", stickCanvas.transform).AddComponent<JoystickTouchZone>();
        stick.transform.position = new Vector3(200f, 200f, 0f);
        stick._UI_Camera = cam;
        stick._UI_Canvas_Joystick = stickCanvas;
        stick._UI_Joystick = (RectTransform)stick.transform;
        stick.paTransform = (RectTransform)Build.Image("Base", stick.transform).transform;
        stick.myTransform = (RectTransform)Build.Image("Knob", stick.paTransform).transform;
        sorceress._MyStick = stick;
        sorceress._BtnA = Build.Image("BtnA", stickCanvas.transform).gameObject.AddComponent<UIGameButton>();
        sorceress._BtnB = Build.Image("BtnB", stickCanvas.transform).gameObject.AddComponent<UIGameButton>();

        // The enemy gates and the boss point.
        GameObject gen = Build.Obj("EnemyGenerate2");
        gen.tag = "T_ENEMY_GENERATE";
        EnemyGenerate2 generate = gen.AddComponent<EnemyGenerate2>();
        generate._ARR_POS_GENERATE = new[] { At(Build.Obj("GATE_LEFT", gen.transform), -5f, 10f).transform, At(Build.Obj("GATE_RIGHT", gen.transform), 5f, 10f).transform };
        generate._POS_BOSS = At(Build.Obj("POS_BOSS", gen.transform), 0f, 6f).transform;

        // The guard tower by the left road.
        GameObject tower = At(Build.Obj("GuardTower"), -7f, 0f);
        SphereCollider range = tower.AddComponent<SphereCollider>();
        range.isTrigger = true;
        range.radius = 5f;
        GuardTowerMN guardTower = tower.AddComponent<GuardTowerMN>();
        guardTower._POS_ATTACK = Build.Obj("POS_ATTACK", tower.transform);
        guardTower._POS_ATTACK.transform.localPosition = new Vector3(0f, 3f, 0f);
        guardTower._PF_SPELL = Bolt("TowerBolt", 9f, 0.5f, true, 3f, 6f);

        // The HUD.
        Transform c = Build.Canvas("Canvas").transform;
        Texts(ui, c, "_TxtGold", "_TxtRuby", "_TxtHeroLv", "_TxtHeroHP", "_TxtHeroATK", "_TxtHeroExp");
        ui._PlayerHpBar = Build.Image("PlayerHpBar", c);
        ui._PlayerExpBar = Build.Image("PlayerExpBar", c);
        ui._ArrSpriteWaveSpeed = Build.Sprites("WAVE_SPEED", 3);
        ui._IconWaveSpeed = Build.Image("IconWaveSpeed", Build.Button("BtnGameWaveSpeedChange", c, ui.OnBtnGameWaveSpeedChange).transform);
        ui._IconAutoPlayOnOff = Build.Image("IconAutoPlayOnOff", Build.Button("BtnAutoPlay", c, ui.OnBtnAutoPlay).transform);
        Build.Button("BtnNextWave", c, ui.OnBtnNextWave);
        Build.Button("BtnCastleHp", c, ui.OnBtnCastleHpClick);
        Build.Button("BtnReset", c, ui.OnBtnResetClick);
        Build.Button("BtnPopupShopRuby", c, ui.OnBtnPopupShopRubyClick);
        Build.Button("BtnPopupSetting", c, ui.OnBtnPopupSettingClick);
        Build.Button("BtnPopupMonsterDic", c, ui.OnBtnPopupMonsterDicClick);
        ui._ObjIconCheckShop = Build.Image("ObjIconCheckShop", Build.Button("BtnPopupShop", c, ui.OnBtnPopupShopClick).transform).gameObject;
        ui._ObjIconCheckWeapon = Build.Image("ObjIconCheckWeapon", Build.Button("BtnPopupWeapon", c, ui.OnBtnPopupWeaponClick).transform).gameObject;
        ui._ObjIconCheckMission = Build.Image("ObjIconCheckMission", Build.Button("BtnPopupMission", c, ui.OnBtnPopupMissionClick).transform).gameObject;
        ui._BtnUnityAd = Build.Button("BtnUnityAd", c, ui.OnBtnUnityAdViewClick).gameObject;
        ui._BtnBossCall = Build.Button("BtnBossCall", c, ui.OnBtnBassCallClick);
        ui._BtnBossCall.gameObject.SetActive(false);
        ui._UiBossInfo = Build.Ui("UiBossInfo", c);
        Texts(ui, ui._UiBossInfo.transform, "_TxtBossName", "_TxtBossHP");
        ui._SliderBossHP = Build.Slider("SliderBossHP", ui._UiBossInfo.transform);
        ui._UiBossInfo.SetActive(false);
        ui._BgWaveCount = Build.Ui("BgWaveCount", c);
        Texts(ui, ui._BgWaveCount.transform, "_TxtNowWaveNum", "_TxtWaveCount");
        SkillButton(mp, c, "_BtnPotion", "_TxtPotionDelayCount", "_ImgPotionBlind", () => mp.OnUseItemAction(1));
        SkillButton(mp, c, "_BtnSkillC", "_TxtSkillButtonCDelayCount", "_ImgSkillButtonCBlind", () => mp.OnSkillAction(3));
        SkillButton(mp, c, "_BtnSkillD", "_TxtSkillButtonD_DelayCount", "_ImgSkillButtonD_Blind", () => mp.OnSkillAction(4));
        SkillButton(mp, c, "_BtnSkillFever", "_TxtSkillFever_Percent", "_ImgSkillFever_Blind", () => mp.OnSkillAction(9)).enabled = false;

        // The popups and dialogs of play.
        GameObject result = Build.Ui("PopupResult", c);
        PopupResult res = ui._PopupBossResult = result.AddComponent<PopupResult>();
        res._ResultClear = Build.Ui("ResultClear", result.transform);
        Build.Text("TxtResultClear", res._ResultClear.transform, "Victory");
        Texts(res, res._ResultClear.transform, "_TxtMonsterName", "_TxtGold", "_TxtRuby", "_TxtExp");
        res._PicMonster = Build.Image("PicMonster", res._ResultClear.transform);
        Build.Button("BtnContinue", res._ResultClear.transform, res.PlayContinue);
        res._ResultDie = Build.Ui("ResultDie", result.transform);
        Build.Text("TxtResultDie", res._ResultDie.transform, "Defeat");
        Build.Button("BtnRestart", res._ResultDie.transform, res.PlayRestart);
        result.SetActive(false);
        PopupTalkStory story = ui._PopupStoryTalk = Talk<PopupTalkStory>("PopupTalkStory", c);
        Talk(story, p => p.OnBtnNextTalk, (p, n) => p.OnBtnAnswer(n));
        PopupBossCall bossCall = ui._PopupBossCall = Talk<PopupBossCall>("PopupBossCall", c);
        Talk(bossCall, p => p.OnBtnNextTalk, (p, n) => p.OnBtnAnswer(n));
        GameObject ok = Build.Ui("DialogOk", c);
        ui._DialogOk = ok.AddComponent<DialogOk>();
        ui._DialogOk._TxtMsg = Build.Text("TxtMsg", ok.transform);
        Build.Button("BtnOk", ok.transform, ui._DialogOk.OnBtnOkClick);
        ok.SetActive(false);
        ui._DialogYesNo = DialogYesNo("DialogYesNo", c);
        ui._DialogYesNoQuit = DialogYesNo("DialogYesNoQuit", c);
        CastlePopups(ui, c);
    }

    static GameObject At(GameObject go, float x, float z)
    {
        go.transform.position = new Vector3(x, 0f, z);
        return go;
    }

    /// <summary>Text placeholders named after the target's fields, set into them.</summary>
    static void Texts(object target, Transform parent, params string[] fields)
    {
        foreach (string f in fields) Build.Set(target, f, Build.Text(f.TrimStart('_'), parent));
    }

    static GameObject Effect(string name, float life)
    {
        GameObject go = Build.Obj(name);
        go.AddComponent<SelfDestroy>()._DestroyTime = life;
        return Build.Prefab(go);
    }

    /// <summary>An enemy or boss: its stats by level, HUD, behaviour (skulls and the dragon on legacy
    /// clips, the others on an Animator), agent, body and trigger range.</summary>
    static GameObject Enemy(string no, int level, bool boss)
    {
        GameObject go = Build.Obj(no);
        go.tag = boss ? "T_ENEMY_BOSS" : "Enemy";
        go.AddComponent<Rigidbody>().isKinematic = true;
        DtoEnemy dto = go.AddComponent<DtoEnemy>();
        dto._EnemyNo = no;
        dto._EnemyLv = level;
        dto._IsBoss = boss;
        go.AddComponent<EnemyBase>();
        go.AddComponent<HUDInfo>()._Offset = new Vector3(0f, boss ? 4f : 2.5f, 0f);
        go.AddComponent<NavMeshAgent>();
        if (no.Contains("SKULL") || no.Contains("DRAGON"))
        {
            Build.Anim(go, "idle", "run", "attack", "gethit", "die");
            go.AddComponent<EnemyChildRegacyNormal>();
        }
        else go.AddComponent<EnemyChildHumanoidNormal>();
        go.AddComponent<CapsuleCollider>().center = new Vector3(0f, 1f, 0f);
        SphereCollider range = Build.Obj("Range", go.transform).AddComponent<SphereCollider>();
        range.isTrigger = true;
        range.radius = 2f;
        return Build.Prefab(go);
    }

    /// <summary>A bolt: flies ahead, homes on the nearest enemy in reach, hits by trigger and goes.</summary>
    static GameObject Bolt(string name, float speed, float radius, bool crash, float life, float reach)
    {
        GameObject go = Build.Obj(name);
        go.AddComponent<DtoBullet>();
        go.AddComponent<CollisionEffect>()._IsCrashDestroy = crash;
        MoveHoming homing = go.AddComponent<MoveHoming>();
        homing.MoveSpeed = speed;
        homing.RotateSpeed = 6f;
        homing.Tracking = 0.1f;
        homing.TargetDistance = reach;
        SphereCollider col = go.AddComponent<SphereCollider>();
        col.isTrigger = true;
        col.radius = radius;
        go.AddComponent<SelfDestroy>()._DestroyTime = life;
        return Build.Prefab(go);
    }

    /// <summary>An area spell (meteor, fever): placed by SpawnSpell, its child trigger hits every enemy
    /// within the radius.</summary>
    static GameObject Crash(string name, long damage, float radius, float life)
    {
        GameObject go = Build.Obj(name, null, typeof(SC_SpellObject), typeof(BulletCrash));
        go.GetComponent<DtoBullet>()._Damage = damage;
        go.AddComponent<SelfDestroy>()._DestroyTime = life;
        SphereCollider col = Build.Obj("Crash", go.transform).AddComponent<SphereCollider>();
        col.isTrigger = true;
        col.radius = radius;
        col.gameObject.AddComponent<BulletCrashChild>();
        return Build.Prefab(go);
    }

    static DtoSkill Skill(string no, Transform parent, GameObject spell)
    {
        DtoSkill skill = Build.Add<DtoSkill>(no, parent);
        skill._SkillNo = no;
        skill._PF_SPELL = spell;
        return skill;
    }

    /// <summary>A cool-down button of the play manager; its blind holds the count text.</summary>
    static Button SkillButton(ManagerPlay mp, Transform parent, string button, string text, string blind, UnityAction onClick)
    {
        Button b = Build.Button(button.TrimStart('_'), parent, onClick);
        Build.Set(mp, button, b);
        Image img = Build.Image(blind.TrimStart('_'), b.transform);
        Build.Set(mp, blind, img);
        Texts(mp, img.transform, text);
        return b;
    }

    /// <summary>A talk popup: the two speakers, the message, Next and the two answers with their texts.</summary>
    static T Talk<T>(string name, Transform parent) where T : Component
    {
        GameObject go = Build.Ui(name, parent);
        T popup = go.AddComponent<T>();
        Build.Set(popup, "_ArrImgOwner", new[] { Build.Image("ImgOwnerHero", go.transform), Build.Image("ImgOwnerBoss", go.transform) });
        Texts(popup, go.transform, "_TxtMsg");
        go.SetActive(false);
        return popup;
    }

    static void Talk<T>(T popup, Func<T, UnityAction> next, Action<T, int> answer) where T : Component
    {
        Transform t = popup.transform;
        Build.Set(popup, "_BtnNext", Build.Button("BtnNext", t, next(popup)).gameObject);
        Button yes = Build.Button("BtnAnswerYes", t, () => answer(popup, 1)), no = Build.Button("BtnAnswerNo", t, () => answer(popup, 2));
        Build.Text("TxtAnswer", yes.transform);
        Build.Text("TxtAnswer", no.transform);
        Build.Set(popup, "_BtnAnswers", new[] { yes, no });
    }

    static DialogYesNo DialogYesNo(string name, Transform parent)
    {
        GameObject go = Build.Ui(name, parent);
        DialogYesNo d = go.AddComponent<DialogYesNo>();
        d._TxtMsg = Build.Text("TxtMsg", go.transform);
        d._BtnYes = Build.Button("BtnYes", go.transform, d.OnBtnYesClick);
        d._BtnNo = Build.Button("BtnNo", go.transform, d.OnBtnNoClick);
        go.SetActive(false);
        return d;
    }
}
