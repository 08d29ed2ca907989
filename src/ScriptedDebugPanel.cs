/*
 * Developer tweak window on an NGUI draggable panel. It deactivates itself outside the editor when
 * AllowedDevices.CompanyDevice() is false. Centering moves the window root to a fixed x and shows
 * the panel with a cancel background. Clicking that background slides the window back and hides
 * the panel 0.2 seconds later. It can also cycle the Localization language.
 */
using UnityEngine;

public class ScriptedDebugPanel : MonoBehaviour 
{
	public UICamera camera;
	public UIDraggablePanel draggablePanel;
	public Transform draggableRoot;
	private Vector3 draggableDefaultPosition;
	public UISprite logo;
	public GameObject cancelBG;

	static ScriptedDebugPanel _instance;

	[Header("Auto Show On Company Devices")]
	public bool autoShowInLobby;
	public bool autoShowInGame;

	public ScriptedDebugPanelContent content;
	public float draggableCenterPositionX = 420;

	public static ScriptedDebugPanel Instance
	{
		get
		{
			if (_instance == null)
			{
				// Lazy lookup for callers that run before any Awake has set the instance; it stays
				// null if no panel is found.
				_instance = FindObjectOfType(typeof (ScriptedDebugPanel)) as ScriptedDebugPanel;
			}
			return _instance;
		}
	}

	void Awake()
	{
		if (_instance == null)
		{
			_instance = this;
		}

		content.generate();

		// Shutdown the panel if we are on non company device.
		if (!AllowedDevices.CompanyDevice() && !Application.isEditor)
		{
			NGUITools.SetActiveSelf(gameObject, false);
		}

		// Shutdown panel content on first run.
		NGUITools.SetActive(cancelBG, false);
		UIEventListener.Get(cancelBG.gameObject).onClick += CancelBGOnClick;
		NGUITools.SetActive(draggablePanel.gameObject, false);
	}

	void Start()
	{
		// Recorded in Start, after Awake, and read by both CenterWindowPosition and
		// ResetWindowPosition.
		draggableDefaultPosition = draggableRoot.localPosition;

		if (AllowedDevices.CompanyDevice())
		{
			ShowDebugTweakPanel(true);
		}
	}

	public void CancelBGOnClick(GameObject sender)
	{
		ResetWindowPosition();
	}
	
	// Show/hide the entire content
	public void ShowDebugTweakPanel(bool state)
	{
		if (state)
		{
			NGUITools.SetActive(draggableRoot.gameObject, state);
			NGUITools.SetActive(camera.gameObject, state);
		}
		
		// Hiding leaves the root and camera active and only sends the window back.
		if (!state)
		{
			ResetWindowPosition();
		}
	}

	// Move draggable window to center and show it
	public void CenterWindowPosition()
	{
		ShowDebugTweakPanel(true);
		NGUITools.SetActive(draggablePanel.gameObject, true);
		NGUITools.SetActive(cancelBG, true);
		// Only x changes: y and z keep their recorded defaults, and x becomes
		// draggableCenterPositionX, 420 by default.
		draggableRoot.localPosition = new Vector3(draggableCenterPositionX, draggableDefaultPosition.y, draggableDefaultPosition.z);
	}

	// Move draggable window back to the original position and hide the panel
	void ResetWindowPosition()
	{
		NGUITools.SetActive(cancelBG, false);
		draggableRoot.localPosition = draggableDefaultPosition;
		// Cancelling first keeps repeated resets down to a single pending hide.
		CancelInvoke("HideContents");
		Invoke("HideContents", 0.2f);
	}

	void HideContents()
	{
		NGUITools.SetActive(draggablePanel.gameObject, false);
	}

	void OnDebugTweakPanelDontShowClicked()
	{
		ScriptedDebugPanelInstantiator instantiator = FindObjectOfType(typeof (ScriptedDebugPanelInstantiator)) as ScriptedDebugPanelInstantiator;

		// Nothing happens when no ScriptedDebugPanelInstantiator is found.
		if (instantiator)
		{
			instantiator.DontShow(true);
		}
	}

	void NextLanguage()
	{
		int index = 0;
		for (int i = 0; i < Localization.instance.languages.Length; i++)
		{
			if (Localization.instance.languages[i].name == Localization.instance.currentLanguage)
			{
				// Keeps the position after the last match; with no match, index stays 0, which
				// selects the first language.
				index = i+1;
			}
		}
		// Assumes a non-empty list. With [A, B, C] and B current, index 2 picks C; with C current,
		// 3 % 3 wraps to A.
		Localization.instance.currentLanguage = Localization.instance.languages[index%Localization.instance.languages.Length].name;
		Debug.Log("Set Language to " + Localization.instance.currentLanguage);
	}
}
