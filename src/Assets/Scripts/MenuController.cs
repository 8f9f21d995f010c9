using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuController : MonoBehaviour
{
    /// <summary>
    /// Reference to achievement Manager
    /// </summary>
    public AchievementManager achievementManager;

    /// <summary>
    /// Sound on Delete savefile
    /// </summary>
    public AudioSource deleteSound;

    /// <summary>
    /// Sound on play game
    /// </summary>
    public AudioSource selectSound;

    /// <summary>
    /// This determines which button has been pressed last
    /// </summary>
    private int optionSelected;

    // Start is called before the first frame update
    void Start()
    {
       
    }

    // Update is called once per frame
    void Update()
    {
        // Check if any sound is still playing
        if(selectSound.isPlaying || deleteSound.isPlaying)
        {
            // Scene changes and quitting wait until the button sound has finished. optionSelected
            // starts at 0, which matches no case, so nothing happens before a button is pressed.
            return;
        }

        // Switch scene to assigned page
        switch (optionSelected)
        {
            // Quit
            case 4:
                // Runs only after the select sound from onQuit has stopped playing.
                Application.Quit();
                break;
            // Delete playerpref (in OnSettings)
            case 2:                 
                // The save is cleared at once in onSettings, so this case only keeps the menu
                // open. Option 3 is not handled here because onAchievements loads its scene
                // directly.
                break;
            // Play game 
            case 1:
                SceneManager.LoadScene("Scenes/SceneStageSelect");
                break;
        }
    }

    /// <summary>
    /// Is called when the play button has been pressed
    /// </summary>
    public void onPlay()
    {
        // Play sound
        selectSound.Play();

        // Determine option selected
        optionSelected = 1;
    }

    /// <summary>
    /// Is called when settings button has been pressed
    /// </summary>
    public void onSettings()
    {
        // Play sound
        deleteSound.Play();

        // clear save file 
        achievementManager.clearSave();

        // Determine option selected
        optionSelected = 2;
    }

    /// <summary>
    /// Is called when achievements have been pressed
    /// </summary>
    public void onAchievements()
    {
        // Play sound
        selectSound.Play();

        // Determine option selected
        optionSelected = 3;

        // Switch scene 
        SceneManager.LoadScene("SceneAchievements");
    }

    /// <summary>
    /// Is called when quit button has been pressed
    /// </summary>
    public void onQuit()
    {
        // Play sound
        selectSound.Play();

        // Determine option selected
        optionSelected = 4;
    }
}
