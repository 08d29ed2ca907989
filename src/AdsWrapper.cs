/*
 * Decides whether and where to show full-screen ads. AdsWrapper keeps an ordered list of filter
 * predicates for each ad context and runs it through RunFilters. When a list passes, it picks an
 * ad network from the forcing flags, the screen layout or a weighted random draw, then calls the
 * Chartboost or AppLovin plugin. Settings come from a JSON string stored under the "ad_display"
 * PlayerPrefs key and are read by ReadKnobs through Init. Init must run before any ad is shown,
 * because Available checks the initialized flag and only the knob readers fill the network
 * weights. AppLovin event strings arrive through processApplovinEvent, the Amazon classes wrap an
 * Android Java plugin and relay string callbacks to static delegates, and AmazonAnalytics forwards
 * purchase events.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using MiniJSON;
using pririto.storage;

/// <summary>
/// This is our ads wrapper class. On this class you'll find ads that work for the mobile platform. Android & iOS.
/// </summary>
public class AdsWrapper
{
	/// <summary>
	/// Debug overrides. hackAds makes ShowInterstitial ignore its filters, and the two forcing
	/// flags make GetAdNetworkForCurrentState skip the weighted draw.
	/// </summary>
	private static bool hackVideoAds = false;
	private static bool hackAds = false;
	private static bool chartboostOnly = false;
	private static bool applovinOnly = false;
	
	private static bool showVideoPopup = true;
	
	/// <summary>
	/// RunFilters runs each list in order and stops at the first predicate that returns false.
	/// Later filters run only when all earlier ones pass, which matters for GamesPlayedFilter
	/// because it changes state.
	/// </summary>
	private static List<Func<bool>> ActiveInterstitialFilters = new List<Func<bool>>
	{
		IsFeatureUnlockedFilter,
		NoAdsPurchasedFilter,
		IsPurchaserFilter,
	};

	private static List<Func<bool>> ShowRemoveAdsFilters = new List<Func<bool>>
	{
		NoAdsPurchasedFilter,
		IsPurchaserFilter,
	};

	private static List<Func<bool>> ActivePrestitialFilters = new List<Func<bool>>
	{
		NoAdsPurchasedFilter,
		LevelThreeFilter,
		ShowPrestitialToPurchaserFilter
	};

	private static List<Func<bool>> OOCInterstitialFilters = new List<Func<bool>>
	{
		NoAdsPurchasedFilter,
		IsPurchaserFilter,
	};
	
	/// <summary>
	/// GamesPlayedFilter sits after the eligibility checks, so the counter advances only for
	/// players who are otherwise eligible. The two filters after it always return true.
	/// </summary>
	private static List<Func<bool>> MainGameLoopInterstitialFilters = new List<Func<bool>>
	{
		IsFeatureUnlockedFilter,
		NoAdsPurchasedFilter,
		IsPurchaserFilter,
		GamesPlayedFilter,
		SlotsInGameInterstitialsFilters,
		SlotsCanShowIngameInterstitialFilter
	};

	

	
    /// <summary>
    /// Init sets this even when ReadKnobs reports failure; Available and VideoRewardsAvailable read
    /// it.
    /// </summary>
    public static bool initialized = false;

    /// <summary>
    /// Every ReadKnobs call overwrites both flags, either from the stored knobs or from the
    /// defaults.
    /// </summary>
    public static bool prestitialEnabled = false;
    public static bool showPrestitialToPurchaser = false;

	/// <summary>
	/// Holds the method name of the first failing filter from the latest RunFilters call, or a pass
	/// message. LastFilterRan exposes it for diagnosis.
	/// </summary>
	private static string lastFilterRunWas = string.Empty;
	
	private static InterstitialContext currentContext;
	
    // We count session (game loops - games loaded) to know how many loops we should push ads out.
    public static int gamesPlayed = 0;

    // By default we show an ad every X games. This value is set by knobs.
    private static int gamesToShowAds = 5;
	
	/// <summary>
	/// Cleared when FTUXWatchingVideoApplied is set to true; otherwise changed only through
	/// ReadyToGuaranteeAWin.
	/// </summary>
	private static bool _guaranteeAWin = false;

	/// <summary>
	/// Keys are "net1_weight" (Chartboost) and "net2_weight" (AppLovin). Both knob readers rebuild
	/// the dictionary from scratch, and GetAdNetworkForCurrentState indexes both keys directly.
	/// </summary>
	private static Dictionary<string, int> weightsForAdNetworks = new Dictionary<string, int>();

	public static bool HackVideoAds
	{
		get { return hackVideoAds; }
	}
	
	/// <summary>
	/// Forcing one network clears the other, so these methods keep at most one forced at a time.
	/// </summary>
	public static void ForceApplovinOnly()
	{
		applovinOnly = true;
		chartboostOnly = false;
	}
	
	public static void ForceChartboostOnly()
	{
		applovinOnly = false;
		chartboostOnly = true;
	}
	
	public static void ForceVideoAdsToShow()
	{
		hackVideoAds = true;
	}
	
	public static void ForceAdsToShow()
	{
		hackAds = true;
	}
	
	public static void RestoreVideoAdsLogic()
	{
		hackVideoAds = false;
	}
	public static void RestoreAdsLogic()
	{
		hackAds = false;
	}
	
	public static void RestoreChartboostLogic()
	{
		chartboostOnly = false;
	}
	
	public static void RestoreApplovinLogic()
	{
		applovinOnly = false;
	}
	
	public static bool ChartboostForced()
	{
		return chartboostOnly;
	}
	
	public static bool ApplovinForced()
	{
		return applovinOnly;
	}
	
	public static bool AdsHacked()
	{
		return hackAds;
	}

	public static bool VideoAdsHacked()
	{
		return hackVideoAds;
	}
	
	public static bool ShowVideoPopup
	{
		get { return showVideoPopup; }
		set { showVideoPopup = value; }
	}

	
	public static string LastFilterRan
	{
		get { return lastFilterRunWas; }
	}
	
	public static bool SlotsCanShowIngameInterstitialFilter()
	{
		return true;
	}

	public static bool SlotsInGameInterstitialsFilters()
	{
		return true;
	}

	/// <summary>
	/// Advances the shared counter modulo GamesToShowInterstitials and passes only when it wraps to
	/// 0. With the default of 5, successive calls leave 1, 2, 3, 4, then 0, so every fifth call
	/// passes. A knob value of 0 makes the modulo throw DivideByZeroException.
	/// </summary>
	private static bool GamesPlayedFilter()
	{
		// reset gamesPlayed if we're at the max
		gamesPlayed = (gamesPlayed + 1) % GamesToShowInterstitials;
		return gamesPlayed == 0;
		
	}

	private static bool IsPurchaserFilter()
	{
		return !IsPurchaser();
	}

	/// <summary>
	/// Fails when either the stored PlayerPrefs value or the player's no_ads field is above 1. A
	/// missing "player_no_ads" key reads as 3, so it also fails.
	/// </summary>
	private static bool NoAdsPurchasedFilter()
	{
		if(PlayerPrefs.GetInt("player_no_ads", 3) > 1)
		{
			return false;
		}
		if(App.Player.no_ads > 1)
		{
			return false;
		}
		
		return true;
	}

	/// <summary>
	/// The minimum level defaults to 1. It is replaced by the "ADS" feature's unlockLevel when both
	/// a FeatureLocker instance and that feature exist. Example: unlockLevel 4 with player level 3
	/// fails.
	/// </summary>
	private static bool IsFeatureUnlockedFilter()
	{
		int featureMinimumLevel = 1;
		
		if(FeatureLocker.Instance != null)
		{
			FeatureLocker.LockedFeature feature = FeatureLocker.Instance.GetFeatureFromName("ADS");
			if(feature != null)
			{
				featureMinimumLevel = feature.unlockLevel;
			}
		}

		return App.Player.level >= featureMinimumLevel;
	}

	private static bool LevelThreeFilter()
	{
		return App.Player.level >= 3;
	}

	/// <summary>
	/// Everyone passes when showPrestitialToPurchaser is set. Otherwise the expression reduces to
	/// TotalPurchase &lt;= 0, so only players with no purchases pass.
	/// </summary>
	private static bool ShowPrestitialToPurchaserFilter()
	{
		if(showPrestitialToPurchaser)
		{
			return true;
		}

		return !(App.Player.TotalPurchase > 0 && !showPrestitialToPurchaser);
	}

	/// <summary>
	/// Initializes the ads wrapper.
	/// </summary>
	public static void Init()
    {
        // A failure is logged but initialization still completes. On its exception path ReadKnobs
        // has already loaded the defaults, so the weights are always filled.
        if(!ReadKnobs())
        {
            D.LogClientError("GB: AdsWrapper. There was an error initializing the AdsWrapper, check the log.");
        }

        initialized = true;
    }

    /// <summary>
    /// Update this instance.
    /// </summary>
    public static void Update()
    {
		// Calls Init again, so each call reparses the stored knobs and resets the weights, the
		// prestitial flags and gamesToShowAds.
		Init();
    }

    /// <summary>
    /// Interstitials the ads enabled.
    /// </summary>
    /// <returns><c>true</c>, if ads enabled was interstitialed, <c>false</c> otherwise.</returns>
    public static bool InterstitialAdsEnabled()
    {
        // Uses the same list ShowInterstitial uses for EXTERNAL_FEATURE but only reports the
        // result. It shows nothing, skips the initialization check and still updates
        // lastFilterRunWas.
        return RunFilters(ActiveInterstitialFilters);
    }

    /// <summary>
    /// Interstitials the O O C enabled.
    /// </summary>
    /// <returns><c>true</c>, if O O C enabled was interstitialed, <c>false</c> otherwise.</returns>
    public static bool InterstitialOOCEnabled()
    {
        return RunFilters(OOCInterstitialFilters);
    } 

    /// <summary>
    /// Determines whether this instance is purchaser.
    /// </summary>
    /// <returns><c>true</c> if this instance is purchaser; otherwise, <c>false</c>.</returns>
    public static bool IsPurchaser()
    {
        // A missing player counts as a purchaser, which makes IsPurchaserFilter and
        // VideoRewardsAvailable block ads. A purchaser is anyone with a purchase total above 0 or
        // a no_ads value above 1.
        if(App.Player == null)
         return true;

        bool isPurchaser =  App.Player.TotalPurchase > 0 || App.Player.no_ads > 1;

        return isPurchaser;
    }

    /// <summary>
    /// Shows the ingame interstitial.
    /// </summary>
    public static void ShowIngameInterstitial()
    {     
        
		// Exceptions from filtering or the ad plugins are caught and logged with their stack trace
		// so the caller continues. The shown/not-shown result is discarded.
		try
		{
	        bool showed = (ShowInterstitial(InterstitialContext.MAIN_LOOP));
        }
		catch(Exception e)
		{
			D.LogClientError("Error: SlotsEngine.showAds() was called but there was some catastrophic error " + e.StackTrace);
		}
    }

    /// <summary>
    /// Shows the interstitial.
    /// </summary>
	public static bool ShowInterstitial(InterstitialContext interstitialContext = InterstitialContext.EXTERNAL_FEATURE)
    {
        // Before Init this returns false and leaves currentContext and the filters untouched.
        if(!Available())
        {
            return false;
        }
		
		currentContext = interstitialContext;
		
		bool canShow = true;
		
		// A context value not matched here leaves canShow true, so it skips filtering.
		switch(interstitialContext)
		{
			case InterstitialContext.EXTERNAL_FEATURE:
				canShow = RunFilters(ActiveInterstitialFilters);
				break;
			case InterstitialContext.MAIN_LOOP:
				canShow = RunFilters(MainGameLoopInterstitialFilters);
				break;
			case InterstitialContext.OOCFLOW:
				canShow = RunFilters(OOCInterstitialFilters);
				break;
		}
		
		//NOTE: Useful to pass on filtering.
        if(hackAds)
        {
        	// hackAds overrides a failed filter run but not the Available check above.
        	canShow = true;
        }
		
		if(canShow)
		{
        	ShowMeAnAd();
		}
		
        // Reports whether the filters allowed an ad, not whether one appeared. ShowMeAnAd can
        // still return without showing when both network weights are 0.
        return canShow;
    }

    /// <summary>
    /// Shows the prestitial.
    /// </summary>
    public static void ShowPrestitial()
    {
		// Prestitials need the knob-enabled flag as well as initialization, and no debug override
		// applies here.
		if(!prestitialEnabled || !Available())
		{
			return;
		}

        bool canShow = RunFilters(ActivePrestitialFilters);

        if(canShow)
        {
            ShowMeAnAd(TypesOfAds.PRESTITIAL);
        }
    }

    /// <summary>
    /// Determines whether this instance can show ads.
    /// </summary>
    /// <returns><c>true</c> if this instance can show ads; otherwise, <c>false</c>.</returns>
    public static bool CanShowAds()
    {
        // This list leaves out the level and games-played checks. It answers whether the player
        // receives ads at all and never advances the counter.
        return RunFilters(ShowRemoveAdsFilters);
    }

    /// <summary>
    /// Gets the games to show interstitials.
    /// </summary>
    /// <value>The games to show interstitials.</value>
    public static int GamesToShowInterstitials
    {
        get { return gamesToShowAds; }
    }
    
    /// <summary>
    /// Short-circuits on the first false predicate and records its method name. An empty list
    /// returns true.
    /// </summary>
    private static bool RunFilters(List<Func<bool>> filtersToRun)
    {
    	foreach(Func<bool> f in filtersToRun)
    	{
    		if(!f())
    		{
                lastFilterRunWas = f.Method.Name;
                
				return false;
    		}
    	}

        lastFilterRunWas = "All filters passed. If you're not getting ads, the error is somewhere else";
		return true;
    }

    /// <summary>
    /// Shows the ad.
    /// </summary>
    private static void ShowMeAnAd(TypesOfAds typeOfAd = TypesOfAds.INTERSTITIAL)
    {
    	// Prestitials always go through Chartboost, whatever the weights or forcing flags say.
    	if(typeOfAd == TypesOfAds.PRESTITIAL)
    	{
    		ChartboostPlugin.showPrestitial();
			App.Player.AdsCount++;
    	}
    	else if(typeOfAd == TypesOfAds.INTERSTITIAL)
    	{
    		AdNetwork adNetworkToInitialize = GetAdNetworkForCurrentState();
    		// Returning here skips both the AdsCount increment and SaveState, so a no-network
    		// outcome leaves player data unchanged.
    		if(adNetworkToInitialize == AdNetwork.No_Ads)
    		{
				return; 
    		}
			
			App.Player.AdsCount++;
    		
			switch(adNetworkToInitialize)
			{
				case AdNetwork.Chartboost:
					ChartboostPlugin.showInterstitial();
					break;
				
				case AdNetwork.Applovin:
					AppLovinWrapper.ShowInterstitial(true);
					break;
			}
    	}
        
		// Persists the AdsCount increment from either branch.
		App.Player.SaveState();
    }

    /// <summary>
    /// Initializes the ad network.
    /// </summary>
    /// <param name="adNetwork">Ad network.</param>
    private static void InitializeAdNetwork(AdNetwork adNetwork)
    {
        // Looks up the AdsComponent on App and initializes the chosen network only when its
        // initialized flag is false, so repeated calls do not initialize it twice.
        AdsComponent adsComponent = App.GetComponent(typeof(AdsComponent)) as AdsComponent;

        switch(adNetwork)
        {
            case AdNetwork.Chartboost:
                if(!adsComponent.ChartboostInitialized)
                {
                    adsComponent.InitializeChartboost();
                }
                break;

            case AdNetwork.Applovin:
                if(!adsComponent.AppLovinInitialized)
                {
                    adsComponent.InitializeAppLovin();
                }
                break;
        }
    }
	
	public static bool ReadyToGuaranteeAWin
	{
		get{ return _guaranteeAWin; }
		set{ _guaranteeAWin = value; }
	}
	
	/// <summary>
	/// The getter reads a persisted flag. The setter acts only on true: it clears the
	/// guaranteed-win flag and saves the PlayerPrefs entry. Assigning false does nothing, so this
	/// property cannot reset the flag.
	/// </summary>
	public static bool FTUXWatchingVideoApplied
	{
		get{ return PlayerPrefs.GetInt("ftux_video_ad", 0) > 0; }
		set
		{ 
			if(value)
			{
				_guaranteeAWin = false;
				PlayerPrefs.SetInt("ftux_video_ad",1);
				PlayerPrefs.Save();
			}
		}
	}
	
	private static Action rewardedVideosCallback = null;
	
	public static Action RewardedVideosCallback
	{
		get{ return rewardedVideosCallback; }
		set{ rewardedVideosCallback = value; }
	}
    
    public static int videoRewardsCount = 0;
	private static int totalVideoRewardNetworks = 1;
	
	/// <summary>
	/// Requires initialization and non-purchaser status before checking the AppLovin readiness
	/// flag, which processApplovinEvent sets and clears.
	/// </summary>
	public static bool VideoRewardsAvailable()
	{
		if(!initialized || IsPurchaser())
		{
			return false;
		}
		
		return AppLovinWrapper.VideoRewardsAvailable;
	}
	
	public static bool ShowingIAPWindow{
		set;
		get;
	}
	
	public static bool ShowingVideoAd{
		set;
		get;
	}
	
    public static void ShowVideoRewards()
    {
		// Marks the video as showing before asking AppLovin to play it.
		ShowingVideoAd = true;
		AppLovinWrapper.ShowIncentivizedVideoAd();
    }
    
    private static void IncrementVideoNetworkCounter()
    {
        if(!Available())
        {
            return;
        }

        // With totalVideoRewardNetworks at 1, (n + 1) % 1 is always 0, so the counter stays at 0.
        videoRewardsCount = (videoRewardsCount + 1) % totalVideoRewardNetworks;
    }
    
    private static bool Available()
    {
        if(!initialized)
        {
            return false;    
        }

        return true;
    }
    
    /// <summary>
    /// Each event string is checked independently by exact match, except REWARDAPPROVEDINFO, which
    /// is matched as a substring and has an empty body. A null evt passes the Equals checks but
    /// throws at the Contains call.
    /// </summary>
    public static void processApplovinEvent(string evt)
    {
        if(string.Equals(evt,"LOADEDREWARDED"))
        {
            Debug.Log("GB: VideoRewardsAvailable");
            AppLovinWrapper.VideoRewardsAvailable = true;
        }

        if(string.Equals(evt,"LOADREWARDEDFAILED"))
        {
            Debug.Log("GB: VideoRewards NOT! Available");
            AppLovinWrapper.VideoRewardsAvailable = false;
        }

        if(string.Equals(evt,"CLICKED"))
        {
			AppLovinWrapper.InterstitialClicked();
        }

        if(string.Equals(evt,"LOADFAILED"))
        {
			AppLovinWrapper.LoadFailed();
        }

        if(string.Equals(evt,"HIDDENINTER"))
        {
            AppLovinWrapper.HiddenInterstitial();
			// HIDDENINTER also posts "OnVideoFinished" with a null sender to the default
			// notification center.
			NotificationCenter.DefaultCenter.PostNotification(null, "OnVideoFinished");
        }

        if(evt.Contains("REWARDAPPROVEDINFO"))
        {
           
        }

        if(string.Equals(evt, "REWARDOVERQUOTA") || string.Equals(evt, "REWARDREJECTED") || string.Equals(evt, "REWARDTIMEOUT"))
        {
            // A rejected, timed-out or over-quota reward triggers loading the next video.
            AppLovinWrapper.LoadNextVideo();
        }

    }

	
    /// <summary>
    /// Reads the knobs.
    /// </summary>
    /// <returns><c>true</c>, if knobs was read, <c>false</c> otherwise.</returns>
    private static bool ReadKnobs()
    {
        // Starting from an empty dictionary keeps the Add calls below from hitting duplicate keys
        // when knobs are read again.
        weightsForAdNetworks = new Dictionary<string, int>();

        // A missing key yields "{}", which parses to an empty dictionary and takes the defaults
        // branch.
        JsonDictionary json = new JsonDictionary(Json.Deserialize(PlayerPrefs.GetString("ad_display", "{}")) as IDictionary);
		
        if(json.getData().Keys.Count > 0)
        {
            try
            {
                prestitialEnabled = json.getBool("kindle_prestitial_enabled");
                showPrestitialToPurchaser = json.getBool("kindle_show_prestitial_to_purchaser");

                // A missing per-network weight reads as 0, and if both are 0
                // GetAdNetworkForCurrentState returns No_Ads. The fallback for games-to-show here
                // is 40, while ReadDefaultKnobsValues uses 5.
                weightsForAdNetworks.Add("net1_weight", json.getJsonDictionary("kindle_network_weights").getInt("chartboost",0));
                weightsForAdNetworks.Add("net2_weight", json.getJsonDictionary("kindle_network_weights").getInt("applovin",0));
                
                gamesToShowAds = json.getInt("kindle_games_to_show",40);
                return true;
            }
            catch(Exception e)
            {
                D.LogClientError("AdsWrapper. Error reading knobs from server: " + e.Message + " :: " + e.StackTrace);
                // Any exception discards the partly read values by reloading the defaults, which
                // also rebuild the weights dictionary.
                ReadDefaultKnobsValues();
                return false;
            }
        }
        else
        {
            return ReadDefaultKnobsValues();
        }
    }

    /// <summary>
    /// Gets the type of the next ad network.
    /// </summary>
    /// <returns>The next ad network type.</returns>
    private static AdNetwork GetAdNetworkForCurrentState()
    {
		// Test here all the limiters
		if(UISavedLayoutsManager.currentLayoutType == UISavedLayoutType.Portrait)
		{
			// Portrait layout always gets AppLovin, ahead of both forcing flags and the weights.
			return AdNetwork.Applovin;	
		}
		
		if(AdsWrapper.chartboostOnly)
		{
			return AdNetwork.Chartboost;
		}
		
		if(AdsWrapper.applovinOnly)
		{
			return AdNetwork.Applovin;
		}
		
        // Both weight keys exist once ReadKnobs or ReadDefaultKnobsValues has run; callers reach
        // this only after the Available check.
        int totalWeight = weightsForAdNetworks["net1_weight"] + weightsForAdNetworks["net2_weight"];

        if(totalWeight == 0)
        {
            return AdNetwork.No_Ads;
        }

        // Integer Random.Range excludes its upper bound, so rand lies in 1..totalWeight. With the
        // default weights 1 and 9, rand 1 picks Chartboost and 2 to 10 pick AppLovin, a 1-in-10
        // chance for Chartboost.
        int rand = UnityEngine.Random.Range(1, totalWeight + 1);

        if(rand <= weightsForAdNetworks["net1_weight"])
        {
            return AdNetwork.Chartboost;
        }
		
		return AdNetwork.Applovin;
    }

    /// <summary>
    /// Reads the default knobs values.
    /// </summary>
    /// <returns><c>true</c>, if default knobs values was read, <c>false</c> otherwise.</returns>
	private static bool ReadDefaultKnobsValues()
	{
        // These defaults apply when no knobs are stored or parsing fails: prestitials on but
        // withheld from purchasers, an interstitial every 5 games, and network weights 1 and 9.
        weightsForAdNetworks = new Dictionary<string, int>();

        prestitialEnabled = true;
        showPrestitialToPurchaser = false;
        gamesToShowAds = 5;
        weightsForAdNetworks.Add("net1_weight", 1);
        weightsForAdNetworks.Add("net2_weight", 9);

		return true;
	}
}

/// <summary>
/// Each handler forwards its string to the matching static delegate. Invoking a delegate that
/// nothing has assigned throws NullReferenceException.
/// </summary>
public class AmazonAdListener : MonoBehaviour
{
	public static Action<string> BannerAdLoaded;
	public static Action<string> BannerFailedToLoadAd;
	public static Action<string> BannerAdExpanded;
	public static Action<string> BannerAdCollapsed;
	public static Action<string> BannerAdDismissed;
	public static Action<string> InterstitialFailedToLoadAd;
	public static Action<string> InterstitialAdExpanded;
	public static Action<string> InterstitialAdCollapsed;
	public static Action<string> InterstitialAdDismissed;
	public static Action<string> InterstitialAdLoaded;
	
	
	
	public void onBannerAdLoaded(string message) 
	{
		BannerAdLoaded(message);	
    }

	public void onBannerAdFailedToLoad(string message) 
	{
		BannerFailedToLoadAd(message);
	}
	
	public void onInterstitialAdFailedToLoad(string message) 
	{
		InterstitialFailedToLoadAd(message);
	}
	
	public void onBannerAdExpanded(string message) 
	{
		BannerAdExpanded(message);
    }
	
	public void onBannerAdCollapsed(string message) 
	{
		BannerAdCollapsed(message);
    }
	
	public void onBannerAdDismissed(string message) 
	{
		BannerAdDismissed(message);
    }
	
	public void onInterstitialAdExpanded(string message) 
	{
		InterstitialAdExpanded(message);
    }
	
	public void onInterstitialAdCollapsed(string message) 
	{
		InterstitialAdCollapsed(message);
    }
	
	public void onInterstitialAdLoaded(string message) 
	{
		InterstitialAdLoaded(message);
    }
	
	public void onInterstitialAdDismissed(string message) 
	{
		InterstitialAdDismissed(message);
	}
}

public class AmazonAds : MonoBehaviour {
	
    /// <summary>
    /// All static methods share this reference. init must run first, because every other method
    /// calls plugin directly.
    /// </summary>
    static AndroidJavaClass plugin;
    static AndroidJavaClass unityPlayer;
    static AndroidJavaObject activity;
	
	/// <summary>
	/// Values start at 1 and are sent to the Java plugin as integers, so reordering members changes
	/// what the plugin receives.
	/// </summary>
	public enum SCREENPOS {
		TOP_LEFT = 1,
		CENTER_LEFT,
		BOTTOM_LEFT,
		TOP_CENTER,
		CENTER,
		BOTTOM_CENTER,
		TOP_RIGHT,
		CENTER_RIGHT,
		BOTTOM_RIGHT,
		CUSTOM
	};
	
	public enum ADSIZE {
		SIZE_1024x50 = 1,
		SIZE_300x250,
		SIZE_300x50,
		SIZE_320x50,
		SIZE_600x90,
		SIZE_728x90,
		SIZE_AUTO
	}

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

	public static void init(string KEY, bool enableLogging, bool enableTesting, bool enableGeoLocation) {
		
		plugin = new AndroidJavaClass("com.amazon.unity.AmazonMobileAdsPlugin.AmazonAds");
        unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");

        // Sends the key, a fixed "AMAZON_ADS" tag, the current Unity activity and the three flags
        // to the plugin's initialize method.
        plugin.CallStatic("initialize", new object[]{KEY, "AMAZON_ADS", activity, enableLogging, enableTesting, enableGeoLocation});
		
	}
	
	public static void showBannerAd(ADSIZE adsize, SCREENPOS position, float x, float y, int timeOut) {
		
		// Any existing ad is removed before the new banner is requested, and x and y are truncated
		// to integers. The overload without coordinates sends 0, 0.
		removeAds();
        plugin.CallStatic("showBannerAd", new object[]{(int)adsize, (int)position, (int)x, (int)y, timeOut});
		
	}
	
	public static void showBannerAd(ADSIZE adsize, SCREENPOS position, int timeOut) {
		
		removeAds();
        plugin.CallStatic("showBannerAd", new object[]{(int)adsize, (int)position, 0,0, timeOut});
		
	}
	
	public static void loadInterstitialAd(int timeOut) {
		Debug.Log("GB: AmazonAds loadInterstitialAd [native call]!");
        plugin.CallStatic("loadInterstitialAd", new object[]{timeOut});
		
	}
	
	public static void showInterstitialAd() {
		
		Debug.Log("GB: AmazonAds showInterstitialAd! [native call]");
        
		plugin.CallStatic("showInterstitialAd", new object[]{});
		
	}
	
	public static void removeAds() {
		
        plugin.CallStatic("removeAds", new object[]{});
		
	}
	
	public static void setAge(int age) {
		
        plugin.CallStatic("setAge", new object[]{age});
		
	}
	
	public static void setAdvancedOption(string Key, string Value) {
		
        plugin.CallStatic("setAdvancedOption", new object[]{Key, Value});
		
	}
	
	public static bool isLoading() {
		
        return plugin.CallStatic<bool>("isLoading", new object[]{});
		
	}
	
	public static bool isShowing() {
		
        return plugin.CallStatic<bool>("isShowing", new object[]{});
		
	}
	
	public static int getTimeOut() {
		
        return plugin.CallStatic<int>("getTimeOut", new object[]{});
		
	}
	
	public static void setFloorPrice(long floorPrice) {
		
		plugin.CallStatic("setFloorPrice", new object[]{floorPrice});
		
	}
	
	public static void collapseBannerAd() {
		
        plugin.CallStatic("collapseBannerAd", new object[]{});
		
	}
	
}

public class AmazonAdsPlugin : MonoBehaviour
{
    public static int timeout = 20000;
    private static bool initialized;

    private static AmazonAdsPlugin _instance;
    /// <summary>
    /// Creates a GameObject carrying this component on first access, and Awake then keeps it across
    /// scene loads.
    /// </summary>
    public static AmazonAdsPlugin Instance
    {
        get
        {
            if(_instance == null)
            {
                GameObject go2 = new GameObject("AmazonAdsPlugin");
                _instance = go2.AddComponent<AmazonAdsPlugin>();
            }
            return _instance;
        }
    }

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    public void init(string KEY, bool enableLogging, bool enableTesting, bool enableGeoLocation)
    {
        // After initializing, it starts loading the first interstitial so one can be ready for
        // ShowInterstitial.
        AmazonAds.init(KEY, enableLogging, enableTesting, enableGeoLocation);

        initialized = true;
        AmazonAds.loadInterstitialAd(timeout);
        Debug.Log("GB: AmazonAds init!");
    }

    public void ShowInterstitial()
    {
        // Before init this does nothing. After showing, it immediately requests the next
        // interstitial with the shared timeout.
        if(initialized)
        {
            Debug.Log("GB: AmazonAds showInterstitialAd!");
            AmazonAds.showInterstitialAd();
            AmazonAds.loadInterstitialAd(timeout);
        }
    }

    public bool isLoading()
    {
        // Before init this returns false instead of calling into the plugin.
        if(initialized)
        {
            return AmazonAds.isLoading();
        }
        return false;
    }

    public bool isShowing()
    {
        if(initialized)
        {
            return AmazonAds.isShowing();
        }
        return false;
    }
}

public class AmazonAnalytics : Tracker
{
    private static AndroidJavaObject plugin;

    public override void trackEvent(string eventName, Dictionary<string, object> data)
    {
        Log("AmazonAnalytics: Tracking " + eventName);

        // Only REAL_PURCHASE events are forwarded; other event names are logged and dropped.
        if(eventName != Events.REAL_PURCHASE)
        {
            Debug.Log("Amazon Analytics only logs purchases");
            return;
        }

        // The "as" casts give null when a value is not a string, and a missing key throws from the
        // indexer.
        string purchaseInformation = data["Item Purchased"] as string;
        string mount =  data["Dollars Spent"] as string;

        //Device id + _ + bundle + current game version as string.
        string transactionId = DeviceIdPlugin.GetDeviceId() + "_" + DeviceIdPlugin.GetClientVersion() + "_" + DateTime.UtcNow;

        if(Application.platform == RuntimePlatform.Android)
        {
            // On Android the plugin instance is fetched on every call, and nothing is sent if its
            // "instance" method returns null. On iPhone the branch is empty.
            AndroidJavaClass unityPlayerClass = new AndroidJavaClass("com.pririto.plugins.AmazonAnalytics");

            plugin = unityPlayerClass.CallStatic<AndroidJavaObject>("instance");

            if(plugin == null)
            {
                return;
            }

            string methodToUse = "trackGoogleCharge";
			//Note this is set for amazon
			methodToUse = "trackAmazonCharge";

            // The first method name is replaced before use, so the item and amount go to
            // trackAmazonCharge.
            plugin.Call(methodToUse,
                             purchaseInformation,
                             mount);
        }
        else if(Application.platform == RuntimePlatform.IPhonePlayer)
        {

        }
    }

    /// <summary>
    /// The remaining Tracker overrides have empty bodies, so these calls have no effect for this
    /// tracker.
    /// </summary>
    public override void increment(string eventName, string eventValue)
    {
    }

    public override void peopleIncrement(string eventName, string eventValue)
    {
    }

    public override void trackCharge(string quantity, Dictionary<string, object> data)
    {
    }

    public override void trackEvent(string eventName, string propertyName, string propertyValue)
    {
    }

    public override void peopleProperty(string propertyName, string propertyValue)
    {
    }

    public override void superProperty(string propertyName, string propertyValue)
    {
    }

    public override void identify(string id)
    {
    }
}
