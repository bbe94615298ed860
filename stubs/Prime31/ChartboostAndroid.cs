// Stand-in for the outside Android ad plugin: no ads here; an interstitial is only logged.
using UnityEngine;

namespace Prime31
{
	public class ChartboostAndroid
	{
		public static void showInterstitial(string location) { Debug.Log("Interstitial ad: " + location); }
	}
}
