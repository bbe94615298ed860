/*
 * Turns on one weather child, picked by area type, only when the current level is above 3.
 */
using UnityEngine;

public class WeatherParticleChoosing : MonoBehaviour {
	// Use this for initialization
	void Start () {
        if (GameSettings._TypeOfArea >= 0 && GameSettings._CurrentLevel > 3)
        {
            transform.FindChild("Weather").GetChild(GameSettings._TypeOfArea).gameObject.SetActive(true);
        }
	}
}
