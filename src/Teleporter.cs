using UnityEngine;
using System.Collections;

/// <summary>
/// A doorway: while the player stands in its trigger, Enter (called by the subclass) either wins
/// the stage, where the level-complete screen exists, or takes the player through the loader to
/// LevelID at entrance EntranceID. It acts only once.
/// </summary>
public class Teleporter : MonoBehaviour
{
	public int LevelID;
	public int EntranceID;
	[HideInInspector]
	public bool entering;

	bool hasEntered = false;

	protected void OnTriggerEnter(Collider col)
	{
		if (col.tag == "Player")
			entering = true;
	}

	protected void OnTriggerExit(Collider col)
	{
		if (col.tag == "Player")
			entering = false;
	}

	public void Enter()
	{
		if (hasEntered)
			return;
		hasEntered = true;

		if (EndOfLevelUI._EndOfLevel)
		{
			EndOfLevelUI._EndOfLevel.WonTheLevel();
			return;
		}
		MusicManager._instance.SaveMusicTime();
		StartCoroutine(DelayEnter(ScreenTransition._instance.DoScreenTransition(1.0f)));
	}

	IEnumerator DelayEnter(float howLong)
	{
		yield return new WaitForSeconds(howLong);
		PlayerPrefsElite.SetInt("STAGE_CurrentLevel", LevelID);
		PlayerPrefsElite.SetInt("STAGE_EntranceID", EntranceID);
		Application.LoadLevel(0);
	}
}
