using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

/// <summary>
/// Player stats and actions. Each action picks one random entry from its script array; Random.Range
/// with ints excludes the upper bound and returns 0 for an empty range, so every script array needs
/// at least one entry.
/// </summary>
public class Player : MonoBehaviour
{
    /// <summary>
    /// This int determines the players insanity level
    /// 0 = Sane, 3 = Insane
    /// </summary>
    private static int insanity;

    /// <summary>
    /// The player's health, will display 0 if below 0 without being dead.
    /// </summary>
    private int health;

    /// <summary>
    /// The amount of damage recieved last in the same frame
    /// </summary>
    private int lastDamage;

    /// <summary>
    /// This determines if the player's health is below or equal to zero
    /// </summary>
    private bool dead;

    /// <summary>
    /// The maximum health reachable and the starting health of the player.
    /// </summary>
    [Tooltip("The maximum of health the player starts off with")]
    public int maxHealth;

    /// <summary>
    /// The base damage rolled when punching, kicking or biting
    /// </summary>
    [Tooltip("The start base damage used for damage calculation")]
    public int baseDamage;

    /// <summary>
    /// Scripthandler object that handles the games script
    /// </summary>
    [Tooltip("The gameObject that handles the games text script")]
    public ScriptHandler scriptHandler;

    /// <summary>
    /// UI element to display health
    /// </summary>
    public Text healthDisplay;

    /// <summary>
    /// Possible text for punching an enemy
    /// </summary>
    [Tooltip("Text displayed when punching the enemy")]
    public string[] punchScripts;

    /// <summary>
    /// Possible text when kicking an enemy
    /// </summary>
    [Tooltip("Text displayed when kicking the enemy")]
    public string[] kickScripts;

    /// <summary>
    /// Possible text when biting an enemy
    /// </summary>
    [Tooltip("Text displayed when biting the enemy")]
    public string[] biteScripts;

    /// <summary>
    /// Possible text when talking to an enemy
    /// </summary>
    [Tooltip("Text displayed when talking to the enemy")]
    public string[] talkScripts;

    /// <summary>
    /// Possible text when hugging an enemy
    /// </summary>
    [Tooltip("Text displayed when hugging the enemy")]
    public string[] hugScripts;

    /// <summary>
    /// Possible text when staring at an enemy
    /// </summary>
    [Tooltip("Text displayed when staring the enemy")]
    public string[] stareScripts;

    /// <summary>
    /// Possible text when defending against enemy attacks
    /// </summary>
    [Tooltip("Text displayed when defending against the enemy")]
    public string[] defendScripts;

    /// <summary>
    /// Possible text when forfeiting
    /// </summary>
    [Tooltip("Text displayed when forfeiting")]
    public string[] forfeitScripts;

    /// <summary>
    /// Audiosource for punch sound
    /// </summary>
    public AudioSource punchSound;

    /// <summary>
    /// Audiosource for kick sound
    /// </summary>
    public AudioSource kickSound;

    /// <summary>
    /// Audiosource for bite sound
    /// </summary>
    public AudioSource biteSound;

    /// <summary>
    /// Boolean that saves whether the player has defended or not
    /// </summary>
    private bool defending;

    // Start is called before the first frame update
    void Start()
    {

        // Only reset insanity when start of game
        if (StageManager.getStage() == 1)
        {
            // insanity is static and carries across fights; it goes back to 0 only here on stage 1
            // or in onDeath.
            insanity = 0;
        }

        // Assign fields
        health = maxHealth;
        // Health returns to maxHealth each time this object starts, so damage does not carry
        // between fights.
        lastDamage = 0;
        dead = false;
        defending = false;

        updateHealthText();
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Returns insanity
    /// </summary>
    /// <returns>An int describing insanity</returns>
    public int getInsanity()
    {
        return insanity;
    }

    /// <summary>
    /// Returns an int describing the last damage recieved
    /// </summary>
    /// <returns>An int describing the last recieved damage</returns>
    public int getLastDamage()
    {
        return lastDamage;    
    }

    /// <summary>
    /// Returns a boolean describing if the player is dead or not
    /// </summary>
    /// <returns>A boolean determining whether the player is dead</returns>
    public bool isDead()
    {
        return dead;
    }

    /// <summary>
    /// Changes the health display to display the player health integer
    /// </summary>
    public void updateHealthText()
    {
        healthDisplay.text = "HP: " + health.ToString() + "/" + maxHealth.ToString();
    }

    /// <summary>
    /// Calms this player down to reduce insanity level
    /// </summary>
    public void calmDown()
    {
        if(insanity > 0)
        {
            // Never drops below 0.
            insanity--;
        }
    }

    /// <summary>
    /// Rolls for damage (Currently baseDamage - random offest of up to 20% of base damage, rounded.)
    /// Return the last damage
    /// </summary>
    /// <returns>Damage calculated</returns>
    public int rollDamage()
    {
        // Random.value lies in [0, 1], so the factor runs from 0.8 to 1.0; with baseDamage 10 the
        // result is 8 to 10. RoundToInt rounds halves to the even number, so 8.5 gives 8.
        lastDamage = Mathf.RoundToInt(baseDamage * (1 - UnityEngine.Random.value * 0.2f));
        return lastDamage;
    }

    /// <summary>
    /// This method is called when the player uses the punch action
    /// </summary>
    /// <param name="enemyObject">The gameobject of the enemy that recieved the punch.</param>
    public void punch(GameObject enemyObject)
    {
        // Get enemy script
        Enemy enemy = enemyObject.GetComponent<Enemy>();

        // Get random punch script
        string text = punchScripts[UnityEngine.Random.Range(0, punchScripts.Length)];

        // Split and add to queue as individual messages 
        List<string> scriptArray = scriptHandler.formatMessage(text, this.GetComponent<Player>(), enemy);
        // The text may contain %n% to split it into several messages. They are queued in order
        // right away, which ScriptHandler's scheduled health updates depend on.
        foreach (string script in scriptArray)
        {
            scriptHandler.enqueueMessage(script);
        }

        // Play sound
        this.punchSound.Play();

        // Let enemy react to being punched
        enemy.onPunched(this);
    }

    /// <summary>
    /// This method is called when the player uses the kick action (Same as punch)
    /// </summary>
    /// <param name="enemyObject">The gameobject of the enemy that recieved the kick.</param>
    public void kick(GameObject enemyObject)
    {
        // Get enemy script
        Enemy enemy = enemyObject.GetComponent<Enemy>();

        // Get random kick script 
        string text = kickScripts[UnityEngine.Random.Range(0, kickScripts.Length)];

        // Split and add to queue as individual messages 
        List<string> scriptArray = scriptHandler.formatMessage(text, this.GetComponent<Player>(), enemy);
        foreach (string script in scriptArray)
        {
            scriptHandler.enqueueMessage(script);
        }

        // Play kicking sound
        this.kickSound.Play();

        // Let enemy react
        enemy.onKicked(this);
    }


    /// <summary>
    /// This method is called when the player uses the bite action (Same as punch)
    /// </summary>
    /// <param name="enemyObject">The gameobject of the enemy that recieved the bite.</param>
    public void bite(GameObject enemyObject)
    {
        // Get enemy script
        Enemy enemy = enemyObject.GetComponent<Enemy>();

        // Get random bite script 
        string text = biteScripts[UnityEngine.Random.Range(0, biteScripts.Length)];

        // Split and add to queue as individual messages 
        List<string> scriptArray = scriptHandler.formatMessage(text, this.GetComponent<Player>(), enemy);
        foreach (string script in scriptArray)
        {
            scriptHandler.enqueueMessage(script);
        }

        // Play biting sound
        this.biteSound.Play();

        // Let enemy react
        enemy.onBite(this);
    }

    /// <summary>
    /// This method is called when the player uses the talk action
    /// </summary>
    /// <param name="enemyObject">The gameobject of the enemy that was talked to.</param>
    public void talk(GameObject enemyObject)
    {
        // Get enemy script
        Enemy enemy = enemyObject.GetComponent<Enemy>();

        // Get random talk script
        string text = talkScripts[UnityEngine.Random.Range(0, talkScripts.Length)];

        // Split and add to queue as individual messages 
        List<string> scriptArray = scriptHandler.formatMessage(text, this.GetComponent<Player>(), enemy);
        foreach (string script in scriptArray)
        {
            scriptHandler.enqueueMessage(script);
        }

        // Let enemy react to being talked to
        enemy.onTalk(this);

        // Random chance that you become insane 
        // Chance is higher for objects than for creatures
        // One chance for every talk action AND maximum insaninty of 3.
        if (enemy.enemyType == EnemyTypes.obj && UnityEngine.Random.value < 0.33)
        {
            insanity++;
            // The sound and HUD fire on every successful roll, even when insanity is already 3 and
            // the cap below undoes the increment.
            scriptHandler.OnInsanityUpdate(1);

            // Cap insanity at 3
            if (insanity > 3)
            {
                insanity = 3;
            }
        }
        else if (enemy.enemyType == EnemyTypes.creature && UnityEngine.Random.value < 0.25)
        {
            // A separate roll, checked only for creatures. Types other and arms_dealer never raise
            // insanity.
            insanity++;
            scriptHandler.OnInsanityUpdate(1);

            // Cap insanity at 3
            if (insanity > 3)
            {
                insanity = 3;
            }
        }

    }

    /// <summary>
    /// This method is called when the player uses the hug action
    /// </summary>
    /// <param name="enemyObject">The gameobject of the enemy that was hugged.</param>
    public void hug(GameObject enemyObject)
    {
        // Get enemy script
        Enemy enemy = enemyObject.GetComponent<Enemy>();

        // Get random hug script
        string text = hugScripts[UnityEngine.Random.Range(0, hugScripts.Length)];

        // Split and add to queue as individual messages 
        List<string> scriptArray = scriptHandler.formatMessage(text, this.GetComponent<Player>(), enemy);
        foreach (string script in scriptArray)
        {
            scriptHandler.enqueueMessage(script);
        }

        // Let enemy react to being hugged
        enemy.onHug(this);
    }

    /// <summary>
    /// This method is called when the player uses the stare action
    /// </summary>
    /// <param name="enemyObject">The gameobject of the enemy that was stared at.</param>
    public void stare(GameObject enemyObject)
    {
        // Get enemy script
        Enemy enemy = enemyObject.GetComponent<Enemy>();

        // Get random stare script
        string text = stareScripts[UnityEngine.Random.Range(0, stareScripts.Length)];

        // Split and add to queue as individual messages 
        List<string> scriptArray = scriptHandler.formatMessage(text, this.GetComponent<Player>(), enemy);
        foreach (string script in scriptArray)
        {
            scriptHandler.enqueueMessage(script);
        }

        // Let enemy react to being stared at
        enemy.onStare(this);
    }

    /// <summary>
    /// This method is called when the player uses the defend action
    /// </summary>
    /// <param name="enemyObject">The gameobject of the enemy the player defends from.</param>
    public void defend(GameObject enemyObject)
    {
        // Get enemy script
        Enemy enemy = enemyObject.GetComponent<Enemy>();

        // Get random defend script
        string text = defendScripts[UnityEngine.Random.Range(0, defendScripts.Length)];

        // Split and add to queue as individual messages 
        List<string> scriptArray = scriptHandler.formatMessage(text, this.GetComponent<Player>(), enemy);
        foreach (string script in scriptArray)
        {
            scriptHandler.enqueueMessage(script);
        }

        // Mark player as defending and let enemy react
        defending = true;
        enemy.onDefend(this);
    }

    /// <summary>
    /// This method is called when the player uses the forfeit action
    /// </summary>
    /// <param name="enemyObject">The gameobject of the enemy that made the player forfeit.</param>
    public void forfeit(GameObject enemyObject)
    {
        // Get enemy script
        Enemy enemy = enemyObject.GetComponent<Enemy>();

        // Get random forfeit script
        string text = forfeitScripts[UnityEngine.Random.Range(0, forfeitScripts.Length)];

        // Split and add to queue as individual messages 
        List<string> scriptArray = scriptHandler.formatMessage(text, this.GetComponent<Player>(), enemy);
        // Unlike onDeath, forfeiting leaves insanity as it is; FightManager then sets the stage to
        // 1, where Player.Start zeroes it.
        foreach (string script in scriptArray)
        {
            scriptHandler.enqueueMessage(script);
        }

        // Let enemy react to the forfeit
        enemy.onForfeit(this);

        // Kill Player
        dead = true;
    }

    /// <summary>
    /// This Function subtracts the value from private field health and invokes the onDeath() function if dead
    /// </summary>
    /// <param name="value"></param>
    public void takeDamage(int value)
    {
        // Health is not clamped, so it can go below zero and the HP text prints it as is. The text
        // itself is refreshed later, when ScriptHandler's scheduled update fires.
        health -= value;

        if (health <= 0)
        {
            // Runs again on every hit while health stays at or below zero.
            onDeath();
        }
    }

    /// <summary>
    /// This method is called when the player's health is below or equal to zero
    /// </summary>
    private void onDeath()
    {
        // Insanity resets on death as well as on a new game at stage 1.
        insanity = 0;
        dead = true;
    }

}
