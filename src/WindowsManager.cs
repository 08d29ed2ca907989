/*
 * Shows queued window objects one at a time, with Update choosing each frame which one is on
 * screen. The shown window stays at the head of the queue until it is deactivated, destroyed or
 * removed. It is then dropped from the queue, the rest are sorted so the lowest priority index
 * comes first, and that window is activated. A window added while another is shown waits its turn
 * even if its index is lower, because new entries go to the end and the head is only re-chosen
 * after a close.
 */
using UnityEngine;
using System.Collections.Generic;

public class WindowsManager : AbstractWindowsManager 
{
	private GameObject displayedWindow;													// The currently displayed window at the top of the queue list

	private List<WindowAttributes> queuedWindows		= new List<WindowAttributes>();		// List of all queued windows, which will be displayed only when opened (active)

	private GameObject topWindow {														// Get the top most window in the queue list
		get {
			// Null when the queue is empty. Otherwise it is the head entry's object, which is the
			// displayed window once ShowTopWindow has sorted.
			return queuedWindows.Count > 0 ? queuedWindows[0].windowObject : null;
		}
	}

	private void Start() {																// Monobhehaviour for initialization using <Awake> prevents the use of UnityEngine.Object's "==", UnityEngine.Object's "!=", and Instantiate() functions
		LoadingDialogPlugin.hide();
	}

	private void Update() {																// Monobehaviour used for any logic associated that requires continual updating

		// Unity's == treats a destroyed object as null, so RemoveFromQueue(null) finds the entry
		// whose window was destroyed and drops it, one entry per frame.
		if(queuedWindows.Count > 0 && topWindow == null) {								// If the top window becomes null (destroyed), simply remove the window from the queue list
			RemoveFromQueue(null);
		}

		// True right after the first window is queued, while displayedWindow is still null, and on
		// the frame after a close has cleared displayedWindow.
		if(queuedWindows.Count > 0 && displayedWindow != topWindow) {					// If window isn't null and that window isn't the displayed window...
			ShowTopWindow();															// ...show the top window in the queue list (disable/close the displayed window, sort the queue list by priority, move the top window to the displayed window)
		}

		// Catches windows that deactivate themselves, such as through their own close button, so
		// that the next frame shows the next entry.
		if(displayedWindow != null && !displayedWindow.activeSelf) {					// If the top window happens to close naturally, close the displayed window & remove it from the list
			CloseDisplayedWindow();														// Close the window & remove it from the queue list
		}
	}

	public override void AddToQueue(GameObject window) {								// Add the window to the queue list with default priority index
		// The displayed window is still in the queue, so re-adding it is ignored and the base call
		// is skipped as well.
		if((null != displayedWindow) && (window.GetInstanceID() == displayedWindow.GetInstanceID())) {
			return;
		}
		if(!isDuplicate(window)) {														// If the window isn't already queued, add it to the queue list
			queuedWindows.Add(new WindowAttributes(window, WindowAttributes.DefaultPriorityIndex));
		}
		base.AddToQueue(window);
	}

	public override void AddToQueue(GameObject window, int priority) {					// Add the window to the queue list with custom priority index
		if((null != displayedWindow) && (window.GetInstanceID() == displayedWindow.GetInstanceID())) {
			return;
		}
		if(!isDuplicate(window)) {														// If the window isn't already queued, add it to the queue list
			queuedWindows.Add(new WindowAttributes(window, priority));
		}
		base.AddToQueue(window, priority);
	}


	public override void RemoveFromQueue(GameObject window) {							// Remove the window from the queue list using the desired conditions
		// Removing the shown window also deactivates it through CloseDisplayedWindow, while other
		// entries are only dropped from the list without their active state being touched.
		if((null != displayedWindow) && (window.GetInstanceID() == displayedWindow.GetInstanceID())) {
			CloseDisplayedWindow();														// Close the window & remove it from the queue list
		}
		else {
			// A window that was never queued gives null here, and List.Remove then removes
			// nothing.
			WindowAttributes windowToRemove = FindWindowAttributeFromObject(window);	// Find the game object and get its window attribute

			queuedWindows.Remove(windowToRemove);										// Remove the previously found window from the queue list
		}

		base.RemoveFromQueue(window);
	}
	
	/*
	 *  The following functions are public methods that allow the dev console to retrieve
	 *  debugging information.
	 * 
	 */
	public override int DebugGetActiveWindowsCount() {
		
		int activeWindows = 0;
		
		foreach (WindowAttributes a in queuedWindows)
			if ( a.windowObject.activeSelf )
				activeWindows ++;
		
		return activeWindows;
		
	}
	
	public override int DebugGetQueuedWindowsCount() {
		
		return queuedWindows.Count;
	}
	
	public override string DebugGetCurrentWindowName() {
		
		if (displayedWindow == null)
			return "None";
		
		return displayedWindow.name;
	}
	
	public override string DebugGetQueuedWindowsList() {
		string windowNames = string.Empty;
		
		foreach ( WindowAttributes w in queuedWindows ) {
			windowNames += w.windowObject.name + "\n";
		}
		
		return windowNames;
	}



	// ---------------
	// Private Methods
  	// ---------------
	
	private bool isDuplicate(GameObject window) {													// Prevent a window that is already queued from being queued again
		bool isDpulicate = false;																	// Initially, can assume there is no window matching any window passed to this function

		if(queuedWindows.Count > 0) {																// See if there are any windows already queued
			for(int i=0; i<queuedWindows.Count; i++) {												// Search all queued windows
				// Uses UnityEngine.Object equality, so a destroyed queued window does not match a
				// live one but does match null.
				if(queuedWindows[i].windowObject == window) {										// And find a match with this window?
					isDpulicate = true;																// The window is already queued, and it should not be queued again
					break;
				}
			}
		}

		return isDpulicate;
	}
	
	private void SortListByPriority() {
		// A lower index sorts first, so with the default of 128 a window queued with priority 0 is
		// shown before default ones. List.Sort is not stable, so equal priorities may not keep
		// their queue order.
		queuedWindows.Sort((x, y) => x.priorityIndex.CompareTo(y.priorityIndex));
	}

	public WindowAttributes FindWindowAttributeFromObject(GameObject window) {						// Fetch the WindowAttributes object within the queue list that contains the GameObject window
		WindowAttributes thisWindow = null;

		for(int i=0; i<queuedWindows.Count; i++) {													// Search queued windows
			if(queuedWindows[i].windowObject == window) {											// And find a match?
				thisWindow = queuedWindows[i];														// Obtain the stored window attribute
				break;
			}
		}

		return thisWindow;
	}
	
	private void ShowTopWindow() {																	// Show the top window within the list/queue
		// Closing first removes the old window from the queue, so the sort that follows leaves the
		// right entry at the head.
		CloseDisplayedWindow();																		// Close the displayed window, prior to showing the next queued window
		SortListByPriority();																		// Sort list by priority index in ascending order, so the lowest index comes first

		displayedWindow = topWindow;																// The top window that just got sorted should now be treated as the displayed window
		if(null != displayedWindow) {
			NGUITools.SetActive(displayedWindow, true);												// Show the new window (should already be set to false, but this is added in case)
		}
	}
	
	private void CloseDisplayedWindow() {															// Close the displayed window 
		if(displayedWindow == null)
			return;

		WindowAttributes window = FindWindowAttributeFromObject(displayedWindow);
		NGUITools.SetActive(displayedWindow, false);												// The window needs to be inactivated, otherwise, it will remain on-screen and deactivate this script
		
		// Clearing displayedWindow makes Update's next pass see it differ from the head and show
		// the next window.
		queuedWindows.Remove(window);
		displayedWindow = null;
	}

	// -----------------
	// Dependency Object
	// -----------------

	public class WindowAttributes {
		public GameObject	windowObject;															// Storing a game object having the window script attached
		public int 			priorityIndex  = DefaultPriorityIndex;									// Storing a window's priority index
		
		public WindowAttributes(GameObject window) {												// WindowAttributes Constructor with default priority index [Depricated]
			windowObject = window;
		}

		public WindowAttributes(GameObject window, int priority) {									// WindowAttributes Constructor with custom priority index
			windowObject = window;
			// Negative priorities are clamped, so -5 becomes 0, the highest priority.
			if(priority < 0)
				priority = 0;

			priorityIndex = priority;
		}

		public static int DefaultPriorityIndex {													// Default value for any window that doesn't have a window script defining a priority index
			get {
				return 128;
			}
		}
	}
}
