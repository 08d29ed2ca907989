/*
 * A native plugin that reports its state to PluginObserverManager: its kind, its name, whether
 * it is initialized and working, and a message saying so.
 */
public interface PluginObserver
{
	PluginObserverManager.ObserverType getType();
	string pluginName();
	string errorMessage();
	bool isWorking();
	bool isInitialized();
}
