// SceneIntro and SceneLoading.
using UnityEngine;

public static partial class Scenes
{
    public static void Intro()
    {
        Build.Common();
        // ManagerInApp goes on the game manager's own object, not on an object of its own.
        Build.ManagerGame().gameObject.AddComponent<ManagerInApp>();
        ManagerSceneIntro intro = Build.Add<ManagerSceneIntro>("ManagerSceneIntro");
        Canvas canvas = Build.Canvas("Canvas");
        Build.Button("BtnMoveMain", canvas.transform, intro.OnBtnMoveMain);
    }

    public static void Loading()
    {
        Build.Common();
        Build.Add<ManagerSceneLoading>("ManagerSceneLoading");
        GameObject player = Build.Obj("LoadingPlayerMN");
        Animation anim = Build.Anim(player, "run");
        // The Animation plays the state named by its clip on its first tick, so this name picks
        // the state that starts running.
        anim.clip = new AnimationClip { name = "run" };
        player.AddComponent<LoadingPlayerMN>();
    }
}
