/*
 * Plays this object's AudioSource once on start, only when sound effects are enabled.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class SFX_Sound : MonoBehaviour
{	
	void Start () 
	{
		if (GameSettings._Options_SFXEnabled)
			GetComponent<AudioSource> ().Play ();
	}
}
