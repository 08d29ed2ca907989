/*
 * Wires the Chartboost SDK into the game. The first construction registers with the observer
 * manager, creates the SDK's host GameObject, initializes with the app credentials, pre-caches
 * both locations and subscribes logging handlers. Static show methods then display either location
 * and can store an action that the close handler runs. An interstitial load failure clears a
 * shared flag that the status methods report. All state is static, so every instance shares one
 * setup and one pending callback.
 */
using System;
using UnityEngine;
using ChartboostSDK;

public class ChartboostPlugin : PluginObserver {
	
	/// <summary>
	/// Static guard shared by all instances; the show methods do nothing until a constructor has
	/// finished setup.
	/// </summary>
	private static bool initialized = false;
	/// <summary>
	/// Holds the latest action passed to a show overload; the next interstitial close runs it once
	/// and clears it, and the next call with a callback replaces it.
	/// </summary>
	private static Action callback = null;
	
	/// <summary>
	/// Later constructions only log and return, so SDK init and event subscriptions happen once;
	/// without the guard every handler would be added again and fire repeatedly.
	/// </summary>
	public ChartboostPlugin (string appId, string appSignature)  {

		Debug.Log ("GB: ChartboostPlugin init (appId: " + appId);
		if(initialized) return;

        MonoSingletonSelfGenerating<PluginObserverManager>.Instance.AddObserver(this);
		
		var gameObject = new GameObject("ChartboostManager");
		gameObject.AddComponent<Chartboost>();
		
		CBExternal.init(appId, appSignature);
		// The SDK delivers its messages to the object named here, so the one carrying the
		// Chartboost component must exist first.
		CBExternal.setGameObjectName(gameObject.name);
		
		// Caching both locations up front lets the first show call display without a load wait.
		Chartboost.cacheInterstitial(CBLocation.locationFromName("prestitial"));
		Chartboost.cacheInterstitial(CBLocation.locationFromName("interstitial"));
		

		Chartboost.didFailToLoadInterstitial += didFailToLoadInterstitialEvent;
		Chartboost.didDismissInterstitial += didDismissInterstitialEvent;
		Chartboost.didCloseInterstitial += didCloseInterstitialEvent;
		Chartboost.didClickInterstitial += didClickInterstitialEvent;
		Chartboost.didCacheInterstitial += didCacheInterstitialEvent;
		Chartboost.didDisplayInterstitial += didShowInterstitialEvent;
		
		Chartboost.didFailToLoadMoreApps += didFailToLoadMoreAppsEvent;
		Chartboost.didDismissMoreApps += didDismissMoreAppsEvent;
		Chartboost.didCloseMoreApps += didCloseMoreAppsEvent;
		Chartboost.didClickMoreApps += didClickMoreAppsEvent;
		Chartboost.didCacheMoreApps += didCacheMoreAppsEvent;
		Chartboost.didDisplayMoreApps += didShowMoreAppsEvent;

		initialized = true;
	}
	
	#region PluginObserver ------------------------
	
	
	public PluginObserverManager.ObserverType getType() {
		return PluginObserverManager.ObserverType.AdNetwork;
	}
	
    /// <summary>
    /// Starts true; any interstitial load failure sets it false, and nothing here sets it true
    /// again.
    /// </summary>
    private static bool _isWorking = true;

	public string pluginName() {
		return "Chartboost";
	}
	
	/// <summary>
	/// For example, an initialized plugin with no load failure gives "Plugin initialized. Adnetwork
	/// working correctly. ".
	/// </summary>
	public string errorMessage() {
		if (!isInitialized())
			return "Not initialized!";
		
		string result = "Plugin initialized. ";

		result += isWorking() ? "Adnetwork working correctly. " : "Not able to load ad network content. ";

		return result;
	}

    public bool isWorking()
    {
        return _isWorking;
    }
	
	public bool isInitialized() {
		return initialized;
	}
	
	#endregion ------------------------------------
	
	/////////////////////////////////////////////////////////////////////
	#region Chartboost delegates ------------------
	
	void didFailToLoadInterstitialEvent(CBLocation location, CBImpressionError error) {
		Debug.Log(string.Format("didFailToLoadInterstitialEvent: {0} at location {1}", error, location));
        _isWorking = false;
	}
	
	void didDismissInterstitialEvent(CBLocation location) {
		Debug.Log("didDismissInterstitialEvent: " + location);
	}
	
	void didCloseInterstitialEvent(CBLocation location) {
		Debug.Log("didCloseInterstitialEvent: " + location);
        // Runs on every interstitial close at either location, and the stored action is cleared
        // before it runs.
        if (callback != null)
        {
            Action pending = callback;
            callback = null;
            pending();
        }
    }
	
	void didClickInterstitialEvent(CBLocation location) {
		Debug.Log("didClickInterstitialEvent: " + location);
	}
	
	void didCacheInterstitialEvent(CBLocation location) {
		Debug.Log("didCacheInterstitialEvent: " + location);
	}
	
	void didShowInterstitialEvent(CBLocation location) {
		Debug.Log("didShowInterstitialEvent: " + location);
	}
	
	void didFailToLoadMoreAppsEvent(CBLocation location, CBImpressionError error) {
		Debug.Log(string.Format("didFailToLoadMoreAppsEvent: {0} at location {1}", error, location));
	}
	
	void didDismissMoreAppsEvent(CBLocation location) {
		Debug.Log("didDismissMoreAppsEvent");
	}
	
	void didCloseMoreAppsEvent(CBLocation location) {
		Debug.Log("didCloseMoreAppsEvent");
	}
	
	void didClickMoreAppsEvent(CBLocation location) {
		Debug.Log("didClickMoreAppsEvent");
	}
	
	void didCacheMoreAppsEvent(CBLocation location) {
		Debug.Log("didCacheMoreAppsEvent");
	}
	
	void didShowMoreAppsEvent(CBLocation location) {
		Debug.Log("didShowMoreAppsEvent");
	} 
	
	#endregion ------------------------------------
	/////////////////////////////////////////////////////////////////////
	
	
	///////////////////////////////////////////////////////////////////////////////////////////
	#region public static methods ------------------------------
	
	////////////////////////////////////////
	public static void showPrestitial() {
        if (!initialized) return;

		Debug.Log ("GB: ChartboostPlugin.showPrestitial -> initialized: " + initialized);
		showZone("prestitial");
	}
	
	
	public static void showPrestitial(Action callbackFunc) {
		
		if(!initialized) return;
		
		// The callback is stored after the show request and applies to whichever close event comes
		// next.
		showZone("prestitial");

		callback = callbackFunc;
	}
	
	
	////////////////////////////////////////
	public static void showInterstitial()
	{
        if (!initialized) return;
		showZone("interstitial");
	}
	
	
	public static void showInterstitial(Action callbackFunc) {

		if(!initialized) return;

		showZone("interstitial");

		callback = callbackFunc;
	}
	
	private static void showZone(string zone) {
		Debug.Log("GB: CBBinding.showInterstitial -> zone: " + zone);
		Chartboost.showInterstitial (CBLocation.locationFromName(zone));
	}
	
	#endregion ------------------------------------
	///////////////////////////////////////////////////////////////////////////////////////////
}
