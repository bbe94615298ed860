using UnityEngine;

public class EnemyCounter : MonoBehaviour {
	
    /// <summary>
    /// This is set in Start, so spawners whose Start runs first see no instance and add nothing to
    /// the count.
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

    void Start()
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
