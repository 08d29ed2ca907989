/*
 * The device and installation facts reported to the server with the player. The push token stays
 * null until a push service registers one.
 */
using System.Globalization;
using UnityEngine;

public class DeviceProperties
{
	public static string notificationToken;

	public static string Platform { get { return Application.platform.ToString(); } }
	public static string OSVersion { get { return SystemInfo.operatingSystem; } }
	public static string DeviceModel { get { return SystemInfo.deviceModel; } }
	public static string LanguageCode { get { return CultureInfo.CurrentCulture.TwoLetterISOLanguageName; } }
	public static string MacAddress { get { return DeviceIdPlugin.GetMacAddress(); } }
	public static string Idfa { get { return DeviceIdPlugin.GetGoogleAdId(); } }
}
