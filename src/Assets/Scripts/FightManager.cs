using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

public class FightManager : MonoBehaviour
{
    /// <summary>
    /// Text that displays the name of the fought enemy
    /// </summary>
    public Text textEnemyName;

    /// <summary>
    /// Circle that represents health of the enemy
    /// </summary>
    public Image enemyHealthBar;

    /// <summary>
    /// Dictionary that contains references to all enemies
    /// </summary>
    public EnemyDictionary enemyDictionary;

    /// <summary>
    /// AudioSouce for the default theme 
    /// </summary>
    public AudioSource defaultTheme;

    /// <summary>
    /// Audiosouce for theme of scene
    /// </summary>
    public AudioSource creditsTheme;

    /// <summary>
    /// GameObject that represents the player
    /// </summary>
    public GameObject player;

    /// <summary>
    /// Reference to achievmenet manager 
    /// </summary>
    public AchievementManager achievementManager;

    /// <summary>
    /// Clone of the fought enemy
    /// </summary>
    private GameObject enemyClone;

    // Start is called before the first frame update
    void Start()
    {
        GameObject enemy = StageManager.GetSelectedEnemy();
        enemyClone = (GameObject)Instantiate(enemy, new Vector3(0f,0f,-5f), Quaternion.identity);

        // Uses enemyClone, so it must run after the Instantiate call.
        setupFight();
    }

    // Update is called once per frame
    void Update()
    {
       
        // Check if there are still messages queued
        if (FindObjectOfType<ScriptHandler>().getQueuedMessageCount() > 0)
        {
            // Scene changes wait until every queued message has been shown. The count reaches zero
            // as soon as the last message is dequeued, so the switch happens when that message
            // appears, not when it is clicked away.
            return; 
        }

        // Check if enemy is dead
        if (enemyClone.GetComponent<Enemy>().isDead())
        {

            // Check if the player killed the enemy while being insane and report achievement if so
            if (player.GetComponent<Player>().getInsanity() >= 3)
            {
                // Player caps insanity at 3, so this branch means insanity is at its maximum.
                Debug.Log("insanity kill");
                achievementManager.increaseInsanityFightCount();
            }

            // Report kill reason to achievment manager 
            if(enemyClone.GetComponent<Enemy>().getDeathReason() == 1)
            {
                Debug.Log("enemy fainted");
                achievementManager.increaseConquererFightCount();
            }
            else if(enemyClone.GetComponent<Enemy>().getDeathReason() == 2)
            {
                Debug.Log("enemy forfeited");
                achievementManager.increasePacifistFightCount();
            }

            // Add enemy to list of known enemies
            AchievementManager.setEnemyKnown(true, StageManager.getStage(), enemyDictionary.getIndexOf(StageManager.getStage(), enemyClone));

            // Insanity is static, so one point comes off per won fight and the rest carries into
            // the next stage.
            player.GetComponent<Player>().calmDown();
            // Must stay below setEnemyKnown, which reads getStage for the stage just cleared.
            // After stage 5 this gives 6, the credits fight; winning that gives 7, which
            // StageManager.Start turns into the ending.
            StageManager.switchStage(StageManager.getStage() + 1);
            SceneManager.LoadScene("Scenes/SceneStageSelect");
        }
        else if (player.GetComponent<Player>().isDead())
        {
            // Clear temp achievements
            achievementManager.clearTempData();

            // Reset stage 
            StageManager.switchStage(1);
            // Reached only when the enemy is not dead, so an enemy death in the same frame takes
            // priority. Stage 1 also makes Player.Start zero insanity in the next run, including
            // after a forfeit, which leaves insanity as it was.
            SceneManager.LoadScene("Scenes/SceneMainMenu");
        }
    }

    /// <summary>
    /// Sets up the fight by instanciating enemy clone, setting up stats and
    /// connecting classes.
    /// </summary>
    private void setupFight()
    {

        // Play default theme
        if(StageManager.getStage() > 5)
        {
            // Stage 6 is the credits fight, which StageManager starts once the stage passes 5.
            creditsTheme.Play();
        }
        else
        {
            defaultTheme.Play();
        }

        // Connect classes to enemy object
        FindObjectOfType<ScriptHandler>().enemy = enemyClone;
        // Wired before the first click; ScriptHandler passes this clone to every Player action.
        enemyClone.GetComponent<Enemy>().healthBar = enemyHealthBar;
        enemyClone.GetComponent<Enemy>().scriptHandler = FindObjectOfType<ScriptHandler>();

        // Set names
        textEnemyName.text = enemyClone.GetComponent<Enemy>().getEnemyName();
    }
}
