/*
 * Holds the enemy prefabs for stages 1 to 5 plus a credits object, and answers lookups by stage
 * and index. getCount and getEnemy share the same stage cases, so index loops bounded by getCount
 * stay in range.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemyDictionary : MonoBehaviour
{
    public List<GameObject> stage1_enemies;
    public List<GameObject> stage2_enemies;
    public List<GameObject> stage3_enemies;
    public List<GameObject> stage4_enemies;
    public List<GameObject> stage5_enemies;
    public GameObject enemyCredits;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    
    public GameObject getEnemy(int stage, int index)
    {
        // Any stage outside 1 to 5 returns enemyCredits whatever the index, while for stages 1 to
        // 5 an index outside the list throws.
        switch(stage)
        {
            case 5:
                return stage5_enemies[index];
            case 4:
                return stage4_enemies[index];
            case 3:
                return stage3_enemies[index];
            case 2:
                return stage2_enemies[index];
            case 1:
                return stage1_enemies[index];
            default:
                return enemyCredits;
        }
    }
    
    public int getCount(int stage)
    {
        switch(stage)
        {
            case 5:
                return stage5_enemies.Count;
            case 4:
                return stage4_enemies.Count;
            case 3:
                return stage3_enemies.Count;
            case 2:
                return stage2_enemies.Count;
            case 1:
                return stage1_enemies.Count;
            default:
                // Matches getEnemy's default case, where the single credits object counts as one
                // enemy.
                return 1;
        }
    }
    
    public int getIndexOf(int stage, GameObject enemy)
    {
        // Compares enemies by getEnemyName rather than by object, so a different object with the
        // same name matches; returns the first match, or -1 if none.
        for(int i = 0; i < getCount(stage); i++)
        {
            if(getEnemy(stage, i).GetComponent<Enemy>().getEnemyName().Equals(enemy.GetComponent<Enemy>().getEnemyName()))
            {
                return i;
            }
        }
        return -1;
    }
}
