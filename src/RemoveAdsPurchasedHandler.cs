using System;
using UnityEngine;

/// <summary>
/// Sets the player_no_ads key in PlayerPrefs which turns off ads
/// </summary>
public class RemoveAdsPurchasedHandler : SpecialPurchaseHandler {

	#region Fields
	private static string noAdsKey = "player_no_ads";
	public static event EventHandler RemoveAdsPurchased;

	private bool initialized;
	#endregion

	#region Properties
	public override string PackageId {
		get {
			return App.Config.Key("noAdsUpgrade");
		}
	}

	public static bool PurchasedRemoveAds {
		get {
			return PlayerPrefs.GetInt(noAdsKey, 0) > 1 ? true : false;
		}
		set {
			PlayerPrefs.SetInt(noAdsKey, value ? 2 : 0);
		}
	}

	public static bool PlayerSeesAds {
		get {
			if(App.Storage == null) {
				return false; //early out, to deal with data timing issues
			}

			bool unlocked = FeatureLocker.IsFeatureUnlocked("ADS", 9);
			if(!unlocked) {
				return false;
			}

			bool subscriptionAllowsAds = AdsWrapper.InterstitialAdsEnabled();//Alternative access for ad display
			return subscriptionAllowsAds;
		}
	}
	#endregion
	
	#region Methods
    public override void HandlePurchase(ref PurchaseModel p)
    {
        Debug.Log("PURCHASED NO ADS");

        //these guys can all get out of sync because there are at least 3 handlers for no_ads.
        //this now does something super basic & consolidates all 3.
        PlayerPrefs.SetInt(noAdsKey, 2);
        PlayerPrefs.Save();

        App.Player.no_ads = 2;

		//if this player bought removeads1, they should have seen and derserved it.
		App.Player.MaxItemPurchased = "removeads1";
		p.SalePrice = 2.99f;

		ServerHandler.Instance.RequestDataFlush(false);

        RaiseRemoveAdsPurchased();
        StoreController.GetInstance().ShowNotification("remove_ads_thank_you", PromptType.OK, true);
    }

    public override bool CanHandlePurchase(string id)
    {
        return id == this.PackageId;
    }

    void Awake()
    {
        NotificationCenter.DefaultCenter.AddObserver(this, "OnDataReady"); //listen for early storage setup. Needed for new users.
    }

    private void OnDataReady()
    {
        Initialize();
    }

    private void Initialize()
    {
        if(initialized) {
            return;
        }

        initialized = true;
    }

	private void RaiseRemoveAdsPurchased() {
		EventHandler handler = RemoveAdsPurchased;
		if(handler != null) {
			handler(this, EventArgs.Empty);
		}
	}
	#endregion

}
