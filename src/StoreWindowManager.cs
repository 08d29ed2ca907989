/*
 * Shows queued store popups one at a time. Add appends windows to a list whose head is the shown
 * window, and Update activates that head. When the shown window is deactivated elsewhere, Update
 * closes it and drops it so the next one shows. Awake records every child marked with StoreWindow;
 * when none of those is active and nothing is queued, Update closes the store. Emptying the queue
 * restores the main store window according to ShowStoreWindowAfterReceipts.
 */
using UnityEngine;
using System.Collections.Generic;

public class StoreWindowManager : MonoBehaviour
{
	[SerializeField]
	private GameObject currentWindow;

	[SerializeField]
	List<GameObject> queuedWindows = new List<GameObject>();

	[SerializeField]
	private List<GameObject> StoreWindowChildren = new List<GameObject>();

	[SerializeField]
	[Tooltip("The background UIPanel, serves to dim the background and a collider to prevent clicking through")]
	UIPanel background;

	static StoreWindowManager mInstance = null;
	
	public static StoreWindowManager Instance
	{
		get
		{
			if (mInstance == null)
			{
				mInstance = (StoreWindowManager) FindObjectOfType(typeof(StoreWindowManager));
			}
			
			return mInstance;
		}
	}

	public int GetQueuedWindowCount()
	{
		int windowCount = queuedWindows.Count;
		
		if (currentWindow != null)
		{
			windowCount ++;
		}
		
		return windowCount;
	}

	private void Awake()
	{
		// Passing true includes inactive children, so windows hidden at startup are still tracked.
		StoreWindow[] windows = GetComponentsInChildren<StoreWindow>(true);
		foreach (StoreWindow win in windows)
		{
			StoreWindowChildren.Add(win.gameObject);
		}
	}

	void Update()
	{
		if (queuedWindows.Count > 0)
		{
			// If this manager is running, there is no reason to have the panel open somewhere behind it, since it can be seen through the background panel.
			StoreViewUI.GetInstance().ShowStoreWindowUI(false);

			// currentWindow is nulled on close, so it differs from the head and the next queued
			// window gets shown.
			if (currentWindow != GetCurrentWindow)
			{
				currentWindow = queuedWindows[0];
				ShowWindow(currentWindow);
			}
		}

		// Windows close by deactivating themselves, and this check notices that.
		if (currentWindow != null && !currentWindow.activeSelf)
		{
			if (StoreController.LogDebug)
			{
				Debug.Log("CURRENT WINDOW DEACTIVATED. CLOSING IT.");
			}

			CloseCurrentWindow();
		}

		// Verify that AT LEAST one of our store windows is active.  If no such window is active, we need to close the store.
		foreach (GameObject win in StoreWindowChildren)
		{
			// Any one active tracked window keeps the store open for this frame.
			if (win.activeInHierarchy)
			{
				return;
			}
		}

		if (queuedWindows.Count > 0)
		{
			return;
		}

		Debug.LogWarning("NO STORE WINDOWS ACTIVE. CLOSING UP THE STORE BAG.");
		StoreViewUI.GetInstance().CloseStore();
	}
	
	
	/// <summary>
	/// With multiple false, a window already in the queue is not added again. With true, the same
	/// object can be queued twice and reappears after its first close.
	/// </summary>
	public void Add(GameObject window, bool multiple = true)
	{
		if (multiple)
		{
			queuedWindows.Add(window);
		}
		else if (!queuedWindows.Contains(window))
		{
			queuedWindows.Add(window);
		}
	}
	
	public void ShowWindow(GameObject window)
	{
		NGUITools.SetActiveSelf(window.gameObject, true);
	}
	
	/// <summary>
	/// This needs a non-empty queue, since it deactivates and removes the head.
	/// </summary>
	public void CloseCurrentWindow()
	{
		GetCurrentWindow.SetActive(false);
		queuedWindows.RemoveAt(0);
		currentWindow = null; // refreshes window at Update()
		
		if ( queuedWindows.Count == 0)
		{
			StoreViewUI.GetInstance().ShowStoreWindowUI(StoreViewUI.ShowStoreWindowAfterReceipts);
		}
	}

	/// <summary>
	/// Unlike CloseCurrentWindow, this does not restore the main store window.
	/// </summary>
	public void CloserAndClearWindows()
	{
		if (currentWindow != null)
		{
			currentWindow.SetActive(false);
		}
		currentWindow = null;
		queuedWindows.Clear();
	}

	public GameObject GetCurrentWindow
	{
		get
		{
			GameObject curWindow = null;

			if (queuedWindows.Count > 0)
			{
				curWindow  = queuedWindows[0];
			}

			return curWindow;				
		}
	}

	/// <summary>
	/// The collider is disabled along with the fade, so clicks stop being blocked.
	/// </summary>
	public void FadeOutBackground()
	{
        if (background == null) { return; }

		TweenAlpha.Begin(background.gameObject, 0.4f, 0f);
		background.gameObject.collider.enabled = false;
	}

	public void FadeInBackground()
	{
		if (background == null) { return; }

		TweenAlpha.Begin(background.gameObject, 0.15f, 1f);
		background.gameObject.collider.enabled = true;
	}
}
