/*
 * Sends UI button activity to analytics. Buttons that register before a tracker exists wait in a
 * list and get registered as named events once Init supplies one. Later buttons are registered at
 * once, and each press is sent with the button's enabled state and label text.
 */
using System.Collections.Generic;

public static class UIButtonLogManager
{
	private const bool LOGGING = false;
	private const string EVENT_PREFIX = "UIButtonLog_";
	
	private static	List<UIButtonLog>	_preRegistrationButtons	= new List<UIButtonLog>();
	private static	Tracker				_tracker				= null;

	public static void Init(Tracker tracker)
	{
		Log("UIButtonLogManager::Init - " + tracker.GetType().ToString());
		
		_tracker = tracker;
		
		foreach (UIButtonLog item in _preRegistrationButtons)
			RegisterEvent(item);
	}
	
	public static void Register(UIButtonLog button)
	{
		Log("UIButtonLogManager::Register - " + button.gameObject.name);
		
		// Until Init has run there is no tracker to register with, so the button is parked here.
		// Contains keeps a button that registers twice from being added twice.
		if (_tracker == null)
		{
			if (!_preRegistrationButtons.Contains(button))
				_preRegistrationButtons.Add(button);
		}
		else
		{
			RegisterEvent(button);
		}
	}
	
	private static void RegisterEvent(UIButtonLog button)
	{
		Log("UIButtonLogManager::RegisterEvent - " + button.gameObject.name);
		
		_tracker.AddEvent(EVENT_PREFIX + button.gameObject.name);
	}
	
	public static void TrackPress(UIButtonLog button)
	{
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		
		dictionary.Add("Enabled", button.isEnabled);
		
		if (button.GetComponent<UILabel>() != null)
			dictionary.Add("Label", button.GetComponent<UILabel>().text);
		else if (button.GetComponentInChildren<UILabel>() != null)
			dictionary.Add("Label", button.GetComponentInChildren<UILabel>().text);

		string trackLog = string.Empty;

		foreach (var i in dictionary)
			trackLog += i.Key + ": " + i.Value + ", ";

		// Drops the trailing comma and space. The loop always runs at least once because Enabled
		// is always added, so "Enabled: True, " becomes "Enabled: True".
		trackLog = trackLog.Substring(0, trackLog.Length - 2);
		
		Log("UIButtonLogManager::TrackPress - " + button.gameObject.name + "(" + trackLog + ")");
		
		if (App.Tracker != null)
			App.Tracker.track(EVENT_PREFIX + button.gameObject.name, dictionary);
	}
	
	private static void Log(string message)
	{
	}
}
