/*
 * Reads the device's identifiers (device id, hardware address, Google ad id, account e-mail,
 * country, app version) from the Android plugin. Elsewhere, or when the plugin gives nothing, each
 * answer is an empty string.
 */
using UnityEngine;

public class DeviceIdPlugin
{
	private static AndroidJavaObject plugin;

	public static string GetDeviceId() { return Get("getDeviceId"); }
	public static string GetMacAddress() { return Get("getMacAddress"); }
	public static string GetGoogleAdId() { return Get("getGoogleAdId"); }
	public static string GetEmail() { return Get("getEmail"); }
	public static string GetCountry() { return Get("getCountry"); }
	public static string GetClientVersion() { return Get("getClientVersion"); }

	private static string Get(string method)
	{
		if (Application.platform != RuntimePlatform.Android)
			return string.Empty;
		if (plugin == null)
			plugin = new AndroidJavaClass("com.pririto.plugins.DeviceIdPlugin").CallStatic<AndroidJavaObject>("instance");
		string value = plugin == null ? null : plugin.Call<string>(method);
		return value ?? string.Empty;
	}
}
