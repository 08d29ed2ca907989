/*
 * Controls the visibility of the debug panel and the FPS panel. At start it hides the panel and
 * disables its own object unless the device passes the AllowedDevices check; OnDoubleClick toggles
 * the panel, and ShowFPS and HideFPS are reached through messages.
 */
using UnityEngine;

public class DebugGameTriggerBox : MonoBehaviour
{
	/// <summary>
	/// Starts false to match the panel being hidden in Start, so the first double-click shows it.
	/// </summary>
	private bool showDebug = false;
	
	public GameObject debugObject;
	public GameObject FPSPanel;
	
	public void Start()
	{	
		NGUITools.SetActive(debugObject, false);
		
		if (!AllowedDevices.CompanyDevice())
		{
			NGUITools.SetActive(gameObject, false);
		}
	}
	
	public void OnDoubleClick()
	{
		showDebug = !showDebug;
		NGUITools.SetActive(debugObject, showDebug);
	}

	public void ShowFPS()
	{
		NGUITools.SetActive(FPSPanel, true);
	}

	public void HideFPS()
	{
		NGUITools.SetActive(FPSPanel, false);
	}
}
