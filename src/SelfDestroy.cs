/*
 * Destroys its own GameObject AliveTime seconds after Start runs.
 */
using UnityEngine;

public class SelfDestroy : MonoBehaviour 
{
	public float AliveTime = 0.5f;
	
	void Start()
	{
		Destroy(gameObject,AliveTime);
	}

}
