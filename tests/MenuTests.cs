using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class MenuTests
{
    public MenuTests()
    {
        File.Delete("PlayerPrefs.txt");
        StageManager.switchStage(1);
        Game.start();
    }

    [Fact]
    public void playLoadsTheStageSelectAfterTheSelectSound()
    {
        Assert.True(Engine.click("Play"));
        Engine.frame();
        Assert.Equal("SceneMainMenu", Engine.scene);

        Engine.wait(1);
        Assert.Equal("SceneStageSelect", Engine.scene);
    }
}
