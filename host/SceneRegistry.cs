// The scenes the host can load, each with the builder that makes its objects.
using UnityEngine;

public static class SceneRegistry
{
    public static void Register()
    {
        Engine.Scenes["SceneIntro"] = Scenes.Intro;
        Engine.Scenes["SceneLoading"] = Scenes.Loading;
        Engine.Scenes["TestCharSorceressMN"] = Scenes.TestChar;
        Engine.Scenes["TestCharSorceressMN_02"] = Scenes.TestChar02;
        Engine.Scenes["TestCharacterAnim"] = Scenes.TestAnim;
        Engine.Scenes["TestDragonControl"] = Scenes.TestDragon;
        Engine.Scenes["TestEnemyMN_02"] = Scenes.TestEnemy;
        Engine.Scenes["TestSceneJoystick"] = Scenes.TestJoystick;
        Engine.Scenes["Basics"] = Scenes.TweenBasics;
        Engine.Scenes["Sequences"] = Scenes.TweenSequences;
        Engine.Scenes["ScenePlayCastle"] = Scenes.Castle;
        Engine.Scenes["SceneEnding"] = Scenes.Ending;
    }
}
