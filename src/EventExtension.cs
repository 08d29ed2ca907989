/*
 * GalviliaEvents as extension methods. A listener object registers a callback for an event name,
 * either on one dispatcher GameObject or globally; dispatching calls the live listeners of that
 * name, highest priority first, and drops those whose object is gone. Removal matches the
 * listener and the method of its callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Com.QuanoVan.Util.Events.GalviliaEvents;

public static class EventExtension
{
	/// <summary>
	/// Lists are keyed by "dispatcherInstanceId/eventName" or "global/eventName", and a key's list
	/// stays in the dictionary even once it is empty.
	/// </summary>
	private static Dictionary<string, List<ListenerObject>> listeners = new Dictionary<string, List<ListenerObject>>();

	private static string Key(GameObject dispatcher, string eventName)
	{
		// ReferenceEquals keeps a destroyed GameObject on its own key rather than turning it
		// global; e.g. id -1234 with "click" gives "-1234/click", and null gives "global/click".
		return (ReferenceEquals(dispatcher, null) ? "global" : dispatcher.GetInstanceID().ToString()) + "/" + eventName;
	}

	private static void Add(string key, UnityEngine.Object listener, Action<IEventObject> handler, int priority)
	{
		if (!listeners.ContainsKey(key))
		{
			listeners[key] = new List<ListenerObject>();
		}
		// Duplicates are not checked, so registering the same callback twice makes it run twice
		// per dispatch.
		listeners[key].Add(EventPool.GetListenerObject(listener, handler, priority));
	}

	private static void Remove(string key, UnityEngine.Object listener, Delegate handler)
	{
		if (!listeners.ContainsKey(key))
		{
			return;
		}
		List<ListenerObject> list = listeners[key];
		// The cast makes this a plain reference comparison; the callback matches by method and
		// target, so a fresh delegate of another type still finds its entry, and only the first
		// match is removed.
		ListenerObject found = list.Find(l => l.ObjectReference == (object)listener && l.Callback.Method == handler.Method && l.Callback.Target == handler.Target);
		if (found != null)
		{
			list.Remove(found);
			found.Destroy();
		}
	}

	private static void Dispatch(string key, string eventName, GameObject dispatcher)
	{
		if (!listeners.ContainsKey(key))
		{
			return;
		}
		List<ListenerObject> list = listeners[key];
		EventObject evt = new EventObject(eventName, dispatcher);
		// Callbacks run from a sorted copy so they can add or remove listeners mid-dispatch; the
		// sort is stable, so priorities 1, 100, 1 run 100 first and then the two 1s in the order
		// they were added.
		foreach (ListenerObject l in list.OrderByDescending(l => l.Priority).ToList())
		{
			// A listener removed by an earlier callback is skipped, and one added during the loop
			// waits for the next dispatch.
			if (!list.Contains(l))
			{
				continue;
			}
			if (!l.IsAlive)
			{
				list.Remove(l);
				l.Destroy();
				continue;
			}
			l.Callback(evt);
		}
	}

	public static void AddEventListener(this UnityEngine.Object listener, string eventName, GameObject dispatcher, Action<IEventObject> handler, int priority = 1)
	{
		Add(Key(dispatcher, eventName), listener, handler, priority);
	}

	/// <summary>
	/// IMMEDIATE is 100, so it runs before listeners left at the default priority of 1.
	/// </summary>
	public static void AddEventListener(this UnityEngine.Object listener, string eventName, GameObject dispatcher, Action<IEventObject> handler, HandlerPriority priority)
	{
		AddEventListener(listener, eventName, dispatcher, handler, (int)priority);
	}

	public static void RemoveEventListener(this UnityEngine.Object listener, string eventName, GameObject dispatcher, Action<EventObject> handler)
	{
		Remove(Key(dispatcher, eventName), listener, handler);
	}

	public static void AddGlobalEventListener(this UnityEngine.Object listener, string eventName, Action<IEventObject> handler, int priority = 1)
	{
		Add(Key(null, eventName), listener, handler, priority);
	}

	public static void RemoveGlobalEventListener(this UnityEngine.Object listener, string eventName, Action<EventObject> handler)
	{
		Remove(Key(null, eventName), listener, handler);
	}

	public static void DispatchEvent(this GameObject dispatcher, string eventName)
	{
		Dispatch(Key(dispatcher, eventName), eventName, dispatcher);
	}

	public static void DispatchGlobalEvent(this GameObject dispatcher, string eventName)
	{
		// Global listeners still get the dispatcher as the event's Target.
		Dispatch(Key(null, eventName), eventName, dispatcher);
	}
}
