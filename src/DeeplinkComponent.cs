/*
 * The app's deep link service. The game handles no deep link yet, so it only takes its place
 * among the components.
 */
public class DeeplinkComponent : AppComponent
{
	public DeeplinkComponent(string gameName, string gameObjectName) : base(gameName, gameObjectName)
	{
		componentName = "DeeplinkComponent";
	}
}
