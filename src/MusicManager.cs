/*
 * Plays level music through the attached AudioSource, fading it in after a short delay when the
 * stored music option allows. On levels 2 and 3 it resumes from a playback time saved earlier.
 * SaveMusicTime fades out and saves that time for those levels.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class MusicManager : MonoBehaviour 
{
	private static MusicManager instance;
	/// <summary>
	/// Target volume shared by the fade-in and ToggleMusic.
	/// </summary>
	static float MusicVolume = .3f;
	
	public static MusicManager _instance
	{
		get { return instance; }
		set { instance = value; }
	}
	
	void Start () 
	{
		_instance = this;
		
        StartCoroutine("DelayAtStart");
	}
	
	IEnumerator DelayAtStart()
	{
		yield return new WaitForSeconds(0.1f);
		
		// Music starts only when the stored option is 0, which is also the default when nothing is
		// saved.
		if(PlayerPrefs.GetInt("CHARACTER_Options_Music", 0) == 0)
		{
			
			GetComponent<AudioSource>().volume = 0;
			
			GetComponent<AudioSource>().Play();
			
			// Only levels 2 and 3 restore the saved position, matching the levels for which
			// SaveMusicTime stores it.
			if(GameSettings._CurrentLevel == 2 || GameSettings._CurrentLevel == 3)
			{ GetComponent<AudioSource>().time = PlayerPrefs.GetFloat("CHARACTER_MusicTime", 0.0f); }
			
			// Playback starts at volume 0, then rises to MusicVolume over one second.
			DOTween.To(()=> 0f, x=> GetComponent<AudioSource>().volume = x, MusicVolume, 1f);
		}
	}
	
	public void ToggleMusic(bool toggle)
	{
	
		if(toggle)
		{
			GetComponent<AudioSource>().Play();
	
			GetComponent<AudioSource>().volume = MusicVolume;
		}
		else
		{			
			GetComponent<AudioSource>().Stop();
		}
	}
	
	public void SaveMusicTime()
	{
		// Reads the playback position in the same frame the fade starts, so the saved time is
		// where the music was when this was called.
		DOTween.To(()=> GetComponent<AudioSource>().volume, x=> GetComponent<AudioSource>().volume = x, 0f, 1f);
		
		if(GameSettings._CurrentLevel == 2 || GameSettings._CurrentLevel == 3)
		{	PlayerPrefs.SetFloat("CHARACTER_MusicTime", GetComponent<AudioSource>().time); }
		
	}
	
}
