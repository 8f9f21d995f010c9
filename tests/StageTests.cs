/*
 * Drives the game through a scripted player and engine to check the stage flow: the stage-select
 * roulette settling on an enemy and opening its fight, the fade and credits fight after the last
 * stage, and how the ending follows the fight counters. Each test starts from a fresh game, then
 * advances frames or waits and checks scenes, texts, sprites and music.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StageTests
{
    public StageTests()
    {
        // xUnit builds a new instance per test, so every test starts from a fresh game.
        Play.fresh();
    }

    [Fact]
    public void theRouletteSlowsDownStopsOnAnEnemyAndStartsItsFight()
    {
        AchievementManager.setEnemyKnown(true, 1, 0);
        Play.click("Play");
        Engine.wait(1);
        List<string> shown = new List<string>();
        // The 2000-frame cap ends the loop if the scene never changes.
        while (Engine.scene == "SceneStageSelect" && shown.Count < 2000)
        {
            shown.Add(Play.roulette());
            Engine.frame();
        }

        Assert.All(shown, seen => Assert.Matches(@"^(Pebble \[Pebble\]|\?\?\? \[(Rat|Cactus|Peddler|Rock)Shadow\])$", seen));
        // Frame indices where the label changed; labels A,A,B,B,B,C give [2,5].
        List<int> rolls = Enumerable.Range(1, shown.Count - 1).Where(i => shown[i] != shown[i - 1]).ToList();
        // The last gap being wider than the first shows the roulette slowing down.
        Assert.True(rolls[1] - rolls[0] < rolls[^1] - rolls[^2]);
        Assert.True(shown.Count - rolls[^1] >= 5 / Time.deltaTime);
        Assert.Equal("SceneFight", Engine.scene);
        // Dropping "Shadow" turns "??? [RatShadow]" into "??? [Rat]", which must contain "[" plus
        // the fight's enemy name.
        Assert.Contains("[" + Play.text("EnemyName"), shown[^1].Replace("Shadow", ""));

        Play.roll(1, "Pebble", "Rat", "Cactus", "Peddler", "Rock");
    }

    [Fact]
    public void afterStage5TheScreenFadesToBlackAndTheCreditsFightLeadsToTheEnding()
    {
        StageManager.switchStage(6);
        Engine.load("Scenes/SceneStageSelect");
        Engine.wait(5);
        Assert.Equal("", Play.text("Stage"));
        Assert.InRange(GameObject.Find("BlacknessEffect").GetComponent<SpriteRenderer>().color.a, 0.45f, 0.55f);

        // About 12 seconds after loading, the credits fight is running with its own theme.
        Engine.wait(7.1f);
        Assert.Equal("The Credits", Play.text("EnemyName"));
        Assert.True(Play.playing("CreditsTheme"));
        Assert.False(Play.playing("DefaultTheme"));

        Play.find<Enemy>().satisfactoryOnHug = 100;
        Play.choose("LabelOption2", "LabelOption2");
        Assert.Equal("SceneEnding", Engine.scene);
    }

    /// <summary>
    /// With four counts, 4,5,5 expects the pacifist ending and 4,4,4 the AtW ending.
    /// </summary>
    [Theory]
    [InlineData(5, 5, 5, "InsanityEnding")]
    [InlineData(4, 5, 5, "PacifistEnding")]
    [InlineData(4, 4, 5, "ConquererEnding")]
    [InlineData(4, 4, 4, "AtWEnding")]
    public void theEndingFollowsTheFightCountsAndAClickReturnsToTheMainMenu(int insanity, int pacifist, int conquerer, string ending)
    {
        AchievementManager achievements = Play.find<AchievementManager>();
        for (int i = 0; i < insanity; i++)
        {
            achievements.increaseInsanityFightCount();
        }
        for (int i = 0; i < pacifist; i++)
        {
            achievements.increasePacifistFightCount();
        }
        for (int i = 0; i < conquerer; i++)
        {
            achievements.increaseConquererFightCount();
        }
        Engine.load("Scenes/SceneEnding");
        Engine.frame();
        Assert.Equal(ending, GameObject.Find("EndingImage").GetComponent<Image>().sprite.name);

        Play.click("EndingImage");
        Assert.Equal("SceneMainMenu", Engine.scene);
    }
}
