/*
 * Button handlers that store which stage to enter in PlayerPrefsElite and load scene 0 once a
 * screen transition finishes. Each public method unpauses, starts the transition and passes the
 * duration it returns as the coroutine's delay.
 */
using UnityEngine;
using System.Collections;

public class LevelChooser : MonoBehaviour 
{
	/// <summary>
	/// Set by the replay and next-level coroutines so repeated presses during the delay start no
	/// second load; ChooseLevel does not check it.
	/// </summary>
	bool ButtonCheck = false ;

	// Make it singleton
	private static LevelChooser _instance ;
	/// <summary>
	/// Assigned in Start, so it stays null until this object has started.
	/// </summary>
	public static LevelChooser instance
	{
		get{return _instance;}
		set{_instance = value ;}
	}

	void Start()
	{
		_instance = this ;
	}

	IEnumerator DelayChooseLevel(float howLong,int LevelID)
	{
		yield return new WaitForSeconds(howLong);
		// Choosing a level from the list resets difficulty to 0 and uses entrance 4.
		PlayerPrefsElite.SetInt("STAGE_CurrentLevel",LevelID);
		PlayerPrefsElite.SetInt("STAGE_Difficulty",0);
		PlayerPrefsElite.SetInt("STAGE_EntranceID",4);
		Application.LoadLevel(0);				
	}

	// Called in a button
	public void ChooseLevel(int LevelID)
	{
		MusicManager._instance.SaveMusicTime();
		GameSettings._instance.PauseGame(false);
		StartCoroutine(DelayChooseLevel(ScreenTransition._instance.DoScreenTransition(1.0f),LevelID));
	}

	IEnumerator DelayReplyLevel(float howLong)
	{
		if (ButtonCheck == false) 
		{
			ButtonCheck = true ;
			yield return new WaitForSeconds(howLong);
			PlayerPrefsElite.SetInt("STAGE_CurrentLevel",GameSettings._CurrentLevel);
			PlayerPrefsElite.SetInt("STAGE_Difficulty",GameSettings._Difficulty);
			Application.LoadLevel(0);				
		}
	}

	// Called in a button
	public void ReplayLevel()
	{
		GameSettings._instance.PauseGame(false);
		StartCoroutine(DelayReplyLevel(ScreenTransition._instance.DoScreenTransition(1.0f)));
	}

	IEnumerator DelayNextLevel(float howLong)
	{
		if (ButtonCheck == false) 
		{
			ButtonCheck = true ;
			yield return new WaitForSeconds(howLong);
			// Advances by one from the level GameSettings currently records.
			PlayerPrefsElite.SetInt("STAGE_CurrentLevel",GameSettings._CurrentLevel+1);
			PlayerPrefsElite.SetInt("STAGE_Difficulty",GameSettings._Difficulty);
			Application.LoadLevel(0);				
		}
	}
	
	// Called in a button
	public void NextLevel()
	{
		GameSettings._instance.PauseGame(false);
		StartCoroutine(DelayNextLevel(ScreenTransition._instance.DoScreenTransition(1.0f)));
	}
}
