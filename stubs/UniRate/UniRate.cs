// Stand-in for the outside "rate this app" package: opens the app's store page when the network is
// reachable, otherwise logs that there is no network.
using UnityEngine;

public class UniRate
{
	static UniRate instance;
	public static UniRate Instance { get { return instance ?? (instance = new UniRate()); } }

	/// <summary>Store id of the app; the rating page is built from it.</summary>
	public string appId = "com.example.actionrpg";

	public void PromptIfNetworkAvailable()
	{
		if (Application.internetReachability != NetworkReachability.NotReachable) Application.OpenURL("https://play.google.com/store/apps/details?id=" + appId);
		else Debug.Log("Rating page not opened: no network");
	}
}
