using UnityEngine;
using pririto.plugins;
using pririto.core;
using pririto.events;
using System.Text.RegularExpressions;

/// <summary>
/// Tracks hand spending and hand winnings as currency events, and allows ads only once the player's
/// level reaches the ADS unlock level.
/// </summary>
public class SolitaireTrackingComponent : TrackingComponent {
	public SolitaireTrackingComponent(string gameName, string gameObjectName) : base (gameName, gameObjectName) {
		componentName = "SolitiareTrackingComponent";
    }

    protected override void initializeSpecificEvents () {
        // The " *" allows trailing spaces, and because the Regex is unanchored it matches any
        // event name that contains the constant; the Amount field is the one tracked.
        currencyTracker.AddEvent(new Regex(string.Format("{0} *", Events.HAND_SPEND)), "Amount");
        currencyTracker.AddEvent(new Regex(string.Format("{0} *", Events.HAND_WIN)), "Amount");
    }

    protected override int GamesToShowAds {
        get {return 2; }
    }

    protected override bool GameSpecificAdLogic() {
        // The level stays 1 when there is no FeatureLocker or no ADS feature; with an unlockLevel
        // of 5, a level-4 player is refused and a level-5 player is allowed.
        int adsUnlockLevel = 1;

        if (FeatureLocker.Instance != null) {
            FeatureLocker.LockedFeature ads = FeatureLocker.Instance.GetFeatureFromName("ADS");

            if (ads != null) {
                adsUnlockLevel = ads.unlockLevel;
            }
        }

        if(App.Player.level < adsUnlockLevel) {
            return false;
        }

        return true;
    }
}
