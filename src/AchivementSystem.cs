/*
 * Wraps Prime31 PlayGameServices calls behind a scene singleton that is found on first use and
 * kept across scene loads. Start asks for sign-in once. After that, callers submit per-difficulty
 * kill totals held in GameSettings, open the leaderboard or achievement screens, or unlock and
 * step achievements. Score submission and the two screens run only while the player is signed in,
 * and the screens show a red MSGSystem message otherwise. Unlock and increment calls are passed on
 * with no sign-in check.
 */
using UnityEngine;

public class AchivementSystem : MonoBehaviour 
{
	
	static AchivementSystem _instance = null;
	
	/// <summary>
	/// Indexed by difficulty number 0 to 3, in the same order as the branches in AddScore.
	/// </summary>
	string[] LeaderboardID_Android = new string[]{"LEADERBOARD_ID_NORMAL", "LEADERBOARD_ID_HARD", "LEADERBOARD_ID_VERY_HARD","LEADERBOARD_ID_INSANE"};
	
	public static AchivementSystem instance{
		get{
			// Searches the scene on first access, and again once the cached object is destroyed,
			// because Unity's == treats a destroyed object as null; yields null when no instance
			// exists.
			if(_instance == null){
				_instance = FindObjectOfType<AchivementSystem>();
			}
			return _instance;
		}
	}
	

	
	
	void Awake () 
	{
		Application.targetFrameRate = 30;
		
		DontDestroyOnLoad(gameObject);
	}
	

	
	public void AddScore(int leaderboardIDnum)
	{
		if(Prime31.PlayGameServices.isSignedIn())
		{			
			// Each index submits that difficulty's running kill total, so index 2 sends
			// _TotalKilledOnVeryHard; any value outside 0 to 3 submits nothing.
			if(leaderboardIDnum == 0)
			{ Prime31.PlayGameServices.submitScore(LeaderboardID_Android[leaderboardIDnum], GameSettings._TotalKilledOnNormal, string.Empty); }
			else if(leaderboardIDnum == 1)
			{ Prime31.PlayGameServices.submitScore(LeaderboardID_Android[leaderboardIDnum], GameSettings._TotalKilledOnHard, string.Empty); }
			else if(leaderboardIDnum == 2)
			{ Prime31.PlayGameServices.submitScore(LeaderboardID_Android[leaderboardIDnum], GameSettings._TotalKilledOnVeryHard, string.Empty); }
			else if(leaderboardIDnum == 3)
			{ Prime31.PlayGameServices.submitScore(LeaderboardID_Android[leaderboardIDnum], GameSettings._TotalKilledOnInsane, string.Empty); }
			

		}
	}
	
	
	void Start()
	{
		Prime31.PlayGameServices.authenticate();
	}
	
	
	public void ShowLeaderboard()
	{
		if(Prime31.PlayGameServices.isSignedIn())
		{
            Prime31.PlayGameServices.showLeaderboards();
        }		
		else
		{
			MSGSystem._instance.DisplayMSG("Google Play Services Unavailable, Player is not signed in", 3f, Color.red);
		}
	}
	
	public void ShowAchievements()
	{
		if(Prime31.PlayGameServices.isSignedIn())
		{
            Prime31.PlayGameServices.showAchievements();
        }		
		else
		{
			MSGSystem._instance.DisplayMSG("Google Play Services Unavailable, Player is not signed in", 3f, Color.red);
		}
	}
	
	public void UnlockFollowingAchievement(string achievementName)
	{
		Prime31.PlayGameServices.unlockAchievement(achievementName, true);
	}
	
	public void IncrementalAchivement(string achievementName, int numSteps)
	{
		Prime31.PlayGameServices.incrementAchievement(achievementName, numSteps);
	}
}
