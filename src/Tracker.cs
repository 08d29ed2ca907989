/*
 * Analytics tracker. A tracker follows the events it was given with AddEvent: an exact name, or a
 * name pattern and the property whose value it takes. App.Tracker is the one the game reports to:
 * track logs each event and hands it to the trackers added to it that follow that name, as
 * trackEvent(name, property, value) or, without a property, trackEvent(name, data). The other
 * calls are for the subclasses that send to an analytics service.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

public class Tracker
{
	public bool IsEventTrackingWorking;

	private List<Tracker> trackers = new List<Tracker>();
	private List<KeyValuePair<Regex, string>> events = new List<KeyValuePair<Regex, string>>();

	public void AddTracker(Tracker tracker)
	{
		trackers.Add(tracker);
	}

	public void AddEvent(string eventName)
	{
		AddEvent(new Regex("^" + Regex.Escape(eventName) + "$"), null);
	}

	public void AddEvent(Regex eventName, string propertyName)
	{
		events.Add(new KeyValuePair<Regex, string>(eventName, propertyName));
	}

	public void track(string eventName, string propertyName, object propertyValue)
	{
		track(eventName, new Dictionary<string, object>() { { propertyName, propertyValue } });
	}

	// timed is for events that last; the game sends none.
	public void track(string eventName, Dictionary<string, object> data = null, bool timed = false)
	{
		Log("Tracker: " + eventName);
		if (data == null)
		{
			data = new Dictionary<string, object>();
		}
		foreach (Tracker tracker in trackers)
		{
			tracker.follow(eventName, data);
		}
	}

	private void follow(string eventName, Dictionary<string, object> data)
	{
		foreach (KeyValuePair<Regex, string> e in events)
		{
			if (!e.Key.IsMatch(eventName))
			{
				continue;
			}
			if (e.Value == null)
			{
				trackEvent(eventName, data);
			}
			else if (data.ContainsKey(e.Value))
			{
				trackEvent(eventName, e.Value, data[e.Value] + string.Empty);
			}
			return;
		}
	}

	public void Log(string message)
	{
		Debug.Log(message);
	}

	public virtual void trackEvent(string eventName, string propertyName, string propertyValue)
	{
	}

	public virtual void trackEvent(string eventName, Dictionary<string, object> data)
	{
	}

	public virtual void trackCharge(string quantity, Dictionary<string, object> data)
	{
	}

	public virtual void increment(string eventName, string eventValue)
	{
	}

	public virtual void peopleIncrement(string eventName, string eventValue)
	{
	}

	public virtual void peopleProperty(string propertyName, string propertyValue)
	{
	}

	public virtual void superProperty(string propertyName, string propertyValue)
	{
	}

	public virtual void identify(string id)
	{
	}
}
