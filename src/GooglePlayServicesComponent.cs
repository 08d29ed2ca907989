/*
 * Defines a component that reports RunInMainThread as true, so its initializeOnMainThread override
 * is meant to run on the main thread.
 */
using UnityEngine;
using pririto.plugins;
using pririto.storage;

public class GooglePlayServicesComponent : AppComponent {
	public GooglePlayServicesComponent(string gameName, string gameObjectName) : base (gameName, gameObjectName) {
		componentName = "GooglePlayServicesComponent";
	}
	public override bool RunInMainThread {
		get { return true; }
	}
	public override void initializeOnMainThread() {
		GameServicesPlugin.Init();
	}
}
