/*
 * Starts the game's currency tracking: a CurrencyTracker that follows the periodic bonus and the
 * events the game names in initializeSpecificEvents, added to App.Tracker. GamesToShowAds and
 * GameSpecificAdLogic are the ad settings each game states.
 */
using System.Text.RegularExpressions;

public class TrackingComponent : AppComponent
{
	protected CurrencyTracker currencyTracker;

	public TrackingComponent(string gameName, string gameObjectName) : base(gameName, gameObjectName)
	{
		componentName = "TrackingComponent";
	}

	public override void onStartApp()
	{
		currencyTracker = new CurrencyTracker();
		currencyTracker.AddEvent(new Regex("^" + Events.PERIODIC_CREDITS + "$"), "Amount");
		initializeSpecificEvents();
		App.Tracker.AddTracker(currencyTracker);
	}

	protected virtual void initializeSpecificEvents()
	{
	}

	protected virtual int GamesToShowAds
	{
		get { return 0; }
	}

	protected virtual bool GameSpecificAdLogic()
	{
		return true;
	}
}
