/*
 * Taps the intro scene's move button and expects the active scene to be the loading scene within
 * 0.1 seconds.
 */
using UnityEngine;
using Xunit;

public class SceneFlowTests
{
    [Fact]
    public void StartButtonMovesToLoadingAtOnce()
    {
        Play.Start("SceneIntro");
        GameHost.Run("tap BtnMoveMain");
        GameHost.Wait(0.1f);
        Assert.Equal("SceneLoading", Engine.ActiveScene);
        Play.NoErrors();
    }
}
