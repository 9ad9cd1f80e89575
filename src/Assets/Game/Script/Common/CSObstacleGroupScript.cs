/*
 * Counts once, in Awake, the spawn scripts on this object and its children whose obstacle prefab
 * is of type GOLD, and exposes that count as the read-only TotalGold.
 */
using UnityEngine;

public class CSObstacleGroupScript : MonoBehaviour
{
    private int m_totalGold = 0;
    
    public int TotalGold
    {
    	get { return m_totalGold; }
    }

    private void Awake()
    {
    	CSObstacleSpawnScript[] spawn = GetComponentsInChildren<CSObstacleSpawnScript>();
        foreach (CSObstacleSpawnScript script in spawn)
        {
        	// Spawners without a prefab are skipped, and every type other than GOLD adds nothing
        	// to the count.
        	if (script.m_obstaclePrefab != null)
        	{
        		CSObstacleScript.OBSTACLE_TYPE type = script.m_obstaclePrefab.m_type;

                switch (type)
                {
                    case CSObstacleScript.OBSTACLE_TYPE.GOLD:
                        m_totalGold++;
                        break;
                }
        	}
        }
    }
}
