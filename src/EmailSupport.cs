/*
 * Builds a mailto link to a support address picked from the player's total purchases and opens it.
 * The subject, the body and a footer with device, version and support ID are URL-escaped. It
 * returns at once on a device whose model reports as Kindle Fire.
 */
using UnityEngine;

public class EmailSupport {
	
	public static void OpenEmail(string subjectDetail, string body)
	{
		if(SystemInfo.deviceModel == "Amazon Kindle Fire")
			return;
		
		string subject = WWW.EscapeURL("[" + App.Config.Free_Android.appName + "] " + subjectDetail);
		string bodyText = WWW.EscapeURL(body);
		// %0D%0A is an escaped line break, so three of them put blank lines around the footer.
		string line = "%0D%0A%0D%0A%0D%0A";
		
		string deviceId = WWW.EscapeURL("===DO NOT DELETE THIS INFORMATION===" + "\nDevice ID: " + DeviceIdPlugin.GetDeviceId());
		string deviceInfo = WWW.EscapeURL(" Platform: " + SystemInfo.operatingSystem + " Model: " + SystemInfo.deviceModel);
		string appVersion = WWW.EscapeURL("\n Version:" + DeviceIdPlugin.GetClientVersion());
		string supportId = WWW.EscapeURL("\nSupport ID: " + App.Player.support);
		
		string emailURL = "mailto:" + App.Config.GetSupportEmail((int)App.Player.TotalPurchase) + "?subject=" + subject + "&body=" + bodyText + line + deviceId + deviceInfo + appVersion + supportId + line;
		 
		// EscapeURL turns spaces into "+", and this makes them %20; a literal plus sign was
		// already escaped as %2B and is untouched.
		emailURL = emailURL.Replace("+", "%20");
		Debug.Log("emailURL: " + emailURL);

		Application.OpenURL(emailURL);
		
	}
}
