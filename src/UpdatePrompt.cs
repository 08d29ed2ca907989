/*
 * Asks the player to update when the server's update_prompt knob names a newer version code than
 * this client's. A forced prompt shows every time and hides the close button; an optional one
 * shows once per version, remembered in the player's stats.
 */
using pririto.storage;

public class UpdatePrompt
{
	private const string PROMPTED_VERSION = "update_prompt_version";

	public static void Init(JsonDictionary config)
	{
		int current, latest = config.getInt("version", 0);
		if (!config.getBool("enabled") || !int.TryParse(DeviceIdPlugin.GetClientVersion(), out current) || current >= latest)
			return;
		bool force = config.getBool("force");
		decimal prompted;
		if (!force && App.Player.PLAYER_STATS.TryGetValue(PROMPTED_VERSION, out prompted) && prompted >= latest)
			return;
		App.Player.PLAYER_STATS[PROMPTED_VERSION] = latest;
		App.Player.SaveState();
		UpdateAppPrompt.Show(Localization.Localize(config.getString("message", "update_prompt_message")),
			Localization.Localize(config.getString("button", "update_prompt_button")), config.getString("url", string.Empty), force);
	}

	// Marks the running version as the last one prompted, so any newer version prompts again.
	public static void DebugResetPlayerStatsVersion()
	{
		int current;
		int.TryParse(DeviceIdPlugin.GetClientVersion(), out current);
		App.Player.PLAYER_STATS[PROMPTED_VERSION] = current;
		App.Player.SaveState();
	}
}
