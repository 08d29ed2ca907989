/*
 * Collects property names to register with a Tracker. Names registered before Init are queued once
 * each and replayed when Init supplies the tracker; later names go straight to RegisterEvent.
 */
using System.Collections.Generic;
using UnityEngine;

public static class PropertyLogManager
{
	private const bool LOGGING = true;
	
	private const string EVENT_PREFIX = "PropertyLog_";
	
	private static List<string> _preRegistrationProperties = new List<string>();
	private static Tracker _tracker = null;
	
	/// <summary>
	/// The tracker must not be null, because its type is logged first; the queue is never cleared,
	/// so calling Init again replays it.
	/// </summary>
	public static void Init( Tracker tracker )
	{
		Log("PropertyLogManager::Init - " + tracker.GetType().ToString());
		_tracker = tracker;
		
		foreach( string prop in _preRegistrationProperties )
		{
			RegisterEvent(prop);
		}		
	}
	
	public static void Register( string property )
	{
		Log("PropertyLogManager::Register - " + property);
		if (_tracker == null)
		{
			if( !_preRegistrationProperties.Contains(property) )
				_preRegistrationProperties.Add( property );
		}
		else
		{
			RegisterEvent(property);
		}
	}

	private static void RegisterEvent(string property)
	{
	}


	private static void Log( string message )
	{
		Debug.Log( message );
	}
}
