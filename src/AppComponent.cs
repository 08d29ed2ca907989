/*
 * Base of the app's services that App starts (ads, purchases, notifications...). Each is made with
 * the game's name and the name of the GameObject that receives native callbacks. At start App
 * runs initializeOnMainThread on those that ask for the main thread and onStartApp on the others;
 * it then passes on the server updates and the app's pauses.
 */
using UnityEngine;

public class AppComponent
{
	public string componentName = "AppComponent";
	public string gameName;
	public string GAME_OBJECT_NAME;

	public AppComponent(string gameName, string gameObjectName)
	{
		this.gameName = gameName;
		GAME_OBJECT_NAME = gameObjectName;
	}

	public virtual bool RunInMainThread
	{
		get { return false; }
	}

	public virtual void initializeOnMainThread()
	{
	}

	public virtual void onStartApp()
	{
	}

	public virtual void onInitialServerUpdate()
	{
	}

	public virtual void onServerUpdate()
	{
	}

	public virtual void onApplicationPause(bool pauseStatus)
	{
	}

	public void Log(string message)
	{
		Debug.Log(componentName + ": " + message);
	}
}
