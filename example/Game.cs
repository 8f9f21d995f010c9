/*
 * Builds every scene of the game in code and starts a run. Game.start resets the engine, registers
 * one layout method per scene name and loads the main menu. Each layout creates GameObjects, which
 * join the active scene as they are made. It then wires components to each other and to text,
 * sound and button objects through the small helpers at the end. A frame then runs Start on the
 * new scripts; after that, clicks reach a Button's action through Engine.click.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Does Unity's part for the game: lays out in code the scenes that the scripts load, as their scene files would.
/// </summary>
public static class Game
{
    /// <summary>
    /// Starts a run: makes the enemy prefabs, registers the scenes, loads the main menu and runs a frame.
    /// </summary>
    public static void start()
    {
        // Engine.start clears the registered scenes, so it must come before the addScene calls.
        Engine.start();
        // The layouts call dictionary(), which reads Enemies.stages and Enemies.credits, so this
        // runs before any scene is loaded.
        Enemies.make();
        Engine.addScene("SceneMainMenu", mainMenu);
        Engine.addScene("SceneStageSelect", stageSelect);
        Engine.addScene("SceneFight", fight);
        Engine.addScene("SceneEnding", ending);
        Engine.addScene("SceneAchievements", achievements);
        // Engine.load keeps only the part after the last slash, so "Scenes/SceneMainMenu" runs the
        // layout registered as "SceneMainMenu".
        Engine.load("Scenes/SceneMainMenu");
        Engine.frame();
    }

    private static void mainMenu()
    {
        MenuController menu = new GameObject("MenuController").AddComponent<MenuController>();
        // dictionary() makes a new EnemyDictionary object in this scene for the achievement
        // manager to read.
        menu.achievementManager = achievementManager(dictionary());
        menu.selectSound = sound("SelectSound");
        menu.deleteSound = sound("DeleteSound");
        button("Play", "PLAY", menu.onPlay);
        button("DeleteSave", "DELETE SAVE", menu.onSettings);
        button("Achievements", "ACHIEVEMENTS", menu.onAchievements);
        button("Quit", "QUIT", menu.onQuit);
    }

    private static void stageSelect()
    {
        StageManager stageManager = new GameObject("StageManager").AddComponent<StageManager>();
        stageManager.textStage = text("Stage", "");
        stageManager.textEnemyName = text("EnemyName", "");
        // A Button on the name text makes it clickable by "click EnemyName", since Engine.click
        // needs a shown Text or Image; speedUp must take no arguments to fit Action.
        stageManager.textEnemyName.gameObject.AddComponent<Button>().onClick = stageManager.speedUp;
        stageManager.enemyShadow = new GameObject("EnemyShadow");
        // With no sprite set, the screen prints nothing for the shadow.
        stageManager.enemyShadow.AddComponent<SpriteRenderer>();
        stageManager.blacknessEffect = new GameObject("BlacknessEffect").AddComponent<SpriteRenderer>();
        stageManager.blacknessEffect.sprite = new Sprite("Blackness");
        // Alpha 0 hides the overlay at first; the screen prints it as "BlacknessEffect:
        // [Blackness] alpha 0".
        stageManager.blacknessEffect.color = new Color(1, 1, 1, 0);
        stageManager.rollSound = sound("RollSound");
        stageManager.enemyDictionary = dictionary().gameObject;
    }

    private static void fight()
    {
        ScriptHandler scriptHandler = text("LabelScript", "").gameObject.AddComponent<ScriptHandler>();
        // Disabled, the script label is neither printed nor clickable until a script enables it.
        scriptHandler.GetComponent<Text>().enabled = false;
        string[] options = { "ATTACK", "INTERACT", "DEFEND", "GIVE UP" };
        // Makes LabelOption1 to LabelOption4; for i = 0 the object is "LabelOption1" showing
        // "ATTACK".
        for (int i = 0; i < options.Length; i++)
        {
            text("LabelOption" + (i + 1), options[i]).gameObject.AddComponent<FightMenu>();
        }

        Player player = new GameObject("Player").AddComponent<Player>();
        player.maxHealth = 60;
        player.baseDamage = 10;
        player.scriptHandler = scriptHandler;
        player.healthDisplay = text("PlayerHP", "");
        player.punchScripts = new[] { "You punch %enemy%." };
        player.kickScripts = new[] { "You kick %enemy%." };
        player.biteScripts = new[] { "You bite %enemy%." };
        player.talkScripts = new[] { "You talk to %enemy%." };
        player.hugScripts = new[] { "You hug %enemy%." };
        player.stareScripts = new[] { "You stare at %enemy%." };
        player.defendScripts = new[] { "You defend yourself." };
        player.forfeitScripts = new[] { "You give up." };
        player.punchSound = sound("PunchSound");
        player.kickSound = sound("KickSound");
        player.biteSound = sound("BiteSound");

        // Player and ScriptHandler point at each other, and both exist before the first frame runs
        // Start.
        scriptHandler.player = player.gameObject;
        scriptHandler.satisfactionHUD = text("SatisfactionHUD", "").gameObject;
        scriptHandler.satisfactionHUD.AddComponent<Animator>();
        scriptHandler.insanityHUD = new GameObject("InsanityHUD");
        scriptHandler.insanityHUD.AddComponent<Animator>();
        scriptHandler.selectSound = sound("SelectSound");
        scriptHandler.insanitySound = sound("InsanitySound");
        scriptHandler.satisfactionUpSound = sound("SatisfactionUpSound");
        scriptHandler.satisfactionDownSound = sound("SatisfactionDownSound");
        scriptHandler.damageTakenSound = sound("DamageTakenSound");

        FightManager fightManager = new GameObject("FightManager").AddComponent<FightManager>();
        fightManager.textEnemyName = text("EnemyName", "");
        fightManager.enemyHealthBar = new GameObject("EnemyHealthBar").AddComponent<Image>();
        fightManager.enemyHealthBar.sprite = new Sprite("HealthBar");
        // The screen reads the RectTransform's localScale.x and prints the scale when it is not 1.
        fightManager.enemyHealthBar.gameObject.AddComponent<RectTransform>();
        // One dictionary is shared by the fight manager and its achievement manager, so both read
        // the same enemy lists.
        fightManager.enemyDictionary = dictionary();
        fightManager.defaultTheme = sound("DefaultTheme");
        fightManager.creditsTheme = sound("CreditsTheme");
        fightManager.player = player.gameObject;
        fightManager.achievementManager = achievementManager(fightManager.enemyDictionary);
    }

    private static void ending()
    {
        EndingManager endingManager = new GameObject("EndingManager").AddComponent<EndingManager>();
        endingManager.achievementManager = achievementManager(dictionary());
        endingManager.endingImage = new GameObject("EndingImage").AddComponent<Image>();
        endingManager.endingImage.gameObject.AddComponent<RectTransform>();
        // Clicking works only while the Image is enabled; with no sprite set yet, nothing is
        // printed for it.
        endingManager.endingImage.gameObject.AddComponent<Button>().onClick = endingManager.OnSceneClicked;
        endingManager.imageAtWEnding = new Sprite("AtWEnding");
        endingManager.imageConquererEnding = new Sprite("ConquererEnding");
        endingManager.imageInsanityEnding = new Sprite("InsanityEnding");
        endingManager.imagePacifistEnding = new Sprite("PacifistEnding");
        endingManager.endingTitle = text("EndingTitle", "THE END");
    }

    private static void achievements()
    {
        text("Title", "ACHIEVEMENTS");
        ButtonEvents buttonEvents = new GameObject("ButtonEvents").AddComponent<ButtonEvents>();
        button("Back", "BACK", () => buttonEvents.LoadScene("Scenes/SceneMainMenu"));
    }

    /// <summary>
    /// Each call makes a new EnemyDictionary object; Enemies.stages must hold at least five
    /// entries, or indexing throws.
    /// </summary>
    private static EnemyDictionary dictionary()
    {
        EnemyDictionary dictionary = new GameObject("EnemyDictionary").AddComponent<EnemyDictionary>();
        dictionary.stage1_enemies = Enemies.stages[0];
        dictionary.stage2_enemies = Enemies.stages[1];
        dictionary.stage3_enemies = Enemies.stages[2];
        dictionary.stage4_enemies = Enemies.stages[3];
        dictionary.stage5_enemies = Enemies.stages[4];
        dictionary.enemyCredits = Enemies.credits;
        return dictionary;
    }

    private static AchievementManager achievementManager(EnemyDictionary dictionary)
    {
        AchievementManager achievementManager = new GameObject("AchievementManager").AddComponent<AchievementManager>();
        achievementManager.enemyDictionary = dictionary.gameObject;
        return achievementManager;
    }

    /// <summary>
    /// Behaviour.enabled starts true, so each new Text is printed and can be clicked at once.
    /// </summary>
    private static Text text(string name, string value)
    {
        Text text = new GameObject(name).AddComponent<Text>();
        text.text = value;
        return text;
    }

    private static AudioSource sound(string name)
    {
        return new GameObject(name).AddComponent<AudioSource>();
    }

    /// <summary>
    /// For example, button("Play", "PLAY", menu.onPlay) prints "Play: PLAY", and "click Play" calls
    /// menu.onPlay.
    /// </summary>
    private static void button(string name, string label, Action onClick)
    {
        text(name, label).gameObject.AddComponent<Button>().onClick = onClick;
    }
}

/// <summary>
/// A button: a click calls its method, as a Unity Button's OnClick does.
/// </summary>
public class Button : Component, IPointerClickHandler
{
    /// <summary>
    /// Must be set before a click, since OnPointerClick invokes it without a null check.
    /// </summary>
    public Action onClick;

    /// <summary>
    /// Engine.click calls this once for every click handler on the clicked object; the event data
    /// goes unused.
    /// </summary>
    public void OnPointerClick(PointerEventData eventData)
    {
        onClick();
    }
}
