/*
 * The app's root behaviour, on the GameObject the first scene holds. Its statics are the game's
 * services: player, settings, store settings, saved hand, tracker, purchases, server client and
 * storage, set up on Awake. On Start it makes the game's components (GameComponents, built with
 * GameComponentArguments) and starts each, then runs initCustomBackend and startApp and asks the
 * server for the first sync. Server updates and pauses are passed on to the components, and the
 * player is saved when the app pauses or quits.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PathologicalGames;
using pririto.storage;

public class App : MonoBehaviour
{
	public static App Instance;
	public static GameObject objectContainer;
	public static bool initialServerCallDone;

	public static Player Player;
	public static AppConfig Config;
	public static StoreConfig StoreConfig;
	public static SavedGame SavedGame;
	public static Tracker Tracker;
	public static InAppPurchasesManager Purchases;
	public static ApiRequester ApiRequester;
	public static StorageManager Storage;

	private static List<AppComponent> components = new List<AppComponent>();

	public SpawnPool nguiPool;

	public virtual List<Type> GameComponents
	{
		get { return new List<Type>(); }
	}

	public virtual object[] GameComponentArguments
	{
		get { return new object[0]; }
	}

	public virtual bool LogServer
	{
		get { return false; }
	}

	public virtual Dictionary<string, Type> DataPaths
	{
		get { return new Dictionary<string, Type>(); }
	}

	public virtual void initCustomBackend()
	{
	}

	public virtual void startApp()
	{
	}

	public virtual void OnServerUpdatedData()
	{
	}

	void Awake()
	{
		Instance = this;
		objectContainer = gameObject;
		DontDestroyOnLoad(gameObject);

		Config = new AppConfig();
		Tracker = new Tracker();
		Storage = new StorageManager(DataPaths);
		// The store's asset is not part of this build: a new one lists no packages of its own, sells the
		// currencies the game shows, and its currency theme is the main currency with blank art.
		StoreConfig = ScriptableObject.CreateInstance<StoreConfig>();
		StoreConfig.purchasePackages = new string[0];
		StoreConfig.availablePurchases = new Consumable[] { Consumable.credits, Consumable.keys, Consumable.powerups };
		StoreConfig.CurrencyTheme = ScriptableObject.CreateInstance<GameCurrencyTheme>();
		StoreConfig.CurrencyTheme.mainCurrencyType = StoreCurrencySprites.Credits;
		SavedGame = new SavedGame();
		ApiRequester = new ApiRequester();
		Purchases = new InAppPurchasesManager();
		Player = ScriptableObject.CreateInstance<Player>();
		Player.Initialize();
	}

	void Start()
	{
		initialServerCallDone = false;
		components.Clear();
		foreach (Type type in GameComponents)
		{
			components.Add((AppComponent)Activator.CreateInstance(type, GameComponentArguments));
		}
		foreach (AppComponent component in components)
		{
			if (component.RunInMainThread)
			{
				component.initializeOnMainThread();
			}
			else
			{
				component.onStartApp();
			}
			component.Log("started");
		}
		// The purchase handler the scene held: it answers App.Purchases' listeners.
		PurchasesHandler.Instance.enabled = true;
		initCustomBackend();
		startApp();
		ServerHandler.Instance.RequestDataFlush(true);
	}

	public static new AppComponent GetComponent(Type type)
	{
		return components.Find(c => type.IsInstanceOfType(c));
	}

	public static void InitialUpdateComponents()
	{
		foreach (AppComponent component in components)
		{
			component.onInitialServerUpdate();
		}
	}

	public static void UpdateComponents()
	{
		foreach (AppComponent component in components)
		{
			component.onServerUpdate();
		}
	}

	void OnApplicationPause(bool pauseStatus)
	{
		foreach (AppComponent component in components)
		{
			component.onApplicationPause(pauseStatus);
		}
		if (pauseStatus)
		{
			Player.SaveState();
		}
	}

	void OnApplicationQuit()
	{
		Player.SaveState();
	}
}
