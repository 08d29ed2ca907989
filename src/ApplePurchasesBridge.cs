/*
 * Reports Apple store bridge status to the plugin observer system. errorMessage checks
 * initialization first and only then the manager's state, so "Not initialized!" takes precedence
 * over the service-failure message.
 */
using UnityEngine;
using com.amazon.device.iap.cpt;

public class ApplePurchasesBridge : PurchasesBridge,  PluginObserver
{
    private bool initialized = false;

    public ApplePurchasesBridge(InAppPurchasesManager manager) : base(manager)
	{
		initialized = true;
	}

	public PluginObserverManager.ObserverType getType(){
		return PluginObserverManager.ObserverType.PurchaseBridge;
	}

	public string pluginName(){
		return "Apple Store";
	}

	public string errorMessage(){
		if(!isInitialized()){
			return "Not initialized!";
		}
		else if(!isWorking()){
			return "Failed to query the inventory, service not working.";
		}
		
		return "Bridge working correctly.";
	}
	/// <summary>
	/// Reflects only the shared manager's Initialized flag, not this bridge's own field.
	/// </summary>
	public bool isWorking(){
        return manager.Initialized;
	}

	public bool isInitialized(){
        return initialized;
    }
}
