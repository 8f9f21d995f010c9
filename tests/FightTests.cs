/*
 * Plays fights end to end through Play. Each test rolls a stage's roulette down to one enemy,
 * clicks the fight menu and the dialogue box, and reads back labels, the health bar's scale and
 * sounds. The constructor runs before every test and resets to a deleted save at stage 1, so tests
 * share no progress. Many tests tune the Enemy or Player that Play.find returns to force an
 * outcome instead of relying on chance.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class FightTests
{
    /// <summary>
    /// Indexed by insanity 0 to 3, because the answer to a talk depends on the insanity just before
    /// it.
    /// </summary>
    private static readonly string[] answers =
    {
        "Pebble listens to you.", "Pebble looks at you strangely.", "Pebble backs away from you.", "Pebble screams at the voices you hear."
    };

    public FightTests()
    {
        Play.fresh();
    }

    private static string options()
    {
        // The four option labels joined with commas, e.g. "PUNCH,KICK,BITE,BACK" in the attack
        // menu.
        return string.Join(",", Enumerable.Range(1, 4).Select(i => Play.text("LabelOption" + i)));
    }

    private static float healthBar()
    {
        // The bar's x scale is the enemy's health fraction, 1 at full health.
        return GameObject.Find("EnemyHealthBar").GetComponent<RectTransform>().localScale.x;
    }

    private static int damage(string message)
    {
        // Takes the last number before the final period, with or without " damage": "Cactus takes
        // 3 damage and hurts you back for 1." gives 1; a message without such a number makes
        // int.Parse throw.
        return int.Parse(Regex.Match(message, @"(\d+)( damage)?\.$").Groups[1].Value);
    }

    /// <summary>
    /// Talks to the enemy, made harmless and never forfeiting, until the player is insane;
    /// hands each turn's insanity before the talk and its messages to check.
    /// </summary>
    private static void talkUntilInsane(Enemy enemy, System.Action<int, List<string>> check)
    {
        Player player = Play.find<Player>();
        // Zero damage keeps the player alive however many turns pass.
        enemy.baseDamage = 0;
        enemy.satisfactoryOnTalk = -100;
        // The 100-turn cap stops the loop if insanity stalls, and the assert below then fails.
        for (int i = 0; i < 100 && player.getInsanity() < 3; i++)
        {
            // Clicks INTERACT, then TALK.
            check(player.getInsanity(), Play.choose("LabelOption2", "LabelOption1"));
        }
        Assert.Equal(3, player.getInsanity());
    }

    [Fact]
    public void theFightOpensWithTheEnemyAFullHealthBarThePlayersHealthAndTheTheme()
    {
        Play.fight(1, "Pebble");

        Assert.Equal("Pebble", Play.text("EnemyName"));
        // A stage 1 enemy has 20 health and starts at scale 1.
        Assert.Equal(1f, healthBar());
        Assert.Equal("HP: 60/60", Play.text("PlayerHP"));
        Assert.True(Play.playing("DefaultTheme"));
        Assert.False(Play.playing("CreditsTheme"));
    }

    [Fact]
    public void attackAndInteractOpenTheirMenusAndBackReturns()
    {
        Play.fight(1, "Pebble");

        // Option 1 opens ATTACK and option 2 INTERACT; option 4 is BACK in both submenus.
        Play.click("LabelOption1");
        Assert.Equal("PUNCH,KICK,BITE,BACK", options());
        Play.click("LabelOption4");
        Assert.Equal("ATTACK,INTERACT,DEFEND,GIVE UP", options());
        Play.click("LabelOption2");
        Assert.Equal("TALK,HUG,STARE,BACK", options());
        Play.click("LabelOption4");
        Assert.Equal("ATTACK,INTERACT,DEFEND,GIVE UP", options());
    }

    [Fact]
    public void anAttackShrinksTheHealthBarAtTheMessageThatTellsTheDamage()
    {
        Play.fight(1, "Pebble");

        Play.click("LabelOption1");
        Play.click("LabelOption1");
        Assert.Equal("You punch Pebble.", Play.text("LabelScript"));
        // The punch message alone leaves the bar full; it shrinks only once the damage message is
        // shown.
        Assert.Equal(1f, healthBar());
        Play.click("LabelScript");
        Assert.StartsWith("Pebble takes ", Play.text("LabelScript"));
        // With 20 health, a 4-damage punch leaves 16 / 20 = 0.8.
        Assert.Equal((20 - damage(Play.text("LabelScript"))) / 20f, healthBar());
    }

    [Fact]
    public void anImmunityTakesNoDamage()
    {
        Play.fight(1, "Rock");

        // Message 0 is the player's action and message 1 the enemy's reaction; only the punch is
        // blocked, so the kick still lowers the bar.
        Assert.Equal("Rock takes no damage.", Play.choose("LabelOption1", "LabelOption1")[1]);
        string kicked = Play.choose("LabelOption1", "LabelOption2")[1];
        Assert.Equal((20 - damage(kicked)) / 20f, healthBar());
    }

    [Fact]
    public void aReflectHurtsThePlayer()
    {
        Play.fight(1, "Cactus").satisfactoryOnPunch = 100;

        Play.click("LabelOption1");
        Play.click("LabelOption1");
        Play.click("LabelScript");
        int reflected = damage(Play.text("LabelScript"));
        // Reflected damage equals the stage number, 1 here, taken off the player's 60.
        Assert.Equal(1, reflected);
        Assert.Equal("HP: " + (60 - reflected) + "/60", Play.text("PlayerHP"));
    }

    [Fact]
    public void interactingShowsTheSatisfactionChangeAndTheEnemyAnswersByTheInsanity()
    {
        Enemy pebble = Play.fight(1, "Pebble");

        Play.choose("LabelOption2", "LabelOption2");
        // The HUD shows the prefab's signed value for the action: +25 for a hug, -5 for a stare.
        Assert.Equal("+25", Play.text("SatisfactionHUD"));
        Play.choose("LabelOption2", "LabelOption3");
        Assert.Equal("-5", Play.text("SatisfactionHUD"));
        Assert.True(Play.playing("SatisfactionDownSound"));

        talkUntilInsane(pebble, (insanity, messages) =>
        {
            Assert.Equal(answers[insanity], messages[1]);
            // One talk raises insanity by at most one.
            Assert.InRange(Play.find<Player>().getInsanity(), insanity, insanity + 1);
        });
    }

    [Fact]
    public void defendingShowsTheDefendTextTheSatisfactionChangeAndTheEnemysMove()
    {
        Play.fight(1, "Pebble");

        List<string> messages = Play.choose("LabelOption3");
        Assert.Equal("You defend yourself.", messages[0]);
        Assert.Equal("+5", Play.text("SatisfactionHUD"));
        Assert.StartsWith("Pebble ", messages[1]);
    }

    [Fact]
    public void givingUpLosesTheFightAndClearsTheFightCounts()
    {
        // Giving up must clear this count, so one fight is counted first.
        Play.find<AchievementManager>().increaseConquererFightCount();
        Play.fight(2, "Teapot");

        Assert.Equal(new[] { "You give up.", "Teapot watches you leave." }, Play.choose("LabelOption4"));
        Assert.Equal("SceneMainMenu", Engine.scene);
        // The stage falls back to 1 even though the fight was at stage 2.
        Assert.Equal(1, StageManager.getStage());
        Assert.Equal(0, Play.find<AchievementManager>().getConquererFightsCount());
    }

    [Fact]
    public void theDialogueBoxShowsEachMessageThenTheOptions()
    {
        Play.fight(1, "Pebble");

        Play.click("LabelOption3");
        // While messages are queued the option labels are hidden, so a click on them misses.
        Assert.False(Engine.click("LabelOption1"));
        List<string> shown = new List<string> { Play.text("LabelScript") };
        while (Play.find<ScriptHandler>().getQueuedMessageCount() > 0)
        {
            Play.click("LabelScript");
            Assert.NotEqual(shown[^1], Play.text("LabelScript"));
            shown.Add(Play.text("LabelScript"));
        }
        // This last click closes the box, which then can't be clicked, and the main options return
        // and work again.
        Play.click("LabelScript");
        Assert.False(Engine.click("LabelScript"));
        Assert.Equal("ATTACK,INTERACT,DEFEND,GIVE UP", options());
        Play.click("LabelOption1");
    }

    [Fact]
    public void thePlayersHealthTextFollowsTheEnemysMoves()
    {
        Enemy pebble = Play.fight(1, "Pebble");
        pebble.satisfactoryOnDefend = -10;

        int health = 60;
        for (int turn = 0; turn < 10; turn++)
        {
            // Skips "You defend yourself." and joins the rest, so a move told over several
            // messages is read as one and damage() takes its last number.
            string move = string.Join(" ", Play.choose("LabelOption3").Skip(1));
            Assert.Matches("^Pebble (hits you|winds up a special attack!|waits|mutters)", move);
            health -= move.Contains("hits you") ? damage(move) : 0;
            Assert.Equal("HP: " + health + "/60", Play.text("PlayerHP"));
        }

        // A large defend bonus makes the enemy forfeit, and a forfeited enemy counts as dead.
        pebble.satisfactoryOnDefend = 200;
        Assert.Equal("Pebble gives up the fight.", Play.choose("LabelOption3")[1]);
        Assert.True(pebble.isDead());
    }

    [Fact]
    public void winningCountsTheWayTheEnemyWasBeatenAndLoadsTheNextStage()
    {
        AchievementManager achievements = Play.find<AchievementManager>();
        Play.fight(1, "Pebble");
        // 1000 damage ends the fight with one punch.
        Play.find<Player>().baseDamage = 1000;
        Assert.Equal("Pebble faints!", Play.choose("LabelOption1", "LabelOption1").Last());
        Assert.Equal(1, achievements.getConquererFightsCount());
        // Pebble is stage 1's enemy at index 0.
        Assert.True(AchievementManager.isEnemyKnown(1, 0));
        Assert.Equal("SceneStageSelect", Engine.scene);
        Assert.Equal("Stage 2", Play.text("Stage"));

        // A hug worth 100 wins without harm and counts toward the pacifist total.
        Play.fight(2, "Teapot").satisfactoryOnHug = 100;
        Play.choose("LabelOption2", "LabelOption2");
        Assert.Equal(1, achievements.getPacifistFightsCount());

        talkUntilInsane(Play.fight(3, "Lamp"), (insanity, messages) => { });
        Player player = Play.find<Player>();
        player.baseDamage = 1000;
        Play.choose("LabelOption1", "LabelOption1");
        Assert.Equal(1, achievements.getInsanityFightsCount());
        Assert.Equal(2, achievements.getConquererFightsCount());
        // After this third win the player's insanity is back at 2 and the stage is 4.
        Assert.Equal(2, player.getInsanity());
        Assert.Equal(4, StageManager.getStage());
    }

    [Fact]
    public void losingAllHealthReturnsToTheMainMenuAtStage1()
    {
        Enemy teapot = Play.fight(2, "Teapot");
        teapot.baseDamage = 1000;
        teapot.satisfactoryOnDefend = -100;

        // Keeps defending until the scene leaves the fight, for at most 30 turns.
        for (int turn = 0; turn < 30 && Engine.scene == "SceneFight"; turn++)
        {
            Play.choose("LabelOption3");
        }
        Assert.Equal("SceneMainMenu", Engine.scene);
        Assert.Equal(1, StageManager.getStage());
    }
}
