/*
 * Spawns a group of enemies for the current difficulty at random points over the parent mesh while
 * the player is within DistanceOfSpawn, and destroys them when the player leaves or spawning is
 * switched off. Start picks the prefab list and reports totals to EnemyCounter. Update flips
 * enemiesSpanwed so that SpawnEnemies or DeSpawnEnemies runs once per change. Each enemy is handed
 * this spawner through EnemyDie.SetUpTheEnemy, and RespawnEnemy replaces one while
 * AmountOfRespawns allows. EnemiesSpawned counts live normal enemies and caps them at
 * NormalEnemy.Count.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
 

public class EnemySpawnerManager : MonoBehaviour {
	
	#region variables	
	/// <summary>
	/// Indexed by difficulty, this holds the respawns left at that level; -1 means unlimited, and
	/// RespawnEnemy decrements any other positive value.
	/// </summary>
	[HideInInspector]	
    public List<int> AmountOfRespawns = new List<int>();

	/// <summary>
	/// Each of the four lists holds the prefabs for one difficulty, 0 to 3. Start points
	/// NormalEnemy at the one in use.
	/// </summary>
	[HideInInspector]	
    public List<GameObject> NormalEnemy1 = new List<GameObject>();

	[HideInInspector]	
    public List<GameObject> NormalEnemy2 = new List<GameObject>();

	[HideInInspector]	
    public List<GameObject> NormalEnemy3 = new List<GameObject>();

	[HideInInspector]	
    public List<GameObject> NormalEnemy4 = new List<GameObject>();
	
    [HideInInspector]
    public List<GameObject> NormalEnemy = new List<GameObject>();
	
    /// <summary>
    /// The player distance that triggers spawning. It is also copied into each enemy's
    /// DistanceFromSpawn.
    /// </summary>
    [HideInInspector]
    public float DistanceOfSpawn = 20.0f;

    /// <summary>
    /// These and the lists below are indexed by difficulty. They give whether each extra enemy is
    /// enabled, which prefab it uses, and its percent chance from 1 to 100.
    /// </summary>
    [HideInInspector]
    public List<bool> UniqueEnemyEnabled = new List<bool>();

    [HideInInspector]
    public List<bool> PrefixEnemyEnabled = new List<bool>();

    [HideInInspector]
    public List<GameObject> UniqueEnemy = new List<GameObject>();

    [HideInInspector]
    public List<GameObject> PrefixEnemy = new List<GameObject>();

    [HideInInspector]
    public List<int> ChanceOfSpawnUnique = new List<int>();

    [HideInInspector]
    public List<int> ChanceOfSpawnPrefix = new List<int>();

    /// <summary>
    /// Tracks the normal and prefix enemies this spawner created so DeSpawnEnemies can destroy them
    /// together. Unique enemies are never added.
    /// </summary>
    private ArrayList SpawnedEnemies = new ArrayList();
	
    private int EnemiesSpawned = 0;

    /// <summary>
    /// When false, Start adds the whole possible count to the level total up front. When true, each
    /// normal spawn adds 1 as it happens.
    /// </summary>
    [HideInInspector]
    public bool DontCountTowardsTotalEnemeisUntillKilled = false;
    
	/// <summary>
	/// Neither flag is ever reset. So a unique enemy spawns at most once per spawner, and the
	/// prefix enemy gets a single roll.
	/// </summary>
	private bool UniqueEnemySpawned = false;
	
    private bool PrefixEnemySpawned = false;

    [HideInInspector]
    public int CurrentGameDifficulty = 0;
	
    private Transform player;
	
    /// <summary>
    /// True while the group is out, so entering or leaving the radius acts only once rather than
    /// every frame.
    /// </summary>
    [HideInInspector]
    public bool enemiesSpanwed = false;

    [HideInInspector]
    public bool ShowEverythingTab = true;

    [HideInInspector]
    public bool ShowDifficultyTab = true;

    [HideInInspector]
    public bool ShowEnemyInfo = true;

    [HideInInspector]
    public bool ShowPrefixEnemyInfo = true;

    [HideInInspector]
    public bool ShowUniqueEnemyInfo = true;

    [HideInInspector]
    public bool ShowGeneralEnemyInfo = true;

    /// <summary>
    /// Clearing this makes Update despawn the group and blocks every spawn path except
    /// TrySpawningUnique.
    /// </summary>
    [HideInInspector]
    public bool isEnabledSpawning = true;
    #endregion variables

    void Start()
	{

        CurrentGameDifficulty = GameSettings._Difficulty;

        // A difficulty of 0 to 3 picks the matching list; any other value falls back to the first
        // list.
        switch (CurrentGameDifficulty)
        {
            case 0: 
                   NormalEnemy = NormalEnemy1;
            break;

            case 1:
                   NormalEnemy = NormalEnemy2;
            break;

            case 2:
                    NormalEnemy = NormalEnemy3;
            break;

            case 3:
                   NormalEnemy = NormalEnemy4;
            break;

            default: 
                    NormalEnemy = NormalEnemy1; 
            break;
        }

        // Update reads this every frame, so PlayerManager._Player must already exist when this
        // Start runs.
        player = PlayerManager._Player.transform;
        
		// Zeroing the chances means no roll can succeed, because Random.Range(1, 101) never
		// returns less than 1.
		if (UniqueEnemy == null)
            for (int i = 0; i < 4; i++) 
                ChanceOfSpawnUnique[i] = 0;

		if (PrefixEnemy == null)
            for (int i = 0; i < 4; i++)
                ChanceOfSpawnPrefix[i] = 0;

        // Example: with 3 normal prefabs and 2 respawns at this difficulty, 5 is added to the
        // level total.
        if(EnemyCounter._instance && !DontCountTowardsTotalEnemeisUntillKilled)
        {
            EnemyCounter._instance.AddToTotalEnemies(NormalEnemy.Count + AmountOfRespawns[CurrentGameDifficulty]);
        }
        
        EnemiesSpawned = 0;
    }


    /// <summary>
    /// Places the prefix enemy on the first call that wins its roll. Otherwise it marks the attempt
    /// as used so no later call retries. A chance of 25 succeeds on rolls 1 to 25. It returns true
    /// only when an enemy was created, and that enemy is tracked in SpawnedEnemies.
    /// </summary>
    public bool TrySpawningPrefix()
    {
        if(!isEnabledSpawning)
            return false;

        if (PrefixEnemySpawned == false)
            if(Random.Range(1, 101) <= ChanceOfSpawnPrefix[CurrentGameDifficulty] && PrefixEnemySpawned == false && PrefixEnemyEnabled[CurrentGameDifficulty] == true)
            {
                GameObject p = (GameObject)Instantiate(PrefixEnemy[CurrentGameDifficulty], GetPositionWithInSpawningArea(), transform.rotation);
                
                p.GetComponent<EnemyDie>().SetUpTheEnemy(GetComponent<EnemySpawnerManager>());
                p.GetComponent<AICharacterController>().DistanceFromSpawn = DistanceOfSpawn; 
                SpawnedEnemies.Add(p);
                PrefixEnemySpawned = true;
                return true;
            }
            else
                PrefixEnemySpawned = true;
        return false;
    }

    /// <summary>
    /// Rolls the unique chance on each call until one spawns. It then adds 1 to the level total,
    /// plays this object's AudioSource when the SFX setting is 0, and posts a notification naming
    /// the enemy. It does not check isEnabledSpawning.
    /// </summary>
    public void TrySpawningUnique()
    {
        if (Random.Range(1, 101) <= ChanceOfSpawnUnique[CurrentGameDifficulty])
        {   
            if (UniqueEnemySpawned == false && UniqueEnemyEnabled[CurrentGameDifficulty] == true)
            {
                if(EnemyCounter._instance)
                {
                    EnemyCounter._instance.AddToTotalEnemies(1);
                }

                if (PlayerPrefs.GetInt("CHARACTER_Options_SFX", 0) == 0)
                    if (GetComponent<AudioSource>() != null) 
                        GetComponent<AudioSource>().Play();
                
                GameObject p = (GameObject)Instantiate(UniqueEnemy[CurrentGameDifficulty], GetPositionWithInSpawningArea(), transform.rotation);
                
                p.GetComponent<EnemyDie>().SetUpTheEnemy(GetComponent<EnemySpawnerManager>());
                p.GetComponent<AICharacterController>().DistanceFromSpawn = DistanceOfSpawn;

                NotificationManager.instance.AddNotification(NotificationManager.NotificationType.UniqueEnemySpawned, p.GetComponent<CharacterStats>().EnemyName + " Spawned!", PlayerManager._Player.transform, new Color(0.7f, 0f, 0.7f), 3.5f);
                
                UniqueEnemySpawned = true;
            }
        }
    }

    void Update()
    {
        // Leaving the radius or disabling spawning despawns the group once; coming back in range
        // spawns it once.
        if (Vector3.Distance(player.position, transform.position) > DistanceOfSpawn || isEnabledSpawning == false)
        {
            if (enemiesSpanwed == true) {
                DeSpawnEnemies();
            }
            enemiesSpanwed = false;
        }
		else if (enemiesSpanwed == false && isEnabledSpawning == true)
        {
            enemiesSpanwed = true;
            SpawnEnemies();
        }
    }

    /// <summary>
    /// Picks a random x and z within the parent mesh's bounds, scaled by the parent's localScale
    /// and centred on the parent, and keeps this spawner's own y. Example: a mesh 10 wide at scale
    /// 2 gives x within the parent's x ± 10. The parent must have a MeshFilter, and its rotation is
    /// not applied.
    /// </summary>
    private Vector3 GetPositionWithInSpawningArea()
    {
        return new Vector3(transform.parent.position.x + Random.Range(-(transform.parent.GetComponent<MeshFilter>().mesh.bounds.size.x * transform.parent.localScale.x) / 2, ((transform.parent.GetComponent<MeshFilter>().mesh.bounds.size.x * transform.parent.localScale.x) / 2)), transform.position.y, transform.parent.position.z + Random.Range (-(transform.parent.GetComponent<MeshFilter>().mesh.bounds.size.z * transform.parent.localScale.z) / 2, ((transform.parent.GetComponent<MeshFilter>().mesh.bounds.size.z * transform.parent.localScale.z) / 2)));
    }

    /// <summary>
    /// Replaces one enemy with a random prefab from NormalEnemy while respawns remain. Lowering
    /// EnemiesSpawned first frees a slot under SpawnEnemy's cap. Example: with 2 respawns left, two
    /// calls spawn an enemy and the third does nothing.
    /// </summary>
    public void RespawnEnemy()
    {
        if (isEnabledSpawning == false)
            return;

        if (AmountOfRespawns[CurrentGameDifficulty] > 0 || AmountOfRespawns[CurrentGameDifficulty] == -1)
        {
            EnemiesSpawned -= 1;
            if(AmountOfRespawns[CurrentGameDifficulty] != -1)
                AmountOfRespawns[CurrentGameDifficulty] -= 1;
            SpawnEnemy(NormalEnemy[UnityEngine.Random.Range(0, NormalEnemy.Count)]);
        }
    }

    private void SpawnEnemy(GameObject normalEnemy)
    {
        if (isEnabledSpawning == false)
            return;

		if (normalEnemy == null) return;
		
        // At most NormalEnemy.Count enemies from this spawner are alive at once, including the
        // prefix enemy when SpawnEnemies counted it.
        if (EnemiesSpawned < NormalEnemy.Count)
        {
            // In count-on-spawn mode each actual spawn adds 1 to the level total, instead of Start
            // adding everything up front.
            if (EnemyCounter._instance && DontCountTowardsTotalEnemeisUntillKilled)
            {
                EnemyCounter._instance.AddToTotalEnemies(1);
            }

            GameObject p = (GameObject)Instantiate(normalEnemy, GetPositionWithInSpawningArea(), transform.rotation);
            
            p.GetComponent<EnemyDie>().SetUpTheEnemy(GetComponent<EnemySpawnerManager>());
            p.GetComponent<AICharacterController>().DistanceFromSpawn = DistanceOfSpawn;

            SpawnedEnemies.Add(p);
            EnemiesSpawned += 1;
        }
    }

    /// <summary>
    /// Destroys each tracked enemy still present and lowers EnemiesSpawned for each one. Entries
    /// Unity already reports as destroyed are skipped without changing the count, and the list is
    /// then emptied.
    /// </summary>
    public void DeSpawnEnemies()
    {
		for (int i = 0; i < SpawnedEnemies.Count; i++)
		{
			if (((GameObject)SpawnedEnemies[i]) != null)
			{
				Destroy ((GameObject)SpawnedEnemies[i]);
                EnemiesSpawned -= 1;
			}
		}
        SpawnedEnemies.Clear();
    }

    void SpawnEnemies()
    {
        if (isEnabledSpawning == false)
            return;

        if (NormalEnemy != null)
        {
			// A successful prefix spawn takes one slot, so with 4 normal prefabs only the first 3
			// then spawn. With an empty list, no slot is taken.
			if (TrySpawningPrefix() == true && NormalEnemy.Count > 0)
			{
    			EnemiesSpawned += 1;
			}
			
			// Tries one of each non-null prefab in list order until SpawnEnemy's cap stops it.
			for (int i = 0; i < NormalEnemy.Count; i++)
			{
                if (NormalEnemy[i] != null)
				{
                    SpawnEnemy(NormalEnemy[i]);
				}
			}

        }
    }
}
