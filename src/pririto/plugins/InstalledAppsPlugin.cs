/*
 * Asks the Android plugin which of the network's games are installed. The answer comes back later
 * as a JSON message to this component's GameObject: the games to check, each with whether it is
 * installed, and the promoted games. It is kept in PackagesToCheck and NetworkPromos, and
 * "OnInstalledAppsResponded" is posted. Without the plugin no answer comes and both stay empty.
 */
using System;
using System.Collections.Generic;
using MiniJSON;
using UnityEngine;

namespace pririto.plugins
{
	public class InstalledAppsPlugin : MonoBehaviour
	{
		public static GameApp[] PackagesToCheck = new GameApp[0];
		public static List<object> NetworkPromos;

		private static AndroidJavaObject plugin;
		private static InstalledAppsPlugin receiver;

		private static AndroidJavaObject Plugin
		{
			get
			{
				if (plugin == null && Application.platform == RuntimePlatform.Android)
					plugin = new AndroidJavaClass("com.pririto.plugins.InstalledAppsPlugin").CallStatic<AndroidJavaObject>("instance");
				if (plugin == null)
					Debug.Log("InstalledAppsPlugin not available on this platform");
				return plugin;
			}
		}

		public static void UpdateInstalledApps()
		{
			if (Plugin == null)
				return;
			if (receiver == null)
			{
				receiver = new GameObject("InstalledAppsPlugin").AddComponent<InstalledAppsPlugin>();
				DontDestroyOnLoad(receiver.gameObject);
			}
			plugin.Call("updateInstalledApps", receiver.gameObject.name, "OnInstalledApps");
		}

		public static bool IsInstalled(string packageName)
		{
			return Plugin != null && plugin.Call<bool>("isInstalled", packageName);
		}

		// Starts the game when it is installed, otherwise its store page with the referrer.
		public static void OpenApp(string packageName, string referrer)
		{
			if (Plugin != null)
				plugin.Call("openApp", packageName, referrer);
		}

		void OnInstalledApps(string json)
		{
			Dictionary<string, object> answer = Json.Deserialize(json) as Dictionary<string, object>;
			if (answer == null)
				return;
			List<object> games = answer.ContainsKey("games") ? answer["games"] as List<object> : null;
			PackagesToCheck = games == null ? new GameApp[0] : games.ConvertAll(g => new GameApp(g as Dictionary<string, object>)).ToArray();
			NetworkPromos = answer.ContainsKey("network_promos") ? answer["network_promos"] as List<object> : null;
			NotificationCenter.DefaultCenter.PostNotification(this, "OnInstalledAppsResponded");
		}

		public class GameApp
		{
			public bool isInstalled;
			private string name;
			private string packageName;
			private string assetName;

			public GameApp(Dictionary<string, object> game)
			{
				name = game["name"].ToString();
				packageName = game["package_name"].ToString();
				assetName = game["asset"].ToString();
				isInstalled = Convert.ToBoolean(game["installed"]);
			}

			public string GetGameName() { return name; }
			public string GetPackageName() { return packageName; }
			public string GetAssetName() { return assetName; }
		}
	}
}
