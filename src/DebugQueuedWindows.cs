/*
 * Debug panel with two entries refreshed every frame from OtherWindowsManager.Instance: the
 * additional window roots with their count and names, and the counts and names of active and
 * queued windows. Start hides the inherited label and registers the keys that Update rewrites, so
 * the strings must match.
 */
using UnityEngine;

public class DebugQueuedWindows : DebugInfoPanel
{
	void Start()
	{
		NGUITools.SetActive(label.gameObject, false);
		AddInfo("Roots", GetWindowRoots());
		AddInfo("Windows", GetWindowNames());
	}
	
	void Update()
	{
		UpdateInfo("Roots", GetWindowRoots());
		UpdateInfo("Windows", GetWindowNames());
	}
	
	string GetWindowNames()
	{
		// The bracketed hex codes are NGUI colour tags, each closed by [-].
		return "[AAFFBB]Active: [-]" + OtherWindowsManager.Instance.DebugGetActiveWindowsCount() + "  [77BB55]Queued: [-]" + OtherWindowsManager.Instance.DebugGetQueuedWindowsCount() + "\n"
			+ "\n[AAFFBB]" + OtherWindowsManager.Instance.GetActiveWindowNames() + "[-]" + "\n[77BB66]" + OtherWindowsManager.Instance.GetQueuedWindowNames() + "[-]";
	}
	
	string GetWindowRoots()
	{
		return "[77BB55]Additional Roots (" + OtherWindowsManager.Instance.additionalRoots.Length + "): [-]\n" + OtherWindowsManager.Instance.GetWindowRootNames()
			+ "\n"; // the extra line helps line things up better when no additional root objects are defined
	}
}
