/*
 * Registry of the native plugins (purchase bridges, ad networks, trackers) that report their
 * state; each one adds itself when it is set up.
 */
using System.Collections.Generic;

public class PluginObserverManager : MonoSingletonSelfGenerating<PluginObserverManager>
{
	public enum ObserverType
	{
		PurchaseBridge,
		AdNetwork,
		TrackerAndAdNetwork
	}

	public static bool isPurchaseValidationWorking = false;

	private List<PluginObserver> observers = new List<PluginObserver>();

	public void AddObserver(PluginObserver observer)
	{
		observers.Add(observer);
	}
}
