using UnityEngine;

/// <summary>
/// Adds only empty Start and Update bodies to BuffIconSystem.
/// </summary>
public class EnemyBuffIconSystem : BuffIconSystem {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
