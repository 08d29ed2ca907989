// Stand-in for Google Play Games for Unity: PlayGamesPlatform is the social platform where nobody is signed in
// (sign-in and reports answer false, its UIs show nothing); OurUtils.Logger writes to the console.
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : Local
	{
		static PlayGamesPlatform instance;

		public static bool DebugLogEnabled { get { return OurUtils.Logger.DebugLogEnabled; } set { OurUtils.Logger.DebugLogEnabled = value; } }

		public static PlayGamesPlatform Activate()
		{
			if (instance == null) instance = new PlayGamesPlatform();
			Social.Active = instance;
			return instance;
		}

		public void ShowLeaderboardUI(string leaderboardId) { ShowLeaderboardUI(); }
		public void SignOut() { }
	}
}

namespace GooglePlayGames.OurUtils
{
	public static class Logger
	{
		public static bool DebugLogEnabled;
		public static void d(string msg) { if (DebugLogEnabled) Debug.Log("PlayGames: " + msg); }
		public static void w(string msg) { Debug.LogWarning("PlayGames: " + msg); }
		public static void e(string msg) { Debug.LogError("PlayGames: " + msg); }
		public static string describe(byte[] b) { return b == null ? "(null)" : "byte[" + b.Length + "]"; }
	}
}

// Namespaces a script imports but uses no type of (a namespace of another assembly exists only through a type).
namespace GooglePlayGames.BasicApi.Events { internal static class NamespaceMarker { } }
namespace GooglePlayGames.BasicApi.Multiplayer { internal static class NamespaceMarker { } }
