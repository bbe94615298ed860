/*
 * Adds enemy-specific steps to the shared death handling. On death it may drop loot, steps the
 * kill achievements, raises the current difficulty's kill total and submits it, counts the kill,
 * and asks the spawner given in SetUpTheEnemy for a unique and a replacement spawn. The base death
 * logic runs last.
 */
using UnityEngine;

public class EnemyDie : CharacterDie 
{
	EnemySpawnerManager enemySpawnerManager;
	
	public void SetUpTheEnemy( EnemySpawnerManager _enemySpawnerManager)
	{		enemySpawnerManager = _enemySpawnerManager;		}

	
	public override void OnDead ()
	{
		//Drop Loot
		if(GetComponent<LootDropSystem>() != null)
		{
			GetComponent<LootDropSystem>().RandomDropNow();
		}
		
		if(AchivementSystem.instance)
		{
			AchivementSystem.instance.IncrementalAchivement("ACHIEVEMENT_ID_KILLS_1", 1);
			AchivementSystem.instance.IncrementalAchivement("ACHIEVEMENT_ID_KILLS_2", 1);
			AchivementSystem.instance.IncrementalAchivement("ACHIEVEMENT_ID_KILLS_3", 1);
			AchivementSystem.instance.IncrementalAchivement("ACHIEVEMENT_ID_KILLS_4", 1);
			
			// Totals rise only when AchivementSystem exists, so AddScore below submits the
			// just-raised count for the same difficulty.
			switch(GameSettings._Difficulty)
			{
			case 0:
				GameSettings._TotalKilledOnNormal++;
				break;
			case 1:
				GameSettings._TotalKilledOnHard++;
				break;
			case 2:
				GameSettings._TotalKilledOnVeryHard++;
				break;
			case 3:
				GameSettings._TotalKilledOnInsane++;
				break;
			}
			
			AchivementSystem.instance.AddScore(GameSettings._Difficulty);
		}
		
		
		
		if(EnemyCounter._instance)
		{
			EnemyCounter._instance.AddEnemyKilled();
		}
		
		// Null when SetUpTheEnemy was never called, in which case no spawn is requested.
		if(enemySpawnerManager)
		{
			enemySpawnerManager.TrySpawningUnique();
			
			enemySpawnerManager.RespawnEnemy();
		}
		
		
		base.OnDead ();
		
	}
}
