/*
 * Starts the ad networks on the main thread and shows a startup ad. initializeOnMainThread runs
 * AdsWrapper.Init, then Chartboost and AppLovin, logs how long that took, and finally shows the
 * prestitial; resuming the app shows it again, and every server update refreshes AdsWrapper.
 */
using System.Diagnostics;
using UnityEngine;

public class AdsComponent : AppComponent
{
	/// <summary>
	/// Each initialized flag turns true right after its setup call returns and never goes back to
	/// false.
	/// </summary>
	private bool initializedChartboost = false;
	private ChartboostPlugin chartboost;
	private bool amazonAdsInitialized = false;

	private bool applovinInitialized = false;
	public AdsComponent(string gameName, string gameObjectName) : base(gameName, gameObjectName)
	{
		componentName = "AdsComponent";
	}
	
	public override bool RunInMainThread {
		get {
			return true;
		}
	}

	public bool ChartboostInitialized {
		get {
			return initializedChartboost;
		}
	}
	
	public void InitializeChartboost()
	{
		UnityEngine.Debug.Log("GB: Chartboost init!");
		chartboost = new ChartboostPlugin( App.Config.Key("chartboostAppId"), App.Config.Key("chartboostAppSignature") );
		initializedChartboost = true;
	}

	public bool AmazonAdsInitialized {
		get {
			return amazonAdsInitialized;
		}
	}
	
	public void InitializeAmazonAds()
	{
        // Not called from initializeOnMainThread; within this class amazonAdsInitialized becomes
        // true only when a caller invokes this method.
        AmazonAdsPlugin.Instance.init(App.Config.Key("amazonApplicationKey"), true, true, false);
		amazonAdsInitialized = true;
	}

	public bool AppLovinInitialized {
		get {
			return applovinInitialized;
		}
	}
	
	public void InitializeAppLovin()
	{
		UnityEngine.Debug.Log("GB: Applovin init!");
		AppLovinWrapper.Init(GAME_OBJECT_NAME);
		applovinInitialized = true;
	}

	public override void initializeOnMainThread()
	{
        System.DateTime startTime = System.DateTime.UtcNow;

		AdsWrapper.Init();
		
		UnityEngine.Debug.Log("GB: AdsComponent init!");

		InitializeChartboost();
		InitializeAppLovin();


        // Measured before ShowPrestitial, so the logged time covers wrapper and network setup but
        // not showing the ad.
        UnityEngine.Debug.Log("PROFILING :: AdsComponent ends in " + (System.DateTime.UtcNow - startTime).TotalMilliseconds);

        AdsWrapper.ShowPrestitial();
	}
	
	public override void onApplicationPause (bool pauseStatus)
	{
		// pauseStatus false means the app is resuming, so the ad shows on return to the app, not
		// when it is paused.
		if(!pauseStatus)
			AdsWrapper.ShowPrestitial();
	}
	
	public override void onInitialServerUpdate()
	{
		AdsWrapper.Update();
	}
	
	public override void onServerUpdate()
	{
		AdsWrapper.Update();
	}
}
