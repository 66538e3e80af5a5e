using Xunit;

public class SaveTests
{
    [Fact]
    public void NewSaveFolderStartsWithGoldAndRubyKeptAcrossRestart()
    {
        string save = Play.Start("SceneIntro");
        Assert.Equal(25000, ManagerGame.instance.GetGold());
        Assert.Equal(10, ManagerGame.instance.GetRuby());
        ManagerGame.instance.UseGold(5000);
        ManagerGame.instance.AddWaveNumber();

        Play.Start("SceneIntro", save);
        Assert.Equal(20000, ManagerGame.instance.GetGold());
        Assert.Equal(10, ManagerGame.instance.GetRuby());
        Assert.Equal(2, ManagerGame.instance.GetWaveNumber());
        Play.NoErrors();
    }
}
