// Stand-in for UnityEngine.Application: platform and data folder from settings (SOLITAIRE_PLATFORM, SOLITAIRE_DATA_PATH); levels, URLs and Quit are logged.
using System;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		static string pendingLevel;
		static int pendingIndex;

		public static RuntimePlatform platform
		{
			get { RuntimePlatform p; return Enum.TryParse(Environment.GetEnvironmentVariable("SOLITAIRE_PLATFORM"), out p) ? p : RuntimePlatform.Android; }
		}
		public static bool isEditor { get { return false; } }
		public static bool isPlaying { get { return true; } }
		public static string dataPath { get { return AppContext.BaseDirectory.TrimEnd('/', '\\'); } }
		public static string persistentDataPath
		{
			get
			{
				string p = Environment.GetEnvironmentVariable("SOLITAIRE_DATA_PATH");
				if (string.IsNullOrEmpty(p)) p = Path.Combine(dataPath, "persistent");
				Directory.CreateDirectory(p);
				return p;
			}
		}
		public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
		public static SystemLanguage systemLanguage { get { return SystemLanguage.English; } }
		public static string loadedLevelName { get; private set; } = "";

		// No scene is loaded here: the level becomes current at the end of the frame and OnLevelWasLoaded goes to every behaviour.
		public static void LoadLevel(string name) { Debug.Log("LoadLevel: " + name); pendingLevel = name; pendingIndex = 0; }
		public static void LoadLevel(int index) { Debug.Log("LoadLevel: " + index); pendingLevel = index.ToString(); pendingIndex = index; }
		internal static void Reset() { pendingLevel = null; loadedLevelName = ""; }
		internal static void FinishLoad()
		{
			if (pendingLevel == null) return;
			loadedLevelName = pendingLevel;
			pendingLevel = null;
			PlayerLoop.SendAll("OnLevelWasLoaded", pendingIndex);
		}

		public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }
		public static void Quit() { Debug.Log("Application.Quit"); }
	}
}
