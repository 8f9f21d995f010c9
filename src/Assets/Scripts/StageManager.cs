using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class StageManager : MonoBehaviour
{
    /// <summary>
    /// Stage the game is currently on.
    /// </summary>
    private static int stage = 1;

    /// <summary>
    /// Pics gameobject chosen by stagemanager.
    /// </summary>
    private static GameObject selectedEnemy;

    /// <summary>
    /// Gameobject for the enemy shadows displayed
    /// </summary>
    public GameObject enemyShadow;

    /// <summary>
    /// Sprite renderer for the blackness effect
    /// </summary>
    public SpriteRenderer blacknessEffect;

    /// <summary>
    /// Text for the stage name displayed
    /// </summary>
    public Text textStage;

    /// <summary>
    /// Timer variables
    /// </summary>
    private float passedTime;
    private float timeFrame;

    /// <summary>
    /// Determines wether stage has ended 
    /// </summary>
    private bool stop;

    /// <summary>
    /// Previous index for text manipulation
    /// </summary>
    private int pastIndex;

    /// <summary>
    /// Text for the enemy name displayed
    /// </summary>
    public Text textEnemyName;
    public GameObject enemyDictionary;

    /// <summary>
    /// Sound for indication of enemy reroll
    /// </summary>
    public AudioSource rollSound;

    // Start is called before the first frame update
    void Start()
    {
        passedTime = 0;
        timeFrame = .01f;
        stop = false;
        textStage.GetComponent<Text>().text = "Stage " + stage;

        // Stage 7 follows a won credits fight at stage 6; the ending loads and the stage goes back
        // to 1.
        if (stage > 6)
        {
            SceneManager.LoadScene("Scenes/SceneEnding");
            StageManager.stage = 1;
        }
    }

    // Update is called once per frame
    void Update()
    {
        passedTime += Time.deltaTime;

        // Stages 1 to 5 roll a random enemy; stage 6 fades to black and then starts the credits
        // fight.
        if(stage <= 5){
            if (!stop && passedTime > timeFrame)
            {
                // The wait grows by 10% per roll from 0.01 s, and rolling stops once it passes
                // 1.25 s. Since 0.01 × 1.1^51 ≈ 1.29, that takes 51 rolls and at least about 12.8
                // s in total (0.01 × (1.1^51 − 1) / 0.1).
                timeFrame *= 1.1f;

                passedTime = 0;

                // Select enemy
                int randomIndex = 0;
                // Re-rolls until the index differs from the last one, unless the stage has at most
                // one enemy. pastIndex starts at 0, so with two or more enemies the first roll
                // never shows index 0.
                do
                {
                    randomIndex = UnityEngine.Random.Range(0, enemyDictionary.GetComponent<EnemyDictionary>().getCount(stage));

                } while (randomIndex == pastIndex && enemyDictionary.GetComponent<EnemyDictionary>().getCount(stage) > 1);

                                
                rollSound.Play();

                // Choose selected enemy with current randomIndex 
                pastIndex = randomIndex;
                GameObject selectedObject = enemyDictionary.GetComponent<EnemyDictionary>().getEnemy(stage, randomIndex);

                // Assign data to UI text and image
                if (AchievementManager.isEnemyKnown(stage, randomIndex))
                {
                    // Assign enemy sprite and name
                    enemyShadow.GetComponent<SpriteRenderer>().sprite = selectedObject.GetComponent<SpriteRenderer>().sprite;
                    // The indices match those FightManager passes to setEnemyKnown through
                    // getIndexOf, so a beaten enemy shows its real sprite and name here.
                    textEnemyName.GetComponent<Text>().text = selectedObject.GetComponent<Enemy>().getEnemyName();
                }
                else
                {
                    // Assign enemy sprite and name
                    enemyShadow.GetComponent<SpriteRenderer>().sprite = selectedObject.GetComponent<Enemy>().shadowSprite;
                    textEnemyName.GetComponent<Text>().text = "???";
                }

                // stop rng once the timeframe has grown long enough
                if (timeFrame > 1.25)
                {
                    stop = true;
                    // Static, so FightManager.Start in the fight scene reads it through
                    // GetSelectedEnemy.
                    selectedEnemy = selectedObject;
                }
            }
            else if (stop && passedTime > 5)
            {
                // The result stays on screen for 5 s; each speedUp call shortens this by a second.
                SceneManager.LoadScene("Scenes/SceneFight");
            }
        }
        else
        {
            // Blackness effect before credits scene
            textStage.GetComponent<Text>().text = string.Empty; 
            textEnemyName.GetComponent<Text>().text = string.Empty;

            if(passedTime / 10 <= 1)
            {
                // Alpha rises from 0 to 1 over 10 s; the guard keeps it at most 1.
                blacknessEffect.color = new Color(1, 1, 1, passedTime / 10);
            }            

            // Load credits scene
            if(passedTime >= 12)
            {
                selectedEnemy = this.enemyDictionary.GetComponent<EnemyDictionary>().enemyCredits;
                SceneManager.LoadScene("SceneFight");

            }
        }
    }

    /// <summary>
    /// Function that speeds up the rng canvas by incrementing passedTime.
    /// </summary>
    public void speedUp()
    {
        // While rolling, this also brings the next roll forward.
        passedTime += 1f;
    }

    /// <summary>
    /// Sets stage to param newStage.
    /// </summary>
    /// <param name="newStage"></param>
    public static void switchStage(int newStage)
    {
        stage = newStage;
    }

    /// <summary>
    /// Returns stage.
    /// </summary>
    /// <returns></returns>
    public static int getStage()
    {
        return stage;
    }
    /// <summary>
    /// Returns selectedEnemy.
    /// </summary>
    /// <returns></returns>
    public static GameObject GetSelectedEnemy()
    {

        return selectedEnemy;
    }


}
