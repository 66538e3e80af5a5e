// SceneEnding: the run's totals, the way back to the intro and the quit question, the walking hero.
using UnityEngine;

public static partial class Scenes
{
    public static void Ending()
    {
        Build.Common();
        Build.ManagerGame();
        ManagerSceneEnding ending = Build.Add<ManagerSceneEnding>("ManagerSceneEnding");
        Transform c = Build.Canvas("Canvas").transform;
        Texts(ending, c, "_TxtTotalMonsterKill", "_TxtTotalGold", "_TxtTotalPlayTime");
        Build.Button("BtnSceneIntro", c, ending.OnBtnSceneIntro);
        Build.Button("BtnQuit", c, ending.OnBtnQuit);
        ending._DialogYesNoQuit = DialogYesNo("DialogYesNoQuit", c);
        GameObject player = Build.Obj("EndingPlayerMN");
        Build.Anim(player, "walk").clip = new AnimationClip { name = "walk" };
        player.AddComponent<EndingPlayerMN>();
    }
}
