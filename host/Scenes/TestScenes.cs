// The developer test scenes, one per test script, each with what its script looks up and a button
// for each public handler it is made for.
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.AI;

public static partial class Scenes
{
    static readonly string[] CharClips = ("walk,run,roll,stand,stand blink,idle,talk,deny,stand to fly,fly,fly backward,fly forward,"
        + "fly left,fly right,fly to stand,attack 1,attack 2,attack 3,attack 4,attack 5,hit 1,hit 2,death,attack 6,fly attack").Split(',');
    static readonly string[] CharHandlers = { "OnAttack 1 2 3 4 5 6", "OnHit 1 2", "OnTalk 1 2", "OnDeath", "OnDodge", "OnModeGround", "OnModeSky" };

    /// <summary>A canvas with a button for each handler of the target: "OnHit 1 2" gives BtnHit1 and BtnHit2
    /// calling OnHit(1) and OnHit(2); "OnBtnAnimPrevClick" gives BtnAnimPrev.</summary>
    static Transform Buttons(Component target, params string[] handlers)
    {
        Transform ui = Build.Canvas("Canvas").transform;
        foreach (string[] h in handlers.Select(s => s.Split(' ')))
        {
            MethodInfo m = target.GetType().GetMethod(h[0]);
            string name = "Btn" + Regex.Replace(h[0], "^On(Btn)?|Click$", "");
            if (h.Length == 1) Build.Button(name, ui, () => m.Invoke(target, null));
            foreach (string v in h.Skip(1)) Build.Button(name + v, ui, () => m.Invoke(target, new object[] { int.Parse(v) }));
        }
        return ui;
    }

    /// <summary>The main camera, orthographic and 5 units high each way (the joystick scripts map 9 x 5 world units
    /// onto their canvas), and a joystick on its canvas in screen pixels: the widget at (200, 200) holding its base
    /// and the knob, which takes the pointer and carries the JoystickTouchZone, named after the field holding it.</summary>
    static JoystickTouchZone Stick(string name)
    {
        Camera cam = Build.Add<Camera>("Main Camera");
        cam.tag = "MainCamera";
        cam.orthographic = true;
        Canvas canvas = Build.Canvas("_UI_Canvas_Joystick");
        canvas.transform.position = new Vector3(640f, 360f, 0f);
        RectTransform widget = (RectTransform)Build.Ui("_UI_Joystick", canvas.transform).transform;
        widget.anchoredPosition = new Vector2(-440f, -160f);
        RectTransform pa = (RectTransform)Build.Ui("paTransform", widget).transform;
        JoystickTouchZone stick = Build.Ui(name, pa).AddComponent<JoystickTouchZone>();
        stick._UI_Camera = cam;
        stick._UI_Canvas_Joystick = canvas;
        stick._UI_Joystick = widget;
        stick.paTransform = pa;
        stick.myTransform = (RectTransform)stick.transform;
        return stick;
    }

    static T Character<T>(string[] clips) where T : Component
    {
        GameObject go = Build.Obj(typeof(T).Name);
        Build.Anim(go, clips);
        return go.AddComponent<T>();
    }

    public static void TestChar()
    {
        TestCharSorceressMN c = Character<TestCharSorceressMN>(CharClips);
        c._MyStick = Stick("_MyStick");
        Buttons(c, CharHandlers);
    }

    public static void TestChar02()
    {
        TestCharSorceressMN_02 c = Character<TestCharSorceressMN_02>(CharClips);
        c._MyStick = Stick("_MyStick");
        c._POS_STAFF_END = Build.Obj("_POS_STAFF_END", c.transform).transform;
        c._POS_STAFF_END.localPosition = new Vector3(0.5f, 1.5f, 0.5f);
        c._OBJ_ENEMY = Build.Obj("_OBJ_ENEMY");
        c._OBJ_ENEMY.transform.position = new Vector3(3f, 0f, 6f);
        Build.Obj("EffectPoint", c._OBJ_ENEMY.transform).tag = "Minion Effects";
        c._PF_MAGIC_EFFECT = Build.Prefab(Build.Obj("_PF_MAGIC_EFFECT", null, typeof(SC_SpellObject)));
        c._TxtLog = Build.Text("_TxtLog", Buttons(c, CharHandlers));
    }

    public static void TestAnim()
    {
        Buttons(Character<TestCharacterAnim>(CharClips), "OnBtnAnimAttack", "OnBtnAnimPrevClick", "OnBtnAnimNextClick");
    }

    public static void TestDragon()
    {
        TestDragonControl d = Character<TestDragonControl>(("idle,fly,stand,attack1,attack2,breath fire,whip tail,fly attack,fly breath fire,"
            + "walk,run,fly fast,hit1,hit2,fly hit,death,fly death").Split(','));
        Buttons(d, "OnAttack 1 2 3 4 6 7", "OnHit 1 2", "OnDeath", "OnModeGround", "OnModeSky");
    }

    /// <summary>The enemy (Animator, DtoEnemy, NavMeshAgent) 10 units from the joystick-driven player it chases.</summary>
    public static void TestEnemy()
    {
        GameObject player = Build.Obj("CtlPlayer");
        player.tag = "Player";
        player.AddComponent<CtlPlayer>().MyStick = Stick("MyStick");
        Build.Add<TestEnemyMN>("TestEnemyMN");
        TestEnemyMN_02 enemy = Build.Obj("TestEnemyMN_02", null, typeof(NavMeshAgent)).AddComponent<TestEnemyMN_02>();
        enemy.transform.position = new Vector3(0f, 0f, 10f);
        enemy.GetComponent<NavMeshAgent>().stoppingDistance = 2f;
        Transform ui = Build.Canvas("Canvas").transform;
        string[] acts = { "Idle", "Walk", "Run", "Dash", "Attack", "Hit", "Die" };
        for (int i = 0; i < acts.Length; i++) { int n = i + 1; Build.Button("Btn" + acts[i], ui, () => enemy.OnBtnAnimationClick(n)); }
    }

    /// <summary>The joystick, the widget mover, and the touch zone over the left half of the screen.</summary>
    public static void TestJoystick()
    {
        JoystickTouchZone stick = Stick("_Joystick");
        TestSceneJoystick t = Build.Add<TestSceneJoystick>("TestSceneJoystick");
        t._Joystick = stick;
        t._UI_Joystick = stick._UI_Joystick;
        t._UI_Canvas_Joystick = stick._UI_Canvas_Joystick;
        TestTouchZone zone = Build.Ui("TestTouchZone", stick._UI_Canvas_Joystick.transform).AddComponent<TestTouchZone>();
        ((RectTransform)zone.transform).anchoredPosition = new Vector2(-320f, 0f);
        zone._UI_Joystick = stick._UI_Joystick;
        zone._UI_Canvas_Joystick = stick._UI_Canvas_Joystick;
        zone.myTransform = stick.myTransform;
        zone.paTransform = stick.paTransform;
    }

    public static void TweenBasics()
    {
        Basics b = Build.Add<Basics>("Basics");
        b.cubeA = Build.Obj("cubeA").transform;
        b.cubeB = Build.Obj("cubeB").transform;
        b.cubeB.position = new Vector3(3f, 0f, 0f);
    }

    public static void TweenSequences() { Build.Add<Sequences>("Sequences").target = Build.Obj("target").transform; }
}
