/*
 * Holds level name, description and interior name strings behind a static instance that is set
 * only when Start runs, so it is null before then.
 */
using UnityEngine;

public class StageInformation : MonoBehaviour {

	public string[] LevelNames;
	public string[] LevelDescriptions;
	public string[] InteriorNames;

	private static StageInformation _instance;
	public static StageInformation instance
	{
		get{return _instance;}
		set{_instance = value;}
	}
	
	// Use this for initialization
	void Start () 
	{
		_instance = this;
	}
}
