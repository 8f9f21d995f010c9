/*
 * Picks the ending artwork from the AchievementManager's fight tallies when the scene starts, and
 * returns to the main menu on click.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class EndingManager : MonoBehaviour
{
    public AchievementManager achievementManager;
    public Image endingImage;
    public Sprite imageAtWEnding;
    public Sprite imageConquererEnding;
    public Sprite imageInsanityEnding;
    public Sprite imagePacifistEnding;
    
    public Text endingTitle;
    
    void Start()
    {
        endingImage.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
        // Checked in the order insanity, pacifist, conquerer, and a tally needs at least 5, so
        // with insanity 5 and pacifist 7 the insanity image wins.
        if(achievementManager.getInsanityFightsCount() >= 5)
        {
            endingImage.sprite = imageInsanityEnding;
        }
        else if(achievementManager.getPacifistFightsCount() >= 5)
        {
            endingImage.sprite = imagePacifistEnding;
        }
        else if(achievementManager.getConquererFightsCount() >= 5)
        {
            endingImage.sprite = imageConquererEnding;
        }
        else
        {
            // Only the fallback image is squashed vertically, to 1/1.4, about 0.71 of its height;
            // the scale reset above keeps the other three at full size.
            endingImage.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f/1.4f, 1f);
            endingImage.sprite = imageAtWEnding;
        }
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    
    public void OnSceneClicked()
    {
        SceneManager.LoadScene("Scenes/SceneMainMenu");
    }
}
