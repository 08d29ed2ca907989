/*
 * Starts the game's Facebook plugin on the main thread, with the GameObject that receives its
 * native callbacks.
 */
public class FacebookComponent : AppComponent
{
	public FacebookComponent(string gameName, string gameObjectName) : base(gameName, gameObjectName)
	{
		componentName = "FacebookComponent";
	}

	public override bool RunInMainThread
	{
		get { return true; }
	}

	public override void initializeOnMainThread()
	{
		FacebookPlugin.init(GAME_OBJECT_NAME);
	}
}
