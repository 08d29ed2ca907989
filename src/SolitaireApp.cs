/*
 * Solitaire subclass of App. It lists the components the base App builds and the arguments they
 * get, and creates the data handler for the custom backend. On start it sets the language,
 * requests 36 remote card textures, creates the "DefaultNGUI" pool and posts the data-loaded event
 * a few frames later. Each server update posts the update and data-loaded events; the first also
 * runs the initial component and leaderboard setup, and later ones the regular component update.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PathologicalGames;
using Wellezo.Core.Util;
using pririto.storage;
using pririto.solitaire;

public class SolitaireApp : App
{
	 /// <summary>
	 /// Cached after a FindObjectOfType search; while no instance exists it returns null and
	 /// searches again on the next call.
	 /// </summary>
	 new public static SolitaireApp Instance
	 {
		 get
		 {
			 if (		   mInstance == null )
			 {
				mInstance = (SolitaireApp)FindObjectOfType( typeof( SolitaireApp ) );
			}
			return mInstance;
		}
	}
	public enum BuildEnvironment
	{
		Staging,
		Production
	}
	
	public const string GAME_OBJECT_NAME = "SolitaireApp";
	
	private static bool initialServerCall;
	
	private static bool appStarted;
		 

	private static SolitaireApp mInstance;
	
	public	GameNames game;
		 
	[SerializeField]
	GameObject AdsPrompt;
	[SerializeField]
	GameObject RemoveAdsUpsell;
	

	public override List<System.Type> GameComponents 
	{
		get{
			return new List<System.Type>() {
					typeof(SolitaireTrackingComponent),
					typeof(PurchasesComponent),
					typeof(AdsComponent),
					typeof(UpdatePromptComponent),
					typeof(FacebookComponent),
					typeof(LocalNotificationsComponent),
					typeof(NativeLeaderboardsComponent),
					typeof(GooglePlayServicesComponent),
					typeof(ViralComponent),
					typeof(DeeplinkComponent)
			};
		}
	}
		 
	public const string SPECIALS = "specials";

	private static string NATIVE_CALLBACKS = "NativeCallbacks";
	public static string EVENT_ON_DATA_LOADED = "OnDataReady";
    public const string EVENT_SERVER_UPDATE = "OnServerUpdate";

    public enum GameNames
    {
        Solitaire
    }
	public static GameNames getGame()
	{
		// Both this and GameName need a SolitaireApp component on App.objectContainer, with no
		// null check.
		return App.objectContainer.GetComponent<SolitaireApp>().game;
	}

	public static string GameName
	{
		get
		{
		return GetGameName( App.objectContainer.GetComponent<SolitaireApp>().game );
		}
	}

	public override object[] GameComponentArguments
	{
		get
		{
			return new object[]{GameName, NATIVE_CALLBACKS};
		}
	}
	
	public override bool LogServer
	{
		get
		{
			return true;
		}
	}
	
	public override Dictionary<string, System.Type> DataPaths
	{
		get
		{
			return new Dictionary<string, System.Type>();
		}
	}
	
	static SolitaireDataHandler solitaireDataHandler;
	public static SolitaireDataHandler Data
	{
		get
		{
			return solitaireDataHandler; 
		}
	}
	
	public override void startApp()
	{
		Debug.Log("Solitaire Application. Application started.");
		 
		onI18n();
		loadRemoteBackgrounds();
		StartCoroutine("PostEventDataLoaded"); 
		
		nguiPool = PoolManager.Pools.Create("DefaultNGUI");
		nguiPool.dontReparent = true;
		
		if(MonoSingletonSelfGenerating<BackButtonController>.Instance == null){
			D.LogClientError("Did not find or create the BackButtonController", null);
		} 
	}
	
	private IEnumerator PostEventDataLoaded()
	{
		// The event is posted only after four end-of-frame waits, so observers that register
		// during those frames still receive it.
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		NotificationCenter.DefaultCenter.PostNotification(this,EVENT_ON_DATA_LOADED); 
	}
	
	public void loadRemoteBackgrounds()
	{
		// Requests card_1.png to card_36.png from PostcardTextures/, all under event ID "1".
		string oEventID = "1";
		var cardNum = 36;
		for (var i = 1; i <= cardNum; i ++)
		{
			LoadRemoteResource.Instance.ExecuteRequest("card_" + i + ".png", "PostcardTextures/", oEventID); 
		}		
	}
	
	public override void initCustomBackend()
	{
		// The game config argument is null here, and the handler constructor does not read it.
		solitaireDataHandler = new SolitaireDataHandler(App.Storage,null);
	}

	override public void OnServerUpdatedData()
	{
		UpdateData();
		// The flag is set before the initial updates run, so only the first server update takes
		// the else branch.
		if (App.initialServerCallDone)
		{
			App.UpdateComponents();
		}
		else
		{
			App.initialServerCallDone = true;
			App.InitialUpdateComponents();
			InitialUpdateData();
		}
	}
	
	static void InitialUpdateData()
	{
		LeaderboardLogic.OnDataReady();
	}
	
	static void UpdateData()
	{
		NotificationCenter.DefaultCenter.PostNotification(null ,EVENT_SERVER_UPDATE); 
		NotificationCenter.DefaultCenter.PostNotification(null ,EVENT_ON_DATA_LOADED); 
		
		// The player stops being new once the level differs from 1 or experience is non-zero;
		// level 1 with 10 XP clears isNew, and nothing here sets it back.
		if (App.Player.level != 1 || App.Player.experience != 0)
		{
			App.Player.isNew = false;
		}
	}

	public void onI18n()
	{
		SetLanguageFromOS l = FindObjectOfType(typeof(SetLanguageFromOS)) as SetLanguageFromOS;
		if (l == null)
		{
			Debug.Log("Did not find i18n, not i18ing");
			return;
		}
		l.SetupLanguage();
	}

	public void onQuitApp()
	{
		AdsWrapper.ShowInterstitial(InterstitialContext.EXTERNAL_FEATURE);
	}
	
	static string GetGameName(GameNames gameName)
	{
		switch (gameName)
		{
		// Solitaire is the only GameNames value, so the null return is reached only for values
		// outside the enum.
		case GameNames.Solitaire: return "Solitaire";
		}
		return null;
	}
}
