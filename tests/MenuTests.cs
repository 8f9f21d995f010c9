/*
 * Checks the main menu's buttons and save handling from a fresh start: scene switches that wait
 * for the select sound, which enemies the roulette shows as known, and how known enemies carry
 * across runs through PlayerPrefs.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
    public MenuTests()
    {
        Play.fresh();
    }

    [Fact]
    public void playLoadsTheStageSelectAfterTheSelectSound()
    {
        Play.click("Play");
        // The click alone doesn't switch scenes; a second of frames does, which is 50 frames at
        // 0.02 s each.
        Assert.Equal("SceneMainMenu", Engine.scene);

        Engine.wait(1);
        Assert.Equal("SceneStageSelect", Engine.scene);
    }

    [Fact]
    public void deleteSaveForgetsKnownEnemiesOfEveryStage()
    {
        // An enemy that isn't known shows on the roulette as ???.
        Assert.All(Play.roll(5, "Statue", "Dragon"), shown => Assert.StartsWith("??? [", shown));
        AchievementManager.setEnemyKnown(true, 5, 1);
        Assert.Contains("Dragon [Dragon]", Play.roll(5, "Statue", "Dragon"));

        // Engine.load drops the "Scenes/" prefix from the path.
        Engine.load("Scenes/SceneMainMenu");
        Play.click("DeleteSave");
        Assert.All(Play.roll(5, "Statue", "Dragon"), shown => Assert.StartsWith("??? [", shown));
    }

    [Fact]
    public void achievementsLoadAndGoBackToTheMainMenu()
    {
        Play.click("Achievements");
        Assert.Equal("SceneAchievements", Engine.scene);

        Play.click("Back");
        Assert.Equal("SceneMainMenu", Engine.scene);
    }

    [Fact]
    public void quitQuitsAfterTheSelectSound()
    {
        Play.click("Quit");
        Assert.False(Engine.quit);

        Engine.wait(1);
        Assert.True(Engine.quit);
    }

    [Fact]
    public void anEnemyBeatenInOneRunIsKnownInTheNext()
    {
        Play.fight(1, "Pebble");
        Play.find<Player>().baseDamage = 1000;
        Play.choose("LabelOption1", "LabelOption1");
        Assert.Equal("SceneStageSelect", Engine.scene);

        StageManager.switchStage(1);
        // Game.start reloads PlayerPrefs from the file that Engine.frame saved, so Pebble stays
        // known.
        Game.start();
        Assert.Contains("Pebble [Pebble]", Play.roll(1, "Pebble"));
    }
}
