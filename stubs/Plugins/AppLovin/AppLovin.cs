// Stand-in for the AppLovin SDK: nothing is preloaded and no ad is shown; events are only logged.
// (The SDK's load results go to a listener script that the scripts do not include, so none is sent.)
using System.Collections.Generic;
using UnityEngine;

public static class AppLovin
{
	public static void SetSdkKey(string key) { }
	public static void InitializeSdk() { Debug.Log("AppLovin: initialized, no ads available"); }
	public static void SetUnityAdListener(string gameObjectName) { }
	public static bool HasPreloadedInterstitial() { return false; }
	public static void PreloadInterstitial() { }
	public static void LoadRewardedInterstitial() { }
	public static void ShowInterstitial() { Debug.Log("AppLovin: no interstitial to show"); }
	public static void ShowRewardedInterstitial() { Debug.Log("AppLovin: no rewarded video to show"); }
	public static void TrackEvent(string name, Dictionary<string, string> parameters) { Debug.Log("AppLovin: event " + name); }
}
