/*
 * Stores the app-rating prompt settings and gets the Android plugin instance through JNI; init
 * sets them once, and a failed lookup leaves it uninitialized.
 */
using UnityEngine;

public class AppRaterPlugin
{

		private static AndroidJavaObject plugin = null;

		private static string appName;
		private static string appUrl;
		private static string gameObjectName;
		private static int daysUntilPrompt;
		private static int launchesUntilPrompt;
		public static int creditsToAward = 0;
		private static bool initialized = false;

		public static void init (string appName, string appUrl, int daysUntilPrompt, int launchesUntilPrompt, int creditsToAward, string gameObjectName)
		{

				// Once initialized, later calls keep the first settings.
				if (initialized) {
						return;
				}

				AppRaterPlugin.appName = appName;
				AppRaterPlugin.appUrl = appUrl;
				AppRaterPlugin.daysUntilPrompt = daysUntilPrompt;
				AppRaterPlugin.launchesUntilPrompt = launchesUntilPrompt;
				AppRaterPlugin.creditsToAward = creditsToAward;
				AppRaterPlugin.gameObjectName = gameObjectName;

				AndroidJavaClass jc = new AndroidJavaClass ("com.pririto.plugins.AppRaterPlugin");
				plugin = jc.CallStatic<AndroidJavaObject> ("instance");

				// When the Java side returns null, initialized stays false, so a later init call
				// tries again and overwrites the stored settings.
				if (plugin == null) {
						return;
				}

				initialized = true;
		}

	public static void show ()
	{
    }

}
