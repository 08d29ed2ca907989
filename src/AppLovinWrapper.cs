/*
 * Wraps the AppLovin SDK for full-screen ads, rewarded videos and purchase tracking, keeping all
 * ad state in static fields shared by every instance. Init must run first: it registers the
 * GameObject that receives SDK callbacks, starts loading a rewarded video and an interstitial, and
 * restores the ad-cap window from PlayerPrefs. The SDK callbacks are forwarded into
 * InterstitialClicked, HiddenInterstitial and LoadFailed, which update the persisted ad count or
 * reload the video. Only transaction events reach AppLovin, sent as "iap" with the purchase
 * receipt.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class AppLovinWrapper : Tracker, PluginObserver {
	//---[Static Member Variables]-------------------------------------------
	private static bool initialized = false;
	/// <summary>
	/// Set on every ShowInterstitial call and cleared when a forced ad is hidden, so forced ads
	/// never count toward the cap.
	/// </summary>
	private static bool forcedInterstitial = false;
	private static bool videoRewardsAvailable = false;
	private static bool videoRewardDisplayed = false; // tracking rewarded ad VS interstitial ad
	/// <summary>
	/// Counts consecutive failed loads; it resets to zero only when VideoRewardsAvailable is set to
	/// true.
	/// </summary>
	private static int videoRetryCount = 0;
	/// <summary>
	/// Non-forced interstitials are refused while this moment is still in the future; it is
	/// persisted as text under adStartKey.
	/// </summary>
	private static DateTime adStartDate;
	private static int currentAdCount;
	private static readonly string adStartKey = "aplovin_adstartdate";
	private static readonly string adCountKey = "applovin_currentadcount";
	/// <summary>
	/// After adsCap counted interstitials, non-forced ads pause for daysWithoutAds days.
	/// </summary>
	private static readonly int adsCap = 3;
	private static readonly double daysWithoutAds = 1.0;
	private static int videoRetryCap = 10;//--number of times to continue trying to load when fail

	//---[Plugin Observer Methods]-------------------------------------------
	public PluginObserverManager.ObserverType getType() {
		return PluginObserverManager.ObserverType.TrackerAndAdNetwork;
	}
	
	public string pluginName() {
		return "AppLovin";
	}
	
	/// <summary>
	/// Builds a status string: only "Not initialized!" before Init, otherwise notes on preloaded
	/// video, event tracking and purchase validation.
	/// </summary>
	public string errorMessage() {
		if (!isInitialized()) {
			return "Not initialized!";
		}
		
		string error = "Plugin initialized. ";
		error += videoRewardsAvailable ? "Pre-loaded videos available. " : "No pre-loaded videos available. ";
		error += IsEventTrackingWorking ? "Event Tracking is working correctly. " : "Event Tracking is not being used. ";
		
		if (!PluginObserverManager.isPurchaseValidationWorking) {
			error += "Purchase validation not working. ";
		}
		
		return error;
	}
	
	public bool isWorking() {
		return videoRewardsAvailable && IsEventTrackingWorking;
	}
	
	public bool isInitialized() {
		return initialized;
	}
	
	//---[Event Tracking (Registered)]-------------------------------
	public override void trackEvent(string eventName, Dictionary<string, object> data) {
		// Only a transaction that carries a purchase reaches AppLovin; other events map to null
		// and nothing is sent.
		Dictionary<string, string> allParams = addParamsToTracker(eventName, ref data);
		string appLovinEvent = getAppLovinEvent(eventName);
		
		// IsEventTrackingWorking becomes true only after a send, so it reports whether any
		// purchase was tracked.
		if (appLovinEvent != null && allParams != null && allParams.Count > 0) {
			AppLovin.TrackEvent(appLovinEvent, allParams);
			IsEventTrackingWorking = true;
		}
	}
	
	private Dictionary<string, string> addParamsToTracker(string eventName, ref Dictionary<string, object> data) {
		Dictionary<string, string> allParams = new Dictionary<string, string>();
		if (eventName == Events.TRANSACTION) {
			// With no "Purchase_Info" entry, or one that is not a NativePurchase, the empty
			// dictionary stops the send in trackEvent.
			NativePurchase purchase = data.ContainsKey("Purchase_Info") ? data["Purchase_Info"] as NativePurchase : null;
			if (purchase == null) {
				return allParams;
			}
			const string CURRENCY = "usd";
			// The amount comes from the package price, and the currency is always reported as
			// "usd".
			allParams.Add("amount", PurchasesHandler.GetPriceByPackageId(purchase.Sku).ToString());
			allParams.Add("currency", CURRENCY);
			allParams.Add("receipt_data", purchase.OriginalJson);
			allParams.Add("receipt_data_signature", purchase.Signature);
		}
		return allParams;
	}
	
	private string getAppLovinEvent(string eventName) {
		if (eventName == Events.TRANSACTION) {
			return "iap";
		}
		return null;
	}
	
	public override void trackCharge(string quantity, Dictionary<string, object> data) {
		// Charges ignore quantity and are sent as transactions built from the data's purchase.
		trackEvent(Events.TRANSACTION, data);
	}
	
	//---[Event Tracking (Unregistered)]-------------------------------
	public void TrackValidatedPurchase(string quantity, Dictionary<string, object> data) {
		trackEvent(Events.TRANSACTION, data);
	}
	
	//[Not Implemented]-------------------------------
	public override void identify(string id) {}
	
	//[Not Implemented]-------------------------------
	public override void trackEvent(string eventName, string propertyName, string propertyValue) {}
	
	//[Not Implemented]-------------------------------
	public override void increment(string eventName, string eventValue) {}
	
	//[Not Implemented]-------------------------------
	public override void peopleIncrement(string eventName, string eventValue) {}
	
	//[Not Implemented]-------------------------------
	public override void peopleProperty(string propertyName, string propertyValue) {}
	
	//[Not Implemented]-------------------------------
	public override void superProperty(string propertyName, string propertyValue) {}
	
	//---[Static Video Handling]-------------------------------
	public static void Init(string callbackGameObject) {
		// A repeat call is ignored, so the listener and the saved counters are set up only once.
		if (initialized) {
			return;
		}
		
		Debug.Log("GB: AppLovinWrapper Init!");
		
		AppLovin.SetSdkKey(App.Config.APPLOVIN_SDK_KEY);
		AppLovin.InitializeSdk();

		// To receive whether or not an ad was viewed for incentivized videos, you need
		// your GameObject name. For example, if your GameObject is named "My Object",
		// you would pass "My Object" to setUnityAdListener.
		// This Game Object will receive callbacks from AppLovinListener.cs
		AppLovin.SetUnityAdListener(callbackGameObject);
		// The listener is set first so that load results are delivered to the callback object.
		LoadNextVideo();
		
		if (!AppLovin.HasPreloadedInterstitial()) {
			AppLovin.PreloadInterstitial();
		}
		// An empty stored value means no window has been saved yet, so the start date becomes now
		// and non-forced ads are allowed at once.
		string storedAdStartDate = PlayerPrefs.GetString(adStartKey, string.Empty);
		if (storedAdStartDate.Equals(string.Empty)) {
			// first time running
			adStartDate = DateTime.UtcNow;
			PlayerPrefs.SetString(adStartKey, adStartDate.ToString());
		} else {
			// run with last stored standard for non init ads
			try {
				adStartDate = Convert.ToDateTime(storedAdStartDate);
			} catch (FormatException) {
				// Stored text that cannot be parsed resets the window to now and overwrites the
				// saved value.
				adStartDate = DateTime.UtcNow;
				PlayerPrefs.SetString(adStartKey, adStartDate.ToString());
			}
		}
		currentAdCount = PlayerPrefs.GetInt(adCountKey, 0);

		initialized = true;
	}

    public static bool VideoRewardsAvailable
    {
        get
        {
            return videoRewardsAvailable;
        }
        set
        {
            videoRewardsAvailable = value;
            if (videoRewardsAvailable)
            {
                // A successful load gives LoadFailed a fresh budget of videoRetryCap retries.
                videoRetryCount = 0;
            }
        }
    }
    
    public static bool ShowInterstitial(bool forcedInterstitial) {
		AppLovinWrapper.forcedInterstitial = forcedInterstitial;
		if (!forcedInterstitial) {
			// Example: if the cap pushed adStartDate to tomorrow, Compare returns a positive value
			// and the ad is refused with false.
			if (DateTime.Compare(adStartDate, DateTime.UtcNow) > 0) {
				// currently not ready
				return false;
			}
		} else {
			Debug.Log("CS - AppLovinWrapper.ShowInterstitial. Calling native...");
		}
		AppLovin.ShowInterstitial();
		return true;
	}

	public static void InterstitialClicked() {
		if (videoRewardDisplayed) {
			return;
		}
		if (forcedInterstitial) {
			// forced, don't do anything 
			return;
		}

		// A click on a counted interstitial sets the saved ad count back to zero.
		currentAdCount = 0;
		PlayerPrefs.SetInt(adCountKey, currentAdCount);
	}

	public static void HiddenInterstitial() {
		// Hiding a rewarded video only starts the next load and leaves the cap untouched;
		// LoadNextVideo also clears this flag.
		if (videoRewardDisplayed) {
			// when the video ends, no ads are loaded and pref counts are not updated.
			// call to load the next video or interstitials
			LoadNextVideo();
			return;
		} else if (forcedInterstitial){
			// if this was a forced interstitial, don't count it toward the ads cap
			forcedInterstitial = false;
			return;
		}
		currentAdCount++;
		// Example: with the count at 2, hiding a third counted ad makes it 3, so ads pause for one
		// day and the count restarts at 0.
		if (currentAdCount >= adsCap) {
			// if ad count cap is reached, add 1 day to the start date
			adStartDate = DateTime.UtcNow.AddDays(daysWithoutAds);
			PlayerPrefs.SetString(adStartKey, adStartDate.ToString());
			currentAdCount = 0;
		}
		PlayerPrefs.SetInt(adCountKey, currentAdCount);
	}

	public static void LoadFailed() {
        // After 10 failures in a row, further failures only log a warning until a successful load
        // resets the counter.
        if (videoRetryCount >= videoRetryCap)
        {
            Debug.LogWarning("[AppLovinWrapper.cs] Interstital Ad Load Failed. Check Applovin Dashboard or the Device's connection");
            return; // don't retry
        }
        else
        {
            videoRetryCount++;
        }
		LoadNextVideo();
	}

	//called not from native but from c# methods (when, for ex, video player closes)
	public static void RewardVideo(string evt, Action callback = null) {

		// The callback runs before availability is cleared and the next video is requested.
		if (callback != null) {
			callback();
		}
		VideoRewardsAvailable = false;
		LoadNextVideo();
	}
	/// <summary>
	/// Loads the next video to the native device.
	/// </summary>
	public static void LoadNextVideo() {
		// Clearing the flag makes the next hidden ad count as an interstitial unless
		// ShowIncentivizedVideoAd sets it again.
		videoRewardDisplayed = false;

		AppLovin.LoadRewardedInterstitial();
	}
	
	/// <summary>
	/// Shows the Incentivized video ad.
	/// </summary>
	public static void ShowIncentivizedVideoAd() {
		// Marks the video as shown and unavailable before showing it, so HiddenInterstitial
		// reloads a video instead of counting an interstitial.
		videoRewardDisplayed = true;
		VideoRewardsAvailable = false;
		AppLovin.ShowRewardedInterstitial();
	}
}
