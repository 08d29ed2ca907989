// Stand-in for UnityEngine.SocialPlatforms.Local: the default social platform, with nobody signed in;
// sign-in and reports answer false, the UIs show nothing.
using System;

namespace UnityEngine.SocialPlatforms
{
	public class Local : ISocialPlatform, ILocalUser
	{
		public ILocalUser localUser { get { return this; } }
		public void Authenticate(Action<bool> callback) { if (callback != null) callback(false); }
		public void ReportScore(long score, string board, Action<bool> callback) { if (callback != null) callback(false); }
		public void ReportProgress(string achievementID, double progress, Action<bool> callback) { if (callback != null) callback(false); }
		public void ShowAchievementsUI() { Debug.Log("Social: not signed in, no achievements UI"); }
		public void ShowLeaderboardUI() { Debug.Log("Social: not signed in, no leaderboard UI"); }
	}
}
