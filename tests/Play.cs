using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the game through the example's scenes, with a player's clicks.
/// </summary>
public static class Play
{
    /// <summary>
    /// Starts a run on a fresh save at stage 1, at the main menu.
    /// </summary>
    public static void fresh()
    {
        // Tests share the save file and static state, which is why they run one at a time.
        // File.Delete doesn't throw when the file is missing.
        File.Delete("PlayerPrefs.txt");
        StageManager.switchStage(1);
        Game.start();
        find<AchievementManager>().clearTempData();
    }

    public static void click(string name)
    {
        Assert.True(Engine.click(name), name + " can't be clicked");
        // One frame lets the game react to the click before the next check.
        Engine.frame();
    }

    public static T find<T>() where T : Object
    {
        return Object.FindObjectOfType<T>();
    }

    public static string text(string name)
    {
        return GameObject.Find(name).GetComponent<Text>().text;
    }

    public static bool playing(string sound)
    {
        return GameObject.Find(sound).GetComponent<AudioSource>().isPlaying;
    }

    /// <summary>
    /// What the roulette shows: the enemy's name and its sprite.
    /// </summary>
    public static string roulette()
    {
        // With no sprite the name part is empty, giving "Name []".
        return text("EnemyName") + " [" + GameObject.Find("EnemyShadow").GetComponent<SpriteRenderer>().sprite?.name + "]";
    }

    /// <summary>
    /// Rolls the stage's roulette with only the named enemies in it, in the dictionary's order,
    /// speeding it up with a click each frame until the fight loads; returns what it showed.
    /// </summary>
    public static List<string> roll(int stage, params string[] names)
    {
        StageManager.switchStage(stage);
        Engine.load("Scenes/SceneStageSelect");
        EnemyDictionary dictionary = find<EnemyDictionary>();
        List<GameObject> enemies = Enumerable.Range(0, dictionary.getCount(stage)).Select(i => dictionary.getEnemy(stage, i))
            .Where(enemy => names.Contains(enemy.GetComponent<Enemy>().getEnemyName())).ToList();
        // Found by name, so renaming that field makes GetField give null and this line throw. It
        // must run after the scene loads and before its first frame, so that the roulette only
        // ever holds these enemies.
        typeof(EnemyDictionary).GetField("stage" + stage + "_enemies").SetValue(dictionary, enemies);
        Engine.frame();
        List<string> shown = new List<string>();
        // The cap makes a roulette that never stops fail the assert below instead of looping
        // forever.
        for (int i = 0; i < 100 && Engine.scene == "SceneStageSelect"; i++)
        {
            shown.Add(roulette());
            click("EnemyName");
        }
        Assert.Equal("SceneFight", Engine.scene);
        return shown;
    }

    /// <summary>
    /// Starts the stage's fight against the named enemy.
    /// </summary>
    public static Enemy fight(int stage, string name)
    {
        roll(stage, name);
        return find<Enemy>();
    }

    /// <summary>
    /// Clicks the fight menu's options, then the dialogue box through each message until the options
    /// come back or the fight ends; returns the messages shown.
    /// </summary>
    public static List<string> choose(params string[] options)
    {
        foreach (string option in options)
        {
            click(option);
        }
        ScriptHandler dialogue = find<ScriptHandler>();
        List<string> messages = new List<string> { text("LabelScript") };
        while (dialogue.getQueuedMessageCount() > 0)
        {
            click("LabelScript");
            messages.Add(dialogue.GetComponent<Text>().text);
        }
        // A last click brings the options back. It is skipped when a win or loss has already left
        // the fight scene.
        if (Engine.scene == "SceneFight")
        {
            click("LabelScript");
        }
        return messages;
    }
}
