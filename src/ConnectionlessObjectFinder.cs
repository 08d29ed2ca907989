/*
 * Static helpers, routed through the singleton, find the first component of a type and show its
 * object. The object is either queued with the window manager at a priority (default 128) or
 * activated at once; nothing happens if none is found.
 */
using UnityEngine;

public class ConnectionlessObjectFinder : MonoSingleton<ConnectionlessObjectFinder>
{
	public static T GetConnectionlessComponent<T>() where T : Component
	{
		return Instance.DoGetComponent<T> ();
	}
	
	private T DoGetComponent<T>() where T : Component
	{
		T result = FindObjectOfType(typeof(T)) as T;
		if (null == result)
		{
			foreach (T candidate in Resources.FindObjectsOfTypeAll(typeof(T)))
			{
				if (candidate.transform.root.gameObject.activeInHierarchy)
				{
					result = candidate;
					break;
				}
			}
		}
		return (T)result;
	}
	
	public static void EnableConnectionlessComponent<T>(int priority = 128, bool doQueue = true) where T : Component
	{
		T component = Instance.DoGetComponent<T> ();
		
		if (null == component)
		{
			return;
		}
		
		if (doQueue)
		{
			AbstractWindowsManager.Instance.AddToQueue(component.gameObject, priority);
		}
		else
		{
			NGUITools.SetActive(component.gameObject, true);
		}
	}
}
