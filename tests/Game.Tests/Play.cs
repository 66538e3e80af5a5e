// Shared by the tests: starts the host on a scene with a fresh save folder, as a player would.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
    public static string NewSave()
    {
        string dir = Path.Combine(Path.GetTempPath(), "castle-test-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        return dir;
    }

    public static string Start(string scene, string save = null)
    {
        save = save ?? NewSave();
        Engine.Output = TextWriter.Null;
        UnityEngine.Random.InitState(1);
        GameHost.Start(scene, save);
        return save;
    }

    public static void NoErrors() { Assert.True(Engine.ErrorCount == 0, string.Join("\n", Engine.Log)); }
}
