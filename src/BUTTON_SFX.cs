/*
 * Plays its AudioSource on click while the stored SFX setting is 0.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class BUTTON_SFX : MonoBehaviour
{
	public void Clicked()
	{
		if (PlayerPrefs.GetInt("CHARACTER_Options_SFX", 0) == 0)
			GetComponent<AudioSource>().Play();
	}
}
