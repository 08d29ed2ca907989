/*
 * Shows an update prompt after the first and every later server update, running UpdatePrompt.Init
 * with UpdatePromptConfig each time. Subclasses override the config and rating thresholds, which
 * default to an empty config, 500, 1 and 2.
 */
using UnityEngine;
using pririto.storage;

public class AppRaterComponent : AppComponent
{
	public AppRaterComponent(string gameName, string gameObjectName) : base(gameName, gameObjectName)
	{
		componentName = "AppRaterComponent";
	}

	public override void onStartApp()
	{
    }

	public override void onInitialServerUpdate()
	{
		ShowUpdatePrompt();
	}
	
	public override void onServerUpdate()
	{
		ShowUpdatePrompt();
	}
	
	void ShowUpdatePrompt()
	{
		UpdatePrompt.Init(UpdatePromptConfig);
	}
	
	public virtual JsonDictionary UpdatePromptConfig
	{
		get
		{
			// Builds a new empty dictionary on every read, so each Init call gets its own
			// instance.
			return new JsonDictionary();
		}
	}
	
	public virtual int CreditsForRating { get { return 500; } }
	public virtual int DaysUntilPrompt { get { return 1; } }
	public virtual int LaunchesUntilPrompt { get { return 2; } }
}
