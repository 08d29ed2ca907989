/*
 * Defines a leaderboard component whose startup hook checks ShouldInitializeLeaderboards, a
 * virtual flag that is true by default and that subclasses may override.
 */
using UnityEngine;

public class NativeLeaderboardsComponent : AppComponent {
    public NativeLeaderboardsComponent(string gameName, string gameObjectName) : base (gameName, gameObjectName) {
        componentName = "NativeLeaderboardsComponent";
    }
    
	public override void onStartApp() {
		if (!(ShouldInitializeLeaderboards)) {
			return;
		}
	}

    public virtual bool ShouldInitializeLeaderboards {
        get { return true; }
    }
}
