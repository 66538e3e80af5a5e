using UnityEngine;
using Xunit;

public class SceneFlowTests
{
    [Fact]
    public void IntroMovesToLoadingAfterTwoSeconds()
    {
        Play.Start("SceneIntro");
        GameHost.Wait(1.5f);
        Assert.Equal("SceneIntro", Engine.ActiveScene);
        GameHost.Wait(1f);
        Assert.Equal("SceneLoading", Engine.ActiveScene);
        Play.NoErrors();
    }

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
