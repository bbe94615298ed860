/*
 * On Start, finds every active EnemySpawnerManager in the scene and deactivates its whole game
 * object, which stops all of those spawners at once.
 */
using UnityEngine;

public class DisableSpawner : MonoBehaviour {

    void ActiveEnemySpawner(bool eneble)
    {
        EnemySpawnerManager[] objects = (EnemySpawnerManager[])FindObjectsOfType(typeof(EnemySpawnerManager));
        for(int i = 0; i < objects.Length; i++)
        {
            objects[i].gameObject.SetActive(eneble);
        }
    }

	void Start () {
        ActiveEnemySpawner(false);
    }
	}
