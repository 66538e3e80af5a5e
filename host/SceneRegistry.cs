// The scenes the host can load, each with the builder that makes its objects.
using UnityEngine;

public static class SceneRegistry
{
    public static void Register()
    {
        Engine.Scenes["SceneIntro"] = Scenes.Intro;
        Engine.Scenes["SceneLoading"] = Scenes.Loading;
        Engine.Scenes["ScenePlayCastle"] = Scenes.Castle;
        Engine.Scenes["SceneEnding"] = Scenes.Ending;
    }
}
