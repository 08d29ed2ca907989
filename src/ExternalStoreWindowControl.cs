/*
 * Makes one copy of each requested window under externalWindowsParent, set to this object's layer,
 * and caches it by the source window's name. Repeated requests for the same name return the cached
 * copy.
 */
using UnityEngine;
using System.Collections.Generic;

public class ExternalStoreWindowControl : MonoBehaviour {
	
	[SerializeField] private GameObject externalWindowsParent;
		
	private Dictionary<string, GameObject> windowDuplicates = new Dictionary<string, GameObject>();
	
	public GameObject GetDuplicateWindow(GameObject window)
	{
		string name = window.name;
		
		if(windowDuplicates.ContainsKey(name))
		{
			return windowDuplicates[name];
		}
		
		// A copy's name need not match its cache key, so a copy passed back in is caught here by
		// value and returned unchanged.
		if(windowDuplicates.ContainsValue(window))
		{
			Debug.LogError("You tried to make a duplicate of something that is already a duplicate, you sicko. :) It's okay. Not making a duplicate -- just returning your existing duplicate (" + window.name + ")");
			return window;
		}
		
		var duplicate = NGUITools.AddChild(externalWindowsParent, window);
		NGUITools.SetLayer(duplicate, gameObject.layer);
		windowDuplicates.Add(name, duplicate);
		
		return duplicate;
	}
}
