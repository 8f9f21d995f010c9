using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Battle opponent. Every script array must have at least one entry, because Random.Range(0, 0)
/// returns 0 and indexing an empty array throws.
/// </summary>
public class Enemy : MonoBehaviour
{
    [Tooltip("Needed to handle the message queue")]
    public ScriptHandler scriptHandler;
    public Image healthBar;
    [Tooltip("The name of the enemy")]
    public string enemyName;
    [Tooltip("Enemy type")]
    public EnemyTypes enemyType;
    [Tooltip("The shadow sprite of enemies.")]
    public Sprite shadowSprite;
    [Tooltip("The amount of damage the enemy should be able to sustain.")]
    public int maxHealth;
    private int health;
    [Tooltip("The amounts of damage the enemy can deal")]
    public int baseDamage;
    private int lastDamage;

    [Tooltip("If true, enemy takes no damage from punches")]
    public bool punchImmunity;
    [Tooltip("If true, enemy takes no damage from kicks")]
    public bool kickImmunity;
    [Tooltip("If true, enemy takes no damage from bites")]
    public bool biteImmunity;
    [Tooltip("If true, player is attacked back when punching")]
    public bool reflectPunch;
    [Tooltip("If true, player is attacked back when kicking")]
    public bool reflectKick;
    [Tooltip("If true, player is attacked back when biting")]
    public bool reflectBite;
    [Tooltip("If true, player is attacked back when hugging")]
    public bool reflectHug;
    [Tooltip("Amount of damage on reflect")]
    public int reflectDamage;

    [Tooltip("Changes enemy satisfaction by this amount when being punched")]
    public int satisfactoryOnPunch;
    [Tooltip("Changes enemy satisfaction by this amount when being kicked")]
    public int satisfactoryOnKick;
    [Tooltip("Changes enemy satisfaction by this amount when being bitten")]
    public int satisfactoryOnBite;
    [Tooltip("Changes enemy satisfaction by this amount when being talked to")]
    public int satisfactoryOnTalk;
    [Tooltip("Changes enemy satisfaction by this amount when being hugged")]
    public int satisfactoryOnHug;
    [Tooltip("Changes enemy satisfaction by this amount when being stared")]
    public int satisfactoryOnStare;
    [Tooltip("Changes enemy satisfaction by this amount when the player defends")]
    public int satisfactoryOnDefend;
    [Tooltip("Changes enemy satisfaction by this amount when making a move")]
    public int satisfactoryOnMove;
    private int satisfaction;


    [Tooltip("Text displayed when using a weak attack")]
    public string[] attackScripts;
    [Tooltip("Text displayed when using a special attack")]
    public string[] specialAttackScripts;
    [Tooltip("Text displayed when idling")]
    public string[] idleScripts;
    [Tooltip("Text displayed when talking")]
    public string[] talkScripts;
    [Tooltip("Text displayed when enemy forfeits")]
    public string[] forfeitScripts;

    [Tooltip("Text displayed when reacting to punch")]
    public string[] reactPunchScripts;
    [Tooltip("Text displayed when reacting to kick")]
    public string[] reactKickScripts;
    [Tooltip("Text displayed when reacting to bite")]
    public string[] reactBiteScripts;
    [Tooltip("Text displayed when reacting to being hugged")]
    public string[] reactHugScripts;
    [Tooltip("Text displayed when reacting to being stared at")]
    public string[] reactStareScripts;
    [Tooltip("Text displayed when reacting to forfeits")]
    public string[] reactForfeitScripts;
    [Tooltip("Text displayed when player defends")]
    public string[] attackDefenderScripts;
    [Tooltip("Text displayed when enemy is defeated")]
    public string[] faintScripts;
    
    [Tooltip("Text displayed when talked to by a sane player")]
    public string[] responseSaneScripts;
    [Tooltip("Text displayed when talked to by an ill player")]
    public string[] responseIllScripts;
    [Tooltip("Text displayed when talked to by a crazy player")]
    public string[] responseCrazyScripts;
    [Tooltip("Text displayed when talked to by an insane player")]
    public string[] responseInsaneScripts;

    private bool dead; //Whether the enemy is dead or not
    /// <summary>
    /// Only set once dead is set to true. makeMove checks dead, so any death stops further moves.
    /// </summary>
    private int deathReason; //-1 = alive, 1 = faint, 2 = forfeit

    //Sets up default values
    void Start()
    {
        satisfaction = 0;
        lastDamage = 0;
        health = maxHealth;
        dead = false;
        deathReason = -1;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Order matters: satisfaction changes first, then damage. If the hit kills, there is no
    /// reflect, reaction or counter move.
    /// </summary>
    public virtual void onPunched(Player player)
    {
        //Depending on the enemy's satisfactoryOnPunch value, a certain number will be added to satisfaction
        if (satisfactoryOnPunch != 0)
        {
            satisfaction += satisfactoryOnPunch;
            scriptHandler.OnSatisfactionUpdate(satisfactoryOnPunch);
        }

        //If the enemy is immune, don't take damage, otherwise take damage.
        if (!punchImmunity)
        {
            // Immunity skips only the damage. Reflect, reaction text and the enemy's move still
            // happen.
            takeDamage(player.rollDamage());
        }

        //Inflict a reflect damage if able
        if(!dead)
        {
            if (reflectPunch)
            {
                // Recorded so getLastDamage reports the reflected amount.
                lastDamage = reflectDamage;
                player.takeDamage(lastDamage);
            }

            // Random.Range with ints excludes the upper bound, so any index of the array can be
            // picked.
            string message = GetComponent<Enemy>().reactPunchScripts[Random.Range(0, GetComponent<Enemy>().reactPunchScripts.Length)];
            List<string> messages = scriptHandler.formatMessage(message, player, GetComponent<Enemy>());
            foreach (string s in messages)
            {
                scriptHandler.enqueueMessage(s);
            }

            makeMove(player);
        }
        
    }

    //Same as above, but kick instead of punch
    public virtual void onKicked(Player player)
    {
        //Depending on the enemy's satisfactoryOnKick value, a certain number will be added to satisfaction
        if (satisfactoryOnKick != 0)
        {
            satisfaction += satisfactoryOnKick;
            scriptHandler.OnSatisfactionUpdate(satisfactoryOnKick);
        }

        //If the enemy is immune, don't take damage, otherwise take damage.
        if (!kickImmunity)
        {
            takeDamage(player.rollDamage());
        }

        //Inflict a reflect damage if able
        if (!dead)
        {
            if (reflectKick)
            {
                lastDamage = reflectDamage;
                player.takeDamage(lastDamage);
            }

            string message = GetComponent<Enemy>().reactKickScripts[Random.Range(0, GetComponent<Enemy>().reactKickScripts.Length)];
            List<string> messages = scriptHandler.formatMessage(message, player, GetComponent<Enemy>());
            foreach (string s in messages)
            {
                scriptHandler.enqueueMessage(s);
            }

            makeMove(player);
        }
    }

    //Same as above, but bite instead of punch
    public virtual void onBite(Player player)
    {
        //Depending on the enemy's satisfactoryOnBite value, a certain number will be added to satisfaction
        if (satisfactoryOnBite != 0)
        {
            satisfaction += satisfactoryOnBite;
            scriptHandler.OnSatisfactionUpdate(satisfactoryOnBite);
        }

        //If the enemy is immune, don't take damage, otherwise take damage.
        if (!biteImmunity)
        {
            takeDamage(player.rollDamage());
        }

        //Inflict a reflect damage if able
        if (!dead)
        {
            if (reflectBite)
            {
                lastDamage = reflectDamage;
                player.takeDamage(lastDamage);
            }

            string message = GetComponent<Enemy>().reactBiteScripts[Random.Range(0, GetComponent<Enemy>().reactBiteScripts.Length)];
            List<string> messages = scriptHandler.formatMessage(message, player, GetComponent<Enemy>());
            foreach (string s in messages)
            {
                scriptHandler.enqueueMessage(s);
            }

            makeMove(player);
        }
    }

    //Adjust satisfaction based on the enemy's satisfactoryOnHug
    public virtual void onHug(Player player)
    {
        //Depending on the enemy's satisfactoryOnHug value, a certain number will be added to satisfaction
        if (satisfactoryOnHug != 0)
        {
            satisfaction += satisfactoryOnHug;
            scriptHandler.OnSatisfactionUpdate(satisfactoryOnHug);
        }

        //Inflict a reflect damage if able
        if (!dead)
        {
            if (reflectHug)
            {
                lastDamage = reflectDamage;
                player.takeDamage(lastDamage);
            }

            string message = GetComponent<Enemy>().reactHugScripts[Random.Range(0, GetComponent<Enemy>().reactHugScripts.Length)];
            List<string> messages = scriptHandler.formatMessage(message, player, GetComponent<Enemy>());
            foreach (string s in messages)
            {
                scriptHandler.enqueueMessage(s);
            }

            makeMove(player);
        }
    }

    //Adjust satisfaction based on the enemy's satisfactoryOnStare
    public virtual void onStare(Player player)
    {
        //Depending on the enemy's satisfactoryOnStare value, a certain number will be added to satisfaction
        if (satisfactoryOnStare != 0)
        {
            satisfaction += satisfactoryOnStare;
            scriptHandler.OnSatisfactionUpdate(satisfactoryOnStare);
        }
        // Unlike the attacks, the reaction is queued without checking dead. makeMove still does
        // nothing for a dead enemy.
        string message = GetComponent<Enemy>().reactStareScripts[Random.Range(0, GetComponent<Enemy>().reactStareScripts.Length)];
        List<string> messages = scriptHandler.formatMessage(message, player, GetComponent<Enemy>());
        foreach (string s in messages)
        {
            scriptHandler.enqueueMessage(s);
        }

        makeMove(player);
    }

    //Adjust satisfaction based on the enemy's satisfactoryOnDefend
    public virtual void onDefend(Player player)
    {
        //Depending on the enemy's satisfactoryOnDefend value, a certain number will be added to satisfaction
        if (satisfactoryOnDefend != 0)
        {
            satisfaction += satisfactoryOnDefend;
            scriptHandler.OnSatisfactionUpdate(satisfactoryOnDefend);
        }

        makeMove(player);
    }

    //React to the player forfeiting
    public virtual void onForfeit(Player player)
    {
        string message = GetComponent<Enemy>().reactForfeitScripts[Random.Range(0, GetComponent<Enemy>().reactForfeitScripts.Length)];
        List<string> messages = scriptHandler.formatMessage(message, player, GetComponent<Enemy>());
        foreach (string s in messages)
        {
            scriptHandler.enqueueMessage(s);
        }
    }

    //Adjust satisfaction based on the enemy's satisfactoryOnTalk
    public virtual void onTalk(Player player)
    {
        //Depending on the enemy's satisfactoryOnTalk value, a certain number will be added to satisfaction
        if (satisfactoryOnTalk != 0)
        {
            satisfaction += satisfactoryOnTalk;
            scriptHandler.OnSatisfactionUpdate(satisfactoryOnTalk);
        }

        string message;
        List<string> messages;
        // Levels other than 1, 2 and 3 fall through to the sane responses.
        switch (player.getInsanity())
        {
            case 3: //insane
                message = GetComponent<Enemy>().responseInsaneScripts[Random.Range(0, GetComponent<Enemy>().responseInsaneScripts.Length)];
                messages = scriptHandler.formatMessage(message, player, GetComponent<Enemy>());
                foreach (string s in messages)
                {
                    scriptHandler.enqueueMessage(s);
                }
                break;
            case 2: //crazy
                message = GetComponent<Enemy>().responseCrazyScripts[Random.Range(0, GetComponent<Enemy>().responseCrazyScripts.Length)];
                messages = scriptHandler.formatMessage(message, player, GetComponent<Enemy>());
                foreach (string s in messages)
                {
                    scriptHandler.enqueueMessage(s);
                }
                break;
            case 1: //ill
                message = GetComponent<Enemy>().responseIllScripts[Random.Range(0, GetComponent<Enemy>().responseIllScripts.Length)];
                messages = scriptHandler.formatMessage(message, player, GetComponent<Enemy>());
                foreach (string s in messages)
                {
                    scriptHandler.enqueueMessage(s);
                }
                break;
            default:
                message = GetComponent<Enemy>().responseSaneScripts[Random.Range(0, GetComponent<Enemy>().responseSaneScripts.Length)];
                messages = scriptHandler.formatMessage(message, player, GetComponent<Enemy>());
                foreach (string s in messages)
                {
                    scriptHandler.enqueueMessage(s);
                }
                break;
        }

        makeMove(player);
    }

    //Self-explanatory
    public int getLastDamage()
    {
        return lastDamage;
    }

    public string getEnemyName()
    {
        return enemyName;
    }

    public bool isDead()
    {
        return dead;
    }
    

    //Rolls damage on a random, but bounded [80,100] of the attack's value
    public int rollDamage()
    {
        lastDamage = Mathf.RoundToInt(baseDamage * (1.0f - (Random.value * 0.2f)));
        return lastDamage;
    }

    //-1 = alive, 1 = faint, 2 = forfeit
    public int getDeathReason()
    {
        return deathReason;
    }

    //Determines whether the enemy attacks back/speaks/idles/forfeits
    public void makeMove(Player player)
    {
        if (dead != true)
        {
            //Assuming satisfaction is between [-40, 40]
            float forfeitChance = ((1.0f * 200.0f / Mathf.Pow(2.0f, 21 - (satisfaction / 5)))/100.0f); // forfeit chance in hundreds place
            float speakChance = 0.0005f;
            float idleChance = 0.125f;

            //Depending on the enemy's satisfactoryOnMove value, the value will be added to enemy satisfaction
            if (satisfactoryOnMove != 0)
            {
                satisfaction += satisfactoryOnMove;
            }


            //Enemy type determines act frequency
            if (enemyType == EnemyTypes.creature)
            {
                idleChance = 0.0625f;
            }
            else if (enemyType == EnemyTypes.other)
            {
                idleChance = 0.125f;
            }
            else if(enemyType == EnemyTypes.arms_dealer)
            {
                idleChance = 0.25f;
            }


            //Based on player insanity, the enemy is more likely to say something
            switch (player.getInsanity())
            {
                case 3: //insane
                    speakChance = 0.5f;
                    break;
                case 2: //crazy
                    speakChance = 0.05f;
                    break;
                case 1: //ill
                    speakChance = 0.005f;
                    break;
                default:
                    speakChance = 0.0005f;
                    break;
            }
            

            //The enemy decides here what to do!! I love randomness
            if (Random.value < forfeitChance)
            {
                forfeit(player);
            }
            else if (Random.value < speakChance) //speakChance
            {
                talk(player);
            }
            else if (Random.value < 0.1f) //they have a 10% chance for special attack
            {
                attack(player, true);
            }
            else if (Random.value < idleChance) //idleChance
            {
                idle(player);
            }
            else
            {
                attack(player, false);
            }
        }
    }
    
    public void updateHealthHUD()
    {
        //The scale of the health bar is determined by the ratio of a health attribute and the maxHealth, as it's next to the sprite which subtracts based on a different statistic, I had to use the maxHealth attribute which is always consistent
        if(health > 0)
        {
            float value = (float)health / maxHealth;
            this.healthBar.GetComponent<RectTransform>().localScale = new Vector3(value, 1f, 1f);
        }
        else
        {
            this.healthBar.GetComponent<RectTransform>().localScale = new Vector3(0f, 1f, 1f);
        }
    }

    //Attack can either be not-special or special
    private void attack(Player player, bool special)
    {
        List<string> messages;
        if (special == true)
        {
            player.takeDamage(rollDamage());

            string message = GetComponent<Enemy>().specialAttackScripts[Random.Range(0, GetComponent<Enemy>().specialAttackScripts.Length)];
            messages = scriptHandler.formatMessage(message, player, GetComponent<Enemy>());
            foreach (string s in messages)
            {
                scriptHandler.enqueueMessage(s);
            }
        }
        else
        {
            player.takeDamage(rollDamage());

            string message = GetComponent<Enemy>().attackScripts[Random.Range(0, GetComponent<Enemy>().attackScripts.Length)];
            messages = scriptHandler.formatMessage(message, player, GetComponent<Enemy>());
            foreach (string s in messages)
            {
                scriptHandler.enqueueMessage(s);
            }
        }

        
    }

    //Idle, does nothing
    private void idle(Player player)
    {
        string message = GetComponent<Enemy>().idleScripts[Random.Range(0, GetComponent<Enemy>().idleScripts.Length)];
        List<string> messages = scriptHandler.formatMessage(message, player, GetComponent<Enemy>());
        foreach (string s in messages)
        {
            scriptHandler.enqueueMessage(s);
        }
    }

    //Talk, roll a random text value from the inspector
    private void talk(Player player)
    {
        string message = GetComponent<Enemy>().talkScripts[Random.Range(0, GetComponent<Enemy>().talkScripts.Length)];
        List<string> messages = scriptHandler.formatMessage(message, player, GetComponent<Enemy>());
        foreach (string s in messages)
        {
            scriptHandler.enqueueMessage(s);
        }
    }

    //Forfeit
    private void forfeit(Player player)
    {
        string message = GetComponent<Enemy>().forfeitScripts[Random.Range(0, GetComponent<Enemy>().forfeitScripts.Length)];
        List<string> messages = scriptHandler.formatMessage(message, player, GetComponent<Enemy>());
        foreach (string s in messages)
        {
            scriptHandler.enqueueMessage(s);
        }

        deathReason = 2;
        dead = true;
    }

    /// <summary>
    /// Health is not clamped. Any hit reaching 0 or below triggers onDeath.
    /// </summary>
    private void takeDamage(int value)
    {
        health -= value;
        if (health <= 0)
        {
            onDeath();
        }
    }

    private void onDeath()
    {
        string message = GetComponent<Enemy>().faintScripts[Random.Range(0, GetComponent<Enemy>().faintScripts.Length)];
        // No player is passed in here, so the scene's Player is looked up.
        List<string> messages = scriptHandler.formatMessage(message, FindObjectOfType<Player>(), GetComponent<Enemy>());
        foreach (string s in messages)
        {
            scriptHandler.enqueueMessage(s);
        }

        deathReason = 1;
        dead = true;
    }
}
