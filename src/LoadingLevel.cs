/*
 * Loading screen that may show an interstitial ad, animates a spinning medal, and after half a
 * second starts loading the stage scene stored under STAGE_CurrentLevel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class LoadingLevel : MonoBehaviour 
{
	public RectTransform medal;

	private AsyncOperation async;

	private float TopOfScreen ;

	private bool doAnimoutOnce = false ;

	void Start()
	{
		// The ad shows only when the listener instance exists and the remove-ads flag is 0.
		if (Prime31.ChartboostEventListener_HC._instance != null && PlayerPrefs.GetInt("CHARACTER_RemoveAds", 0) == 0) {
            Prime31.ChartboostAndroid.showInterstitial("Loading Screen");
		}	
		
		doAnim();
		StartCoroutine(LoadCurrentLevel());
	}
	
	IEnumerator LoadCurrentLevel()
	{			
		yield return new WaitForSeconds(0.5f);

		int currentLevelId = 1;

		// If the game has run for one second or less, scene 1 is loaded instead of the saved
		// stage.
		if(Time.time > 1)
		{	
			// This is in place in case each of these values are null or 0 for some reason
			
			// Get value of this level we are on
			if(PlayerPrefsElite.VerifyInt("STAGE_CurrentLevel"))
				currentLevelId = PlayerPrefs.GetInt("STAGE_CurrentLevel");
			else
				currentLevelId = 1;
		}
		else
		{
			currentLevelId = 1;
		}

		
		async = Application.LoadLevelAsync(currentLevelId);

		if(async.progress >= 0.9f)
		{	
			doAnimOut();
		}

		if(async.isDone)
		{
			async.allowSceneActivation = false;
			yield return new WaitForSeconds(0.5f);
			async.allowSceneActivation = true;
			yield return async;

		}
	}

	void doAnimOut()
	{
		// Guard so the shrink tween starts only once.
		if (doAnimoutOnce == false) 
		{
			doAnimoutOnce = true ;
			medal.DOScale (new Vector3 (0.0f, 0.0f, 0.0f), 0.5f);
		}
	}

	void doAnim()
	{
		medal.DOScale (new Vector3 (1.0f,1.0f, 1.0f), 0.5f);

		// Turns by 40 degrees every 1.5 s, adding on each loop forever at constant speed.
		medal.DORotate (new Vector3 (0, 0, -40.0f), 1.5f, RotateMode.FastBeyond360).SetLoops (-1, LoopType.Incremental).SetEase(Ease.Linear);
	}
}
