/*
 * Builds every enemy in code as a GameObject with an Enemy component. prefab sets stats that grow
 * with the stage number and default message templates, and then an optional setup callback can
 * turn one attack's reaction into immunity or reflection. make fills stages with five prefabs per
 * stage plus a stage 6 credits enemy. The GameObject constructor adds each object to
 * Engine.objects, so make runs before any scene loads, and Engine.load then swaps in a new list
 * that leaves the prefabs out.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The enemy prefabs: five for each of the stages 1 to 5 and the credits enemy, with placeholder lines.
/// </summary>
public static class Enemies
{
    /// <summary>
    /// The enemies of the stages 1 to 5, at the indexes 0 to 4.
    /// </summary>
    public static List<GameObject>[] stages;

    /// <summary>
    /// Built with stage 6, so prefab's formulas give it 10 + 10 * 6 = 70 health and 8 base damage.
    /// </summary>
    public static GameObject credits;

    /// <summary>
    /// Shared by the punch, kick and bite immunities below; %enemy% comes out as the name, as in
    /// "Rock takes no damage.".
    /// </summary>
    private const string immune = "%enemy% takes no damage.";
    /// <summary>
    /// The hedgehog's hug reflect uses its own line instead of this shared one.
    /// </summary>
    private const string reflect = "%enemy% takes %pdmg% damage and hurts you back for %edmg%.";

    /// <summary>
    /// Makes the prefabs before any scene is loaded, so that they belong to none.
    /// </summary>
    public static void make()
    {
        // Stage n sits at index n - 1, and the tests address enemies by their position in these
        // lists, e.g. Pebble at stage 1 index 0 and Dragon at stage 5 index 1.
        stages = new[]
        {
            new List<GameObject>
            {
                // The setup lambdas run after every default is set, so each replaces only the one
                // reaction array it names.
                prefab("Pebble", EnemyTypes.obj, 1),
                prefab("Rat", EnemyTypes.creature, 1),
                prefab("Cactus", EnemyTypes.other, 1, enemy => { enemy.reflectPunch = true; enemy.reactPunchScripts = new[] { reflect }; }),
                prefab("Peddler", EnemyTypes.arms_dealer, 1),
                prefab("Rock", EnemyTypes.obj, 1, enemy => { enemy.punchImmunity = true; enemy.reactPunchScripts = new[] { immune }; })
            },
            new List<GameObject>
            {
                prefab("Teapot", EnemyTypes.obj, 2),
                prefab("Crow", EnemyTypes.creature, 2),
                prefab("Hedgehog", EnemyTypes.creature, 2, enemy => { enemy.reflectHug = true; enemy.reactHugScripts = new[] { "%enemy% pricks you for %edmg%." }; }),
                prefab("Gunsmith", EnemyTypes.arms_dealer, 2),
                prefab("Ghost", EnemyTypes.other, 2, enemy => { enemy.punchImmunity = true; enemy.reactPunchScripts = new[] { immune }; })
            },
            new List<GameObject>
            {
                prefab("Lamp", EnemyTypes.obj, 3),
                prefab("Wolf", EnemyTypes.creature, 3),
                prefab("Mirror", EnemyTypes.obj, 3, enemy => { enemy.reflectKick = true; enemy.reactKickScripts = new[] { reflect }; }),
                prefab("Trader", EnemyTypes.arms_dealer, 3),
                prefab("Slime", EnemyTypes.other, 3, enemy => { enemy.biteImmunity = true; enemy.reactBiteScripts = new[] { immune }; })
            },
            new List<GameObject>
            {
                prefab("Clock", EnemyTypes.obj, 4),
                prefab("Bear", EnemyTypes.creature, 4),
                prefab("Porcupine", EnemyTypes.creature, 4, enemy => { enemy.reflectBite = true; enemy.reactBiteScripts = new[] { reflect }; }),
                prefab("Smuggler", EnemyTypes.arms_dealer, 4),
                prefab("Golem", EnemyTypes.obj, 4, enemy => { enemy.kickImmunity = true; enemy.reactKickScripts = new[] { immune }; })
            },
            new List<GameObject>
            {
                prefab("Statue", EnemyTypes.obj, 5),
                prefab("Dragon", EnemyTypes.creature, 5),
                prefab("Knight", EnemyTypes.other, 5, enemy => { enemy.reflectPunch = true; enemy.reactPunchScripts = new[] { reflect }; }),
                prefab("Warlord", EnemyTypes.arms_dealer, 5),
                prefab("Shade", EnemyTypes.other, 5, enemy => { enemy.punchImmunity = true; enemy.reactPunchScripts = new[] { immune }; })
            }
        };
        credits = prefab("The Credits", EnemyTypes.obj, 6);
    }

    /// <summary>
    /// An enemy that grows stronger with the stage: hugs and talks please it, blows annoy it.
    /// </summary>
    private static GameObject prefab(string name, EnemyTypes type, int stage, Action<Enemy> setup = null)
    {
        // The constructor adds the object to whichever Engine.objects list is current, which is
        // why make's timing matters.
        GameObject gameObject = new GameObject(name);
        gameObject.AddComponent<SpriteRenderer>().sprite = new Sprite(name);
        Enemy enemy = gameObject.AddComponent<Enemy>();
        enemy.enemyName = name;
        enemy.enemyType = type;
        enemy.shadowSprite = new Sprite(name + "Shadow");
        // Health grows by 10 per stage: 20 at stage 1 and 60 at stage 5.
        enemy.maxHealth = 10 + 10 * stage;
        // Base damage is 3 at stage 1 and 7 at stage 5.
        enemy.baseDamage = 2 + stage;
        // A reflect sends back the stage number, so the stage 1 cactus returns 1 damage.
        enemy.reflectDamage = stage;
        // These are signed satisfaction changes per action, and the fight HUD shows them as "+25"
        // for a hug or "-5" for a stare.
        enemy.satisfactoryOnPunch = -5;
        enemy.satisfactoryOnKick = -5;
        enemy.satisfactoryOnBite = -10;
        enemy.satisfactoryOnTalk = 10;
        enemy.satisfactoryOnHug = 25;
        enemy.satisfactoryOnStare = -5;
        enemy.satisfactoryOnDefend = 5;
        enemy.attackScripts = new[] { "%enemy% hits you for %edmg% damage." };
        enemy.specialAttackScripts = new[] { "%enemy% winds up a special attack!%n%It hits you for %edmg% damage." };
        enemy.idleScripts = new[] { "%enemy% waits." };
        enemy.talkScripts = new[] { "%enemy% mutters to itself." };
        enemy.forfeitScripts = new[] { "%enemy% gives up the fight." };
        enemy.reactPunchScripts = new[] { "%enemy% takes %pdmg% damage." };
        enemy.reactKickScripts = new[] { "%enemy% takes %pdmg% damage." };
        enemy.reactBiteScripts = new[] { "%enemy% takes %pdmg% damage." };
        enemy.reactHugScripts = new[] { "%enemy% is hugged." };
        enemy.reactStareScripts = new[] { "%enemy% stares back." };
        enemy.reactForfeitScripts = new[] { "%enemy% watches you leave." };
        enemy.attackDefenderScripts = new[] { "%enemy% attacks your guard." };
        enemy.faintScripts = new[] { "%enemy% faints!" };
        enemy.responseSaneScripts = new[] { "%enemy% listens to you." };
        enemy.responseIllScripts = new[] { "%enemy% looks at you strangely." };
        enemy.responseCrazyScripts = new[] { "%enemy% backs away from you." };
        enemy.responseInsaneScripts = new[] { "%enemy% screams at the voices you hear." };
        // Runs last so that its values win over the defaults above; a null setup leaves a plain
        // enemy.
        setup?.Invoke(enemy);
        return gameObject;
    }
}
