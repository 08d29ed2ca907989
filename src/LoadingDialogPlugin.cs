/*
 * Hides the native loading dialog that the Android activity shows while the game starts.
 */
using UnityEngine;

public class LoadingDialogPlugin
{
	public static void hide()
	{
		if (Application.platform != RuntimePlatform.Android)
			return;
		AndroidJavaObject plugin = new AndroidJavaClass("com.pririto.plugins.LoadingDialogPlugin").CallStatic<AndroidJavaObject>("instance");
		if (plugin != null)
			plugin.Call("hide");
	}
}
