/*
 * Sets up in-app purchasing on the main thread: it reads the store key from app config,
 * initializes the purchase service with that key, enables logging, then queries inventory for the
 * configured purchase packages.
 */
using UnityEngine;
using pririto.plugins;

public class PurchasesComponent : AppComponent {
	public PurchasesComponent(string gameName, string gameObjectName) : base (gameName, gameObjectName) {
		componentName = "PurchasesComponent";
	}
	public override bool RunInMainThread {
		get { return true; }
	}
	public override void initializeOnMainThread() {
		Log("InitPurchasing!");
		string googlePlayKey = getPurchaseKey();
		App.Purchases.Init(googlePlayKey);
		App.Purchases.Logging = true;
		App.Purchases.QueryInventory(App.StoreConfig.PurchasePackages);
	}
	
	private string getPurchaseKey () {
		return App.Config.Key("googlePlayKey");
	}
}
