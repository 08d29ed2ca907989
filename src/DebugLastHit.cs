/*
 * Debug panel entry that shows, every frame, the hierarchy path of the collider NGUI last hit,
 * with double quotes removed, or "None" when nothing was hit.
 */
using UnityEngine;

public class DebugLastHit : DebugInfoPanel 
{
	void Start()
	{
		NGUITools.SetActive(label.gameObject, false);
		AddInfo("LastHit:", GetLastHit());
	}
	
	void Update()
	{
		UpdateInfo("LastHit:", GetLastHit());
	}
	
	string GetLastHit()
	{
		if (UICamera.lastHit.collider)
		{
			return NGUITools.GetHierarchy(UICamera.lastHit.collider.gameObject).Replace("\"", string.Empty);
		}
		else
		{
			return "None";
		}
	}
}
