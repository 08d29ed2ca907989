/*
 * Opens the Helpshift support screens (FAQs, or a conversation with support) through the Android
 * plugin; elsewhere it logs that support is not available.
 */
using UnityEngine;

public class HelpshiftPlugin
{
	private static HelpshiftPlugin instance;
	public static HelpshiftPlugin Instance
	{
		get
		{
			if (instance == null)
				instance = new HelpshiftPlugin();
			return instance;
		}
	}

	private AndroidJavaObject plugin;

	public void ShowFAQs()
	{
		Show("showFAQs");
	}

	public void ShowSupport()
	{
		Show("showConversation");
	}

	private void Show(string method)
	{
		if (plugin == null && Application.platform == RuntimePlatform.Android)
			plugin = new AndroidJavaClass("com.pririto.plugins.HelpshiftPlugin").CallStatic<AndroidJavaObject>("instance");
		if (plugin == null)
		{
			Debug.Log("HelpshiftPlugin not available on this platform");
			return;
		}
		plugin.Call(method);
	}
}
