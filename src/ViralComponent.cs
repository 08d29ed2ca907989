/*
 * Starts the contacts plugin that the invite-friends (viral) features use.
 */
using pririto.plugins;

public class ViralComponent : AppComponent
{
	public ViralComponent(string gameName, string gameObjectName) : base(gameName, gameObjectName)
	{
		componentName = "ViralComponent";
	}

	public override void onStartApp()
	{
		ContactsPlugin.Init();
	}
}
