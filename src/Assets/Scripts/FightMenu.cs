using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class FightMenu : MonoBehaviour, IPointerClickHandler
{
    /// <summary>
    /// The menu that is currently displayed
    /// </summary>
    private static int currentMenu;

    private GameObject lableOption1;
    private GameObject lableOption2;
    private GameObject lableOption3;
    private GameObject lableOption4;
    private GameObject scriptHandler;

    // Start is called before the first frame update
    void Start()
    {
        // currentMenu is static, so it is reset each time a menu starts. 0 is the action menu, 1
        // attack and 2 interact; any other value is handled like 0.
        currentMenu = 0;
        // Found by object name, so the scene must contain these exact names; ScriptHandler looks
        // up the same four.
        lableOption1 = GameObject.Find("LabelOption1");
        lableOption2 = GameObject.Find("LabelOption2");
        lableOption3 = GameObject.Find("LabelOption3");
        lableOption4 = GameObject.Find("LabelOption4");
        // LabelScript must carry both a Text and a ScriptHandler component.
        scriptHandler = GameObject.Find("LabelScript");
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Changes the options displayed based on the currentMenu 
    /// </summary>
    private void updateMenuLables()
    {
        switch (currentMenu)
        {
            // Action menu
            case 0:
                lableOption1.GetComponent<Text>().text = "ATTACK";
                lableOption2.GetComponent<Text>().text = "INTERACT";
                lableOption3.GetComponent<Text>().text = "DEFEND";
                lableOption4.GetComponent<Text>().text = "GIVE UP";
                break;

            // Attack menu
            case 1:
                lableOption1.GetComponent<Text>().text = "PUNCH";
                lableOption2.GetComponent<Text>().text = "KICK";
                lableOption3.GetComponent<Text>().text = "BITE";
                lableOption4.GetComponent<Text>().text = "BACK";
                break;

            // Interact menu
            case 2:
                lableOption1.GetComponent<Text>().text = "TALK";
                lableOption2.GetComponent<Text>().text = "HUG";
                lableOption3.GetComponent<Text>().text = "STARE";
                lableOption4.GetComponent<Text>().text = "BACK";
                break;
        }   
    }

    /// <summary>
    /// Shows the ScriptHandler and Updates the options displayed in the fight menu
    /// </summary>
    /// <param name="eventData">PointerEventData</param>
    public void OnPointerClick(PointerEventData eventData)
    {
        // A press that matches none of the four labels keeps option 0 and acts as the first entry
        // of the current menu.
        int option = 0;

        // Assign clicked lable to its number
       if(eventData.pointerPress.Equals(lableOption1))
       {
            option = 0;
       }
       else if (eventData.pointerPress.Equals(lableOption2))
       {
            option = 1;
       }
       else if (eventData.pointerPress.Equals(lableOption3))
        {
            option = 2;
        }
        else if (eventData.pointerPress.Equals(lableOption4))
        {
            option = 3;
        }

        // Change the current interaction depending the current menu and option selected
        // Handle button input for interaction
        switch (currentMenu)
        {
            case 2:
                // Option 3 is BACK. Options 0 to 2 map to talk, hug and stare in
                // ScriptHandler.interact, in label order.
                if (option != 3)
                {
                    hideMenu();
                    scriptHandler.GetComponent<Text>().enabled = true;
                    scriptHandler.GetComponent<ScriptHandler>().interact(option);
                    // Must follow the action call. Dequeue throws on an empty queue, and the
                    // action is what fills it; formatMessage always returns at least one message.
                    scriptHandler.GetComponent<ScriptHandler>().showNextMessage();
                    currentMenu = 0;
                }
                else
                {
                    currentMenu = 0;
                }

                // Resets the labels to the action menu while they are hidden, so ScriptHandler
                // shows the right ones when it re-enables them.
                updateMenuLables();
                break;
            // Handle button input for attacks
            case 1:
                {
                    // Option 3 is BACK. Options 0 to 2 map to punch, kick and bite in
                    // ScriptHandler.attack, in label order.
                    if (option != 3)
                    {
                        hideMenu();
                        scriptHandler.GetComponent<Text>().enabled = true;
                        scriptHandler.GetComponent<ScriptHandler>().attack(option);
                        scriptHandler.GetComponent<ScriptHandler>().showNextMessage();
                        currentMenu = 0;
                    }
                    else
                    {
                        currentMenu = 0;
                    }

                    updateMenuLables();
                    break;
                }
            // Handle button input for option menu
            default:
                {
                    switch (option)
                    {
                        // Give up
                        case 3:
                            hideMenu();
                            scriptHandler.GetComponent<Text>().enabled = true;
                            scriptHandler.GetComponent<ScriptHandler>().forfeit();
                            scriptHandler.GetComponent<ScriptHandler>().showNextMessage();
                            currentMenu = 0;
                            break;
                        // Defend
                        case 2:
                            hideMenu();
                            scriptHandler.GetComponent<Text>().enabled = true;
                            scriptHandler.GetComponent<ScriptHandler>().defend();
                            scriptHandler.GetComponent<ScriptHandler>().showNextMessage();
                            currentMenu = 0;
                            break;
                        // Interact menu
                        case 1:
                            // Opening a submenu only changes the labels; the menu stays visible
                            // and nothing is queued.
                            currentMenu = 2;
                            break;
                        // Attack menu
                        default:
                            currentMenu = 1;
                            break;
                    }

                    updateMenuLables();
                    break;
                }
        } // END OF SWITCH CASE


        

    }

    /// <summary>
    /// Hides the menu so the player can see and read the ScriptHandler
    /// </summary>
    private void hideMenu()
    {
        // Only the Text components are disabled. ScriptHandler enables them again when it is
        // clicked with an empty queue.
        lableOption1.GetComponent<Text>().enabled = false;
        lableOption2.GetComponent<Text>().enabled= false;
        lableOption3.GetComponent<Text>().enabled = false;
        lableOption4.GetComponent<Text>().enabled = false;
    }
}
