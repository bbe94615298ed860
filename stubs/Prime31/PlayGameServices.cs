// Stand-in for the outside Google Play Games plugin: there is no sign-in here, so the player is never
// signed in; scores and achievements are logged and dropped.
using UnityEngine;

namespace Prime31
{
	public class PlayGameServices
	{
		public static bool isSignedIn() { return false; }
		public static void authenticate() { Debug.Log("Play Games: sign-in is not available; not signed in"); }
		public static void showAchievements() { Debug.Log("Play Games: achievements not shown (not signed in)"); }
		public static void showLeaderboards() { Debug.Log("Play Games: leaderboards not shown (not signed in)"); }
		public static void submitScore(string leaderboardId, long score, string scoreTag = "") { Debug.Log("Play Games: score " + score + " for " + leaderboardId + " dropped"); }
		public static void unlockAchievement(string achId, bool showsCompletionNotification = true) { Debug.Log("Play Games: achievement " + achId + " unlock dropped"); }
		public static void incrementAchievement(string achId, int numSteps) { Debug.Log("Play Games: achievement " + achId + " +" + numSteps + " dropped"); }
	}
}
