/*
 * Plays a button sound from this object's AudioSource; the last instance to run Start becomes the
 * shared _instance.
 */
using UnityEngine;

public class SoundEffectManager : MonoBehaviour
{
	// Make it singleton
	private static SoundEffectManager instance ;
	public static SoundEffectManager _instance
	{
		get{return instance;}
		set{instance = value ;}
	}

	void Start()
	{
		_instance = this ;
	}

	public void PlayBtnSound()
	{
		this.GetComponent<AudioSource>().Play();
	}

}
