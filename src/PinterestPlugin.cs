/*
 * Static pin-sharing entry points: CanPinIt always reports false, and both PinIt methods return
 * without using the link, image or description on any platform.
 */
using UnityEngine;

public class PinterestPlugin {
	private static string ClientId
	{
		get { return "YOUR_PINTEREST_CLIENT_ID"; }
	}

	public static bool CanPinIt()
	{
		return false;
	}

	public static void PinIt(string linkUrl, string imageUrl, string description)
	{
		if (Application.platform != RuntimePlatform.Android) return;
	}
	
	public static void PinItButton(string linkUrl, string imageUrl, string description)
	{
		if (Application.platform != RuntimePlatform.Android) return;
	}
}
