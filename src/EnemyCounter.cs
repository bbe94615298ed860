/*
 * Keeps a scene-wide tally of enemies. Spawners add to the level total, kills are counted one at a
 * time, and both sums are read back through the static instance.
 */
using UnityEngine;

public class EnemyCounter : MonoBehaviour {
	
    /// <summary>
    /// This is set in Awake, so every spawner's Start sees it.
    /// </summary>
    private static EnemyCounter instance;
    public static EnemyCounter _instance
        {
            get
            {
                return instance;
            }
            set
            {
                instance = value;
            }
        }

    private int TotalEnemiesInLevel = 0;
    private int TotalEnemiesKilled = 0; 

    /// <summary>
    /// Each Awake overwrites the static reference, so if there are several counters, the last one
    /// to wake is the one every caller uses.
    /// </summary>
    void Awake()
    { 
        _instance = this;
    }

    public void AddEnemyKilled()
    {
        TotalEnemiesKilled += 1;
    }

	public void AddToTotalEnemies(int enemiesToAdd)
	{
		TotalEnemiesInLevel += enemiesToAdd;
	}

	public int GetTotalEnemiesInLevel()
	{
		return TotalEnemiesInLevel;
	}

	public int GetTotalEnemiesKilled()
	{
		return TotalEnemiesKilled;
	}
}
