using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ScriptHandler : MonoBehaviour, IPointerClickHandler
{
    /// <summary>
    /// GameObject that represents Enemy. Holds required info of enemy and functions.
    /// </summary>
    [Tooltip("Enemy used for script lines.")]
    public GameObject enemy;

    /// <summary>
    /// GameObject that represents Player. Holds required info of Player and functions.
    /// </summary>
    [Tooltip("Player object containing player stats and info.")]
    public GameObject player;

    /// <summary>
    /// Satisfaction HUD that displays things like "+10" etc.
    /// </summary>
    public GameObject satisfactionHUD;

    /// <summary>
    /// Insanity HUD that displays things like "+1" etc.
    /// </summary>
    public GameObject insanityHUD;

    /// <summary>
    /// Select sound 
    /// </summary>
    public AudioSource selectSound;

    /// <summary>
    /// Insanity sound
    /// </summary>
    public AudioSource insanitySound;

    /// <summary>
    /// Satisfaction up sound
    /// </summary>
    public AudioSource satisfactionUpSound;

    /// <summary>
    /// Satisfaction down sound
    /// </summary>
    public AudioSource satisfactionDownSound;

    /// <summary>
    /// Damage taken sound
    /// </summary>
    public AudioSource damageTakenSound;

    /// <summary>
    /// This field holds the amount of queued lines not yet still not inserted into the queue.
    /// [DEPRAC.] Replaced with scheduled* fields.
    /// </summary>
    private int queuedLines;

    /// <summary>
    /// No of messages that need to pass before updateHealth() function is invoked.
    /// </summary>
    private int scheduledPlayerHealthUpdateTimer;

    /// <summary>
    /// No of messages that need to pass before updateHealth() function is invoked.
    /// </summary>
    private int scheduledEnemyHealthUpdateTimer;

    /// <summary>
    /// Game message queue that holds the queued messages.
    /// </summary>
    private Queue<string> messageQueue;

    private GameObject lableOption1;
    private GameObject lableOption2;
    private GameObject lableOption3;
    private GameObject lableOption4;


    // Start is called before the first frame update
    void Start()
    {
        // The same objects FightMenu hides, found by name.
        lableOption1 = GameObject.Find("LabelOption1");
        lableOption2 = GameObject.Find("LabelOption2");
        lableOption3 = GameObject.Find("LabelOption3");
        lableOption4 = GameObject.Find("LabelOption4");

        // Created in Start, so enqueueMessage and getQueuedMessageCount need Start to have run
        // first.
        messageQueue = new Queue<string>();
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Invoked when dialogue box is clicked.
    /// </summary>
    /// <param name="eventData">EventData Object from the Eventsystem</param>
    public void OnPointerClick(PointerEventData eventData)
    {
        selectSound.Play();
        // With nothing left, this click returns to the menu: the labels FightMenu hid come back
        // and this text is hidden.
        if (messageQueue.Count <= 0)
        {
            lableOption1.GetComponent<Text>().enabled = true;
            lableOption2.GetComponent<Text>().enabled = true;
            lableOption3.GetComponent<Text>().enabled = true;
            lableOption4.GetComponent<Text>().enabled = true;
            this.GetComponent<Text>().enabled = false;
        }
        else
        {
            showNextMessage();
        }
    }

    /// <summary>
    /// Invoked when player takes damage. Changes the players hp label.
    /// </summary>
    public void OnPlayerHealthUpdate()
    {
        damageTakenSound.Play();
        player.GetComponent<Player>().updateHealthText() ;
    }

    /// <summary>
    /// Invoked when enemy takes damage. Changes the enemy health bar.
    /// </summary>
    public void OnEnemyHealthUpdate()
    { 
        damageTakenSound.Play();
        enemy.GetComponent<Enemy>().updateHealthHUD();
    }

    /// <summary>
    /// Invoked when enemy satisfaction is increased. Spawns a simple animation.
    /// </summary>
    /// <param name="amount"></param>
    public void OnSatisfactionUpdate(int amount)
    {
        satisfactionHUD.GetComponent<Animator>().SetTrigger("Animate");
        // Negative amounts already carry a minus sign. Zero counts as a rise and shows "+0".
        if(amount < 0)
        {
            satisfactionDownSound.Play();
            satisfactionHUD.GetComponentInChildren<Text>().text = "" + amount.ToString();
        }
        else
        {
            satisfactionUpSound.Play();
            satisfactionHUD.GetComponentInChildren<Text>().text = "+" + amount.ToString();
        }
    }

    /// <summary>
    /// Invoked when insanity is increased. Spawns a simple animation.
    /// </summary>
    /// <param name="amount"></param>
    public void OnInsanityUpdate(int amount)
    {
        insanitySound.Play();
        insanityHUD.GetComponent<Animator>().SetTrigger("Animate");
    }

    /// <summary>
    /// Schedules an enemy health bar update.
    /// The health update will be called after waitMessage amount of messages have been passed.
    /// The amount field equals the amount of damage taken by enemy and is deprac.
    /// </summary>
    /// <param name="waitMessages">No of messages to wait.</param>
    /// <param name="amount">Damage taken.</param>
    public void scheduleEnemyHealthUpdate(int waitMessages, int amount)
    {
        // A timer of 0 means nothing is pending. A new call replaces the old count, and amount is
        // not used.
        scheduledEnemyHealthUpdateTimer = waitMessages;
    }

    /// <summary>
    /// Schedules a player health bar update.
    /// The health update will be called after waitMessage amount of messages have been passed.
    /// The amount field equals the amount of damage taken by player and is deprac.
    /// </summary>
    /// <param name="waitMessages">No of messages to wait.</param>
    /// <param name="amount">Damage taken.</param>
    public void schedulePlayerHealthUpdate(int waitMessages, int amount)
    {
        scheduledPlayerHealthUpdateTimer = waitMessages;
    }

    /// <summary>
    /// Invokes players forfeit "action".
    /// </summary>
    public void forfeit()
    {
        selectSound.Play();
        player.GetComponent<Player>().forfeit(enemy);
    }

    /// <summary>
    /// Invoked on a player interaction.
    /// </summary>
    /// <param name="option">Switch parameter. 0 = talk, 1 = hug, 2 = stare.</param>
    public void interact(int option)
    {
        selectSound.Play();
        switch (option)
        {
            case 1: player.GetComponent<Player>().hug(enemy); break;
            case 2: player.GetComponent<Player>().stare(enemy); break;
            // default catches 0 and any value other than 1 and 2.
            default: player.GetComponent<Player>().talk(enemy); break;
        }

    }

    /// <summary>
    /// Invoked on a player defend "action".
    /// </summary>
    public void defend()
    {
        player.GetComponent<Player>().defend(enemy);  
    }

    /// <summary>
    /// Invoked on a player attack.
    /// </summary>
    /// <param name="option">Switch parameter. 0 = punch, 1 = kick, 2 = bite.</param>
    public void attack(int option)
    {
        selectSound.Play();
        switch (option)
        {
            case 1: player.GetComponent<Player>().kick(enemy); break;
            case 2: player.GetComponent<Player>().bite(enemy); break;
            default: player.GetComponent<Player>().punch(enemy); break;
        }
    }

    /// <summary>
    /// Takes a message and a player and an enemy object to return a list of messages that the game can handle.
    /// Takes messages containing "%enemy%" etc and sets that word to the corresponding string.
    /// Creates a list of string that handles "%n%" newline/linebreaks that allows players to read a longer message without flooding the textbox.
    /// </summary>
    /// <param name="message">The message to format and split.</param>
    /// <param name="player">The player object used for "%pdmg%".</param>
    /// <param name="enemy">The enemy object used for "%enemy%" and "%edmg%".</param>
    /// <returns></returns>
    public List<string> formatMessage(string message, Player player, Enemy enemy)
    {
        List<string> returnList = new List<string>();

        // i starts at the number of messages already queued, so segment k of this list is the (i +
        // k + 1)-th message shown. Example: with an empty queue, "A%n%B %pdmg%" gives ["A", "B
        // 7"]; the second segment sets a timer of 2, so the enemy health bar updates on the second
        // showNextMessage, when "B 7" appears. This holds only if the list is enqueued at once and
        // in order.
        int i = getQueuedMessageCount();
        // Replace tags with own string
        message = message.Replace("%enemy%", enemy.getEnemyName());

        // %enemy% is replaced in the whole message first; damage tags are replaced per segment so
        // that each segment can schedule its own update.
        while (message.Contains("%n%") )
        {
            returnList.Add(message.Substring(0, message.IndexOf("%n%")));
            // Adding 3 skips the three characters of "%n%".
            message = message.Remove(0, message.IndexOf("%n%") + 3);
         
            // Replace on list
            if (returnList[returnList.Count - 1].Contains("%pdmg%") )
            {
                returnList[returnList.Count - 1] = returnList[returnList.Count - 1].Replace("%pdmg%", player.getLastDamage().ToString());
                // Replaces any pending enemy update, so when several segments hold %pdmg%, only
                // the last one triggers it.
                scheduleEnemyHealthUpdate(i + 1, player.getLastDamage());
            }
            if (returnList[returnList.Count - 1].Contains("%edmg%"))
            {
                returnList[returnList.Count - 1] = returnList[returnList.Count - 1].Replace("%edmg%", enemy.getLastDamage().ToString());
                schedulePlayerHealthUpdate(i + 1, enemy.getLastDamage() );
            }

            i++;
        }

        // Always true after the loop, so the remainder is always added and the list is never
        // empty. A message ending in "%n%" yields a trailing empty message.
        if (!message.Contains("%n%"))
        {
            returnList.Add(message);

            // Replace on list
            if (returnList[returnList.Count - 1].Contains("%pdmg%"))
            {
                returnList[returnList.Count - 1] = returnList[returnList.Count - 1].Replace("%pdmg%", player.getLastDamage().ToString());
                scheduleEnemyHealthUpdate(i + 1, player.getLastDamage());
            }
            if (returnList[returnList.Count - 1].Contains("%edmg%"))
            {
                returnList[returnList.Count - 1] = returnList[returnList.Count - 1].Replace("%edmg%", enemy.getLastDamage().ToString());
                schedulePlayerHealthUpdate(i + 1, enemy.getLastDamage() );
            }
        }

        return returnList;
    }


    /// <summary>
    /// Enqueue a message to the message queue.
    /// </summary>
    /// <param name="message">The message to enqueue.</param>
    public void enqueueMessage(string message)
    {
        messageQueue.Enqueue(message);
    }

    /// <summary>
    /// Shows the next message in the message queue by setting a text object to the message and dequeues the item.
    /// </summary>
    public void showNextMessage()
    {
        // Dequeue throws InvalidOperationException on an empty queue. Callers show a message only
        // right after queuing or after checking the count.
        this.GetComponent<Text>().text = messageQueue.Dequeue();

        // Timers count down only here, after the new text is set, so a health update lands
        // together with the message that mentions the damage.
        if (scheduledPlayerHealthUpdateTimer > 0)
        {
            scheduledPlayerHealthUpdateTimer--;
            if (scheduledPlayerHealthUpdateTimer <= 0)
            {
                
                OnPlayerHealthUpdate();
            }
        }
        if (scheduledEnemyHealthUpdateTimer > 0)
        {
            scheduledEnemyHealthUpdateTimer--;
            if (scheduledEnemyHealthUpdateTimer <= 0) 
            {
               
                OnEnemyHealthUpdate();
            }
        }
    }

    /// <summary>
    /// Returns queued message count.
    /// </summary>
    /// <returns>The amount of messages queued.</returns>
    public int getQueuedMessageCount()
    {
        return messageQueue.Count;
    }
}
