using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class BUTTON_SFX : MonoBehaviour
{
	public void Clicked()
	{
		if (GameSettings._Options_SFXEnabled)
			GetComponent<AudioSource>().Play();
	}
}
