/*
 * Keeps per-run fight tallies for the three ending paths, and seeds the PlayerPrefs save with
 * zeroed flags for every enemy and every quote line. The tallies live in static fields, so they
 * survive scene loads but are never written to PlayerPrefs. init walks every stage of the
 * EnemyDictionary on enemyDictionary and builds one key per enemy and one per entry in each of
 * that enemy's script arrays. Start only fills in missing keys, while clearSave overwrites them
 * all with 0. The static setEnemyKnown and isEnemyKnown read the "enemyKnown_" keys, working out
 * the enemy number from stage and index.
 */
using UnityEngine;

public class AchievementManager : MonoBehaviour
{
    /// <summary>
    /// Must carry an EnemyDictionary component, and every enemy it lists must carry an Enemy
    /// component, because init calls GetComponent on both for each enemy.
    /// </summary>
    public GameObject enemyDictionary;
    /// <summary>
    /// Static, so all AchievementManager instances in every scene share one value per counter,
    /// which is how EndingManager sees tallies from earlier scenes; they start at 0 and are reset
    /// only by clearTempData.
    /// </summary>
    private static int insanityFightCount;
    private static int pacifistFightCount;
    private static int conquererFightCount;

    void Start()
    {
        // Passing false keeps values already saved and writes 0 only for keys that do not exist
        // yet, so loading this scene never wipes progress.
        init(false);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    
    public void clearSave()
    {
        // Passing true rewrites every key init builds to 0, including enemy flags, quote flags,
        // quote_count and enemy_count.
        init(true);
    }
    
    public void clearTempData()
    {
        // Resets only the in-memory tallies; no PlayerPrefs key is touched.
        insanityFightCount = 0;
        pacifistFightCount = 0;
        conquererFightCount = 0;
    }
    
    public void increaseInsanityFightCount()
    {
        // No upper bound; EndingManager only checks whether a tally has reached 5.
        insanityFightCount++;
    }
    
    public void increasePacifistFightCount()
    {
        pacifistFightCount++;
    }
    
    public void increaseConquererFightCount()
    {
        conquererFightCount++;
    }
    
    public int getInsanityFightsCount()
    {
        return insanityFightCount;
    }
    
    public int getPacifistFightsCount()
    {
        return pacifistFightCount;
    }
    
    public int getConquererFightsCount()
    {
        return conquererFightCount;
    }
    
    /// <summary>
    /// asNew chooses, for each key, between overwriting it (true) and writing it only when absent
    /// (false).
    /// </summary>
    public void init(bool asNew)
    {
        if(asNew || !PlayerPrefs.HasKey("insanityFights"))
        {
            PlayerPrefs.SetInt("insanityFights", 0);
        }
        if(asNew || !PlayerPrefs.HasKey("insanityFights"))
        {
            PlayerPrefs.SetInt("pacifistFights", 0);
        }
        if(asNew || !PlayerPrefs.HasKey("insanityFights"))
        {
            PlayerPrefs.SetInt("conquererFights", 0);
        }
        // Enemy numbers start at 1 and keep counting across stages instead of restarting per
        // stage, e.g. with 3 enemies in stage 1, stage 1 gets 1 to 3 and the first stage 2 enemy
        // gets 4.
        int index = 1;
        // Stages 1 to 5 are the cases EnemyDictionary lists by stage; a stage whose list is empty
        // is skipped because getCount returns 0.
        for(int stage = 1; stage <= 5; stage++)
        {
            for(int i = 0; i < enemyDictionary.GetComponent<EnemyDictionary>().getCount(stage); i++)
            {
                // Taken before the increment so the key uses this enemy's own number.
                int enemyNumber = index;
                index += 1;
                if(asNew || !PlayerPrefs.HasKey("enemyKnown_" + enemyNumber.ToString()))
                {
                    PlayerPrefs.SetInt("enemyKnown_" + enemyNumber.ToString(), 0);
                }
                // Quote keys are built from the enemy's name rather than its number, so two
                // enemies with the same name share one set of quote keys.
                Enemy enemy = enemyDictionary.GetComponent<EnemyDictionary>().getEnemy(stage, i).GetComponent<Enemy>();
                // Each script array gets one key per entry in the form
                // "quote_<name>_<category>_<j>", e.g. an enemy named Bob with three attack lines
                // gets quote_Bob_attack_0 to quote_Bob_attack_2; an empty array adds no keys.
                for(int j = 0; j < enemy.attackDefenderScripts.Length; j++)
                {
                    if(asNew || !PlayerPrefs.HasKey("quote_" + enemy.getEnemyName() + "_attack_defender_" + j.ToString()))
                    {
                        PlayerPrefs.SetInt("quote_" + enemy.getEnemyName() + "_attack_defender_" + j.ToString(), 0);
                    }
                }
                for(int j = 0; j < enemy.attackScripts.Length; j++)
                {
                    if(asNew || !PlayerPrefs.HasKey("quote_" + enemy.getEnemyName() + "_attack_" + j.ToString()))
                    {
                        PlayerPrefs.SetInt("quote_" + enemy.getEnemyName() + "_attack_" + j.ToString(), 0);
                    }
                }
                for(int j = 0; j < enemy.faintScripts.Length; j++)
                {
                    if(asNew || !PlayerPrefs.HasKey("quote_" + enemy.getEnemyName() + "_faint_" + j.ToString()))
                    {
                        PlayerPrefs.SetInt("quote_" + enemy.getEnemyName() + "_faint_" + j.ToString(), 0);
                    }
                }
                for(int j = 0; j < enemy.forfeitScripts.Length; j++)
                {
                    if(asNew || !PlayerPrefs.HasKey("quote_" + enemy.getEnemyName() + "_forfeit_" + j.ToString()))
                    {
                        PlayerPrefs.SetInt("quote_" + enemy.getEnemyName() + "_forfeit_" + j.ToString(), 0);
                    }
                }
                for(int j = 0; j < enemy.idleScripts.Length; j++)
                {
                    if(asNew || !PlayerPrefs.HasKey("quote_" + enemy.getEnemyName() + "_idle_" + j.ToString()))
                    {
                        PlayerPrefs.SetInt("quote_" + enemy.getEnemyName() + "_idle_" + j.ToString(), 0);
                    }
                }
                for(int j = 0; j < enemy.reactBiteScripts.Length; j++)
                {
                    if(asNew || !PlayerPrefs.HasKey("quote_" + enemy.getEnemyName() + "_react_bite_" + j.ToString()))
                    {
                        PlayerPrefs.SetInt("quote_" + enemy.getEnemyName() + "_react_bite_" + j.ToString(), 0);
                    }
                }
                for(int j = 0; j < enemy.reactForfeitScripts.Length; j++)
                {
                    if(asNew || !PlayerPrefs.HasKey("quote_" + enemy.getEnemyName() + "_react_forfeit_" + j.ToString()))
                    {
                        PlayerPrefs.SetInt("quote_" + enemy.getEnemyName() + "_react_forfeit_" + j.ToString(), 0);
                    }
                }
                for(int j = 0; j < enemy.reactHugScripts.Length; j++)
                {
                    if(asNew || !PlayerPrefs.HasKey("quote_" + enemy.getEnemyName() + "_react_hug_" + j.ToString()))
                    {
                        PlayerPrefs.SetInt("quote_" + enemy.getEnemyName() + "_react_hug_" + j.ToString(), 0);
                    }
                }
                for(int j = 0; j < enemy.reactKickScripts.Length; j++)
                {
                    if(asNew || !PlayerPrefs.HasKey("quote_" + enemy.getEnemyName() + "_react_kick_" + j.ToString()))
                    {
                        PlayerPrefs.SetInt("quote_" + enemy.getEnemyName() + "_react_kick_" + j.ToString(), 0);
                    }
                }
                for(int j = 0; j < enemy.reactPunchScripts.Length; j++)
                {
                    if(asNew || !PlayerPrefs.HasKey("quote_" + enemy.getEnemyName() + "_react_punch_" + j.ToString()))
                    {
                        PlayerPrefs.SetInt("quote_" + enemy.getEnemyName() + "_react_punch_" + j.ToString(), 0);
                    }
                }
                for(int j = 0; j < enemy.reactStareScripts.Length; j++)
                {
                    if(asNew || !PlayerPrefs.HasKey("quote_" + enemy.getEnemyName() + "_react_stare_" + j.ToString()))
                    {
                        PlayerPrefs.SetInt("quote_" + enemy.getEnemyName() + "_react_stare_" + j.ToString(), 0);
                    }
                }
                // The four response arrays are stored under "react_" keys, e.g.
                // responseCrazyScripts becomes "_react_crazy_", sharing the prefix with the
                // reactPunchScripts family.
                for(int j = 0; j < enemy.responseCrazyScripts.Length; j++)
                {
                    if(asNew || !PlayerPrefs.HasKey("quote_" + enemy.getEnemyName() + "_react_crazy_" + j.ToString()))
                    {
                        PlayerPrefs.SetInt("quote_" + enemy.getEnemyName() + "_react_crazy_" + j.ToString(), 0);
                    }
                }
                for(int j = 0; j < enemy.responseIllScripts.Length; j++)
                {
                    if(asNew || !PlayerPrefs.HasKey("quote_" + enemy.getEnemyName() + "_react_ill_" + j.ToString()))
                    {
                        PlayerPrefs.SetInt("quote_" + enemy.getEnemyName() + "_react_ill_" + j.ToString(), 0);
                    }
                }
                for(int j = 0; j < enemy.responseInsaneScripts.Length; j++)
                {
                    if(asNew || !PlayerPrefs.HasKey("quote_" + enemy.getEnemyName() + "_react_insane_" + j.ToString()))
                    {
                        PlayerPrefs.SetInt("quote_" + enemy.getEnemyName() + "_react_insane_" + j.ToString(), 0);
                    }
                }
                for(int j = 0; j < enemy.responseSaneScripts.Length; j++)
                {
                    if(asNew || !PlayerPrefs.HasKey("quote_" + enemy.getEnemyName() + "_react_sane_" + j.ToString()))
                    {
                        PlayerPrefs.SetInt("quote_" + enemy.getEnemyName() + "_react_sane_" + j.ToString(), 0);
                    }
                }
                for(int j = 0; j < enemy.specialAttackScripts.Length; j++)
                {
                    if(asNew || !PlayerPrefs.HasKey("quote_" + enemy.getEnemyName() + "_special_attack_" + j.ToString()))
                    {
                        PlayerPrefs.SetInt("quote_" + enemy.getEnemyName() + "_special_attack_" + j.ToString(), 0);
                    }
                }
                for(int j = 0; j < enemy.talkScripts.Length; j++)
                {
                    if(asNew || !PlayerPrefs.HasKey("quote_" + enemy.getEnemyName() + "_talk_" + j.ToString()))
                    {
                        PlayerPrefs.SetInt("quote_" + enemy.getEnemyName() + "_talk_" + j.ToString(), 0);
                    }
                }
                // These two totals are checked inside the enemy loop, once per enemy; if every
                // stage is empty, init never creates them.
                if(asNew || !PlayerPrefs.HasKey("quote_count"))
                {
                    PlayerPrefs.SetInt("quote_count", 0);
                }
                if(asNew || !PlayerPrefs.HasKey("enemy_count"))
                {
                    PlayerPrefs.SetInt("enemy_count", 0);
                }
            }
        }
    }
    
    /// <summary>
    /// Numbers enemies as five per stage, e.g. stage 2, index 3 gives (2-1)*5 + 3 + 1 = 9 and the
    /// key "enemyKnown_9".
    /// </summary>
    public static void setEnemyKnown(bool setKnown, int stage, int index)
    {
        int enemyNumber = ((stage-1)*5) + index + 1;
        if(setKnown)
        {
            // enemy_count grows only when the flag goes from 0 to 1, so marking the same enemy
            // known twice counts it once; GetInt returns 0 for a missing key, so an unseeded enemy
            // also counts.
            if(PlayerPrefs.GetInt("enemyKnown_" + enemyNumber.ToString()) == 0)
            {
                PlayerPrefs.SetInt("enemy_count", PlayerPrefs.GetInt("enemy_count") + 1);
            }
            
            PlayerPrefs.SetInt("enemyKnown_" + enemyNumber.ToString(), 1);
        }
        else
        {
            //This is stupid negative workaround
            if(PlayerPrefs.GetInt("enemyKnown_" + enemyNumber.ToString()) > 0)
            {
                PlayerPrefs.SetInt("enemy_count", PlayerPrefs.GetInt("enemy_count") + 1);
            }
            
            PlayerPrefs.SetInt("enemyKnown_" + enemyNumber.ToString(), 0);
        }
    }
    
    /// <summary>
    /// A missing key counts as known, so before init has seeded the save every enemy reports known;
    /// after seeding, only a stored value above 0 does. Stage 1, index 0 reads "enemyKnown_1".
    /// </summary>
    public static bool isEnemyKnown(int stage, int index)
    {
        int enemyNumber = ((stage-1)*5) + index + 1;
        return !PlayerPrefs.HasKey("enemyKnown_" + enemyNumber.ToString()) || PlayerPrefs.GetInt("enemyKnown_" + enemyNumber.ToString()) > 0;
    }
}
