/*
 * Keeps a priority queue of popup windows and shows them one at a time from LateUpdate. ShowWindow
 * appends entries. When no window is active under this object or under the roots tagged
 * "OtherWindows", a coroutine sorts the queue, activates the head and removes it. The shown
 * window's QueuedWindow component chooses which dimming panel fades in and whether the click-stop
 * collider is on. When the queue and the active windows are both empty, the panels fade out and
 * clicks pass through again. Scene loads rescan the tagged roots and repoint the stretches to the
 * new camera.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class OtherWindowsManager : AbstractWindowsManager
{
    private static OtherWindowsManager _instance;
    public static OtherWindowsManager Instance
    {
        get
        {
            if (_instance == null)
            {
                // The result is cached after the first successful find. If no manager exists in
                // the scene, an error is logged and null is returned on every access.
                _instance = FindObjectOfType<OtherWindowsManager>();

                if(_instance == null)
                {
                    Debug.LogError("No OtherWindowsManager present in " + Application.loadedLevelName);
                }
            }

            return _instance;
        }
    }
    /// <summary>
    /// Pairs a window with its sort key. Lower keys are shown first, and negative priorities are
    /// clamped to 0, so 0 is the highest priority.
    /// </summary>
    public class WindowAttributes
    {
        public GameObject windowObject;
        public int priorityIndex = DefaultPriorityIndex;
        
        public WindowAttributes(GameObject window)
        {
            windowObject = window;
        }

        public WindowAttributes(GameObject window, int priority)
        {
            windowObject = window;
            if (priority < 0)
                priority = 0;
            priorityIndex = priority;
        }

        /// <summary>
        /// 128 places windows queued without a priority after the named priorities 0 to 2.
        /// </summary>
        public static int DefaultPriorityIndex { get { return 128; } }
    }

    //* Priority index is important, we want high priority windows like big wins or level up to go first
    //* But if nothing else is up, the windows are displayed as they are posted in the array
    public const int priority_big_win = 0;
    public const int priority_level_up = 1;
    public const int priority_rate_recommend_google = 2;

    [Tooltip("The full background UIPanel, serves to dim the background")]
    [SerializeField]private GameObject backgroundFull;
    [Tooltip("The background banner UIPanel, serves to dim the background")]
    [SerializeField]private GameObject backgroundBanner;
    [Tooltip("A collider to prevent clicking through")]
    [SerializeField]private GameObject backgroundClickStop;

    private UIStretch[] _uiStretches;

    /// <summary>
    /// Counts entries added minus shows started and entries dropped for a destroyed window. It
    /// equals queuedWindows.Count whenever no show coroutine is pending, which LateUpdate uses to
    /// start only one show at a time.
    /// </summary>
    private int m_listCount;
    /// <summary>
    /// Holds the total of queued plus active windows from the previous LateUpdate, so the frame
    /// where the total rises from zero can be detected.
    /// </summary>
    private int lastWindowCount = 0;
    private int debugWindowIndex = 0;

    /// <summary>
    /// Holds only the two dimming panels, so fading and disabling never touch the click-stop
    /// collider.
    /// </summary>
    private List<GameObject> backgrounds = new List<GameObject>();


    /// <summary>
    /// Replaced in Awake and after each scene load with every object tagged "OtherWindows". Their
    /// direct children count as windows in the same way as this object's own children.
    /// </summary>
    public GameObject[] additionalRoots = new GameObject[0];
    private TweenAlpha backgroundFullAlpha { get { return backgroundFull.GetComponent<TweenAlpha>(); } }
    private TweenAlpha backgroundBannerAlpha { get { return backgroundFull.GetComponent<TweenAlpha>(); } }
    private List<WindowAttributes> queuedWindows = new List<WindowAttributes>();

    
    private UIStretch[] uiStretches
    {
        get
        {
            // The cache is rebuilt when it is missing or empty, so an empty search is retried on
            // the next access.
            if (_uiStretches == null || _uiStretches.Length <= 0)
            {
                var stretches1 = backgroundFull.GetComponentsInChildren<UIStretch>(true);
                var stretches2 = backgroundBanner.GetComponentsInChildren<UIStretch>(true);
                var stretches3 = backgroundClickStop.GetComponentsInChildren<UIStretch>(true);

                // The cached array holds the full panel's stretches first, then the banner's, then
                // the click-stop's, including those on inactive children.
                _uiStretches = new UIStretch[stretches1.Length + stretches2.Length + stretches3.Length];
                stretches1.CopyTo(_uiStretches, 0);
                stretches2.CopyTo(_uiStretches, stretches1.Length);
                stretches3.CopyTo(_uiStretches, stretches1.Length + stretches2.Length);
            }
            return _uiStretches;
        }
    }



    void Awake()
    {
        backgrounds.Add(backgroundFull);
        backgrounds.Add(backgroundBanner);

        GetAdditionalWindowRoots();
    }

    public override void ClearQueueAndDisableCurrentWindow()
    {
        // The queue contents are only logged when something is still pending. A window that is
        // merely active gets hidden without an error log.
        if (queuedWindows.Count > 0)
        {
            string logData = string.Empty;
            if(null != CurrentActiveWindow)
            {
                logData += CurrentActiveWindow.name + "(CurrentActiveWindow)\n";
            }
            foreach (WindowAttributes window in queuedWindows)
            {
                logData += window.windowObject.name + "\n";
            }
            Debug.LogError("[QA DEBUG INFO] Attempted to change scene with queued windows:\n" + logData);
            queuedWindows.Clear();
        }

        if (null != CurrentActiveWindow)
        {
            // Only the first active window is hidden; any other active windows stay up.
            NGUITools.SetActive(CurrentActiveWindow, false);
        }

        // Resetting to 0 matches the now-empty queue, so the next ShowWindow restores the equality
        // LateUpdate relies on.
        m_listCount = 0;
    }

    void OnLevelWasLoaded()
    {
        // The stretches belong to this persistent manager, so after a load they must follow the
        // new scene's main camera.
        var cam = Camera.main;
        foreach (var uiStretch in uiStretches)
        {
            uiStretch.uiCamera = cam;
        }

        GetAdditionalWindowRoots();
    }

    private void GetAdditionalWindowRoots()
    {
        additionalRoots = GameObject.FindGameObjectsWithTag("OtherWindows");
    }
    
    public void LateUpdate()
    {
        var windowCount = DebugGetActiveWindowsCount();

        //test for window queue, show next if there are things in the queue
        if (queuedWindows.Count > 0)
        {
            //this won't increment if more than one dialog gets manually hit from an instant close. Use index to enforce popping
            if (queuedWindows[0] == null || queuedWindows[0].windowObject == null)
            {
                RemoveFromQueue(null);
                m_listCount--;
            }

            // A show starts only when no window is active and no show is pending. For example,
            // with two entries queued, m_listCount drops from 2 to 1 and the coroutine starts. The
            // counts then stay unequal until RemoveAt restores 1 = 1, and by then the new window
            // is active, which blocks the next show.
            if (windowCount <= 0 && m_listCount == queuedWindows.Count)
            {
                m_listCount--;
                StartCoroutine(ShowNextQueuedWindow());
            }
        }

        
        int totalWindows = queuedWindows.Count + windowCount;

        //conditional to close out if no windows are left
        if (totalWindows == 0)
        {
            // This runs every frame while idle. Only panels that are still active get a tween, so
            // it costs little after they are disabled.
            FadeAndDisableActiveBackgrounds(0.15f, 0f);
            AllowClickThrough(true);
        }


        //test for the ending of a window
        if (totalWindows > 0 && CurrentActiveQueuedWindow == null && CurrentActiveWindow != null)
        {
            FadeAndDisableActiveBackgrounds(0.15f, 0f);
            AllowClickThrough(true);
        }


        //show background if a queued window needs it.
        if (lastWindowCount == 0 && totalWindows > 0 && null != CurrentActiveQueuedWindow)
        {
            ShowBackground(CurrentActiveQueuedWindow.DarkenBackgroundType);
            AllowClickThrough(CurrentActiveQueuedWindow.AllowClickThrough);
        }

        lastWindowCount = totalWindows;


        if(Application.isEditor)
        {
            // This branch handles W without Shift. The else-if below is reached only while Shift
            // is held, so its inner Shift check always passes.
            if (Input.GetKeyDown(KeyCode.W) && !Input.GetKey(KeyCode.LeftShift) && !Input.GetKey(KeyCode.RightShift))
            {
                var windows = GetComponentsInChildren<QueuedWindow>(true);
                // The integer Random.Range excludes its upper bound, so the index stays within the
                // array.
                int rand = Random.Range(0, windows.Length);
                var name = windows[rand].gameObject.name;

                ShowWindow(windows[rand].gameObject);
                Debug.LogError("W = RANDOM. ADDING WINDOW: " + name);
            }
            else if (Input.GetKeyDown(KeyCode.W))
            {
                if (Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift))
                {
                    if (additionalRoots.Length == 0)
                    {
                        Debug.LogError("No additional roots");
                    }
                    else
                    {
                        int rand = Random.Range(0, additionalRoots.Length);
                        Debug.LogError("Showing random window from root " + additionalRoots[rand].name);
                        var windows = additionalRoots[rand].GetComponentsInChildren<QueuedWindow>(true);
                        if (windows.Length > 0)
                        {
                            int rand2 = Random.Range(0, windows.Length);
                            var name = windows[rand2].gameObject.name;

                            ShowWindow(windows[rand2].gameObject);
                        }
                        else
                        {
                            Debug.LogError("No queueable windows on root " + additionalRoots[rand].name);
                        }
                    }
                }
            }

            if (Input.GetKeyDown(KeyCode.E))
            {
                var windows = GetComponentsInChildren<QueuedWindow>(true);

                var name = windows[debugWindowIndex].gameObject.name;

                ShowWindow(windows[debugWindowIndex].gameObject);
                debugWindowIndex++;

                // Wraps the cursor so repeated E presses cycle through every child window in
                // hierarchy order.
                if (debugWindowIndex >= windows.Length)
                {
                    debugWindowIndex = 0;
                }
                Debug.LogError("E = ORDERED. ADDING WINDOW: " + name);
            }

            // Hides only the first active window, in the same way
            // ClearQueueAndDisableCurrentWindow does.
            if (Input.GetKeyUp(KeyCode.Escape) && CurrentActiveWindow)
            {
                NGUITools.SetActive(CurrentActiveWindow, false);
            }
        }
    }

    public override string DebugGetCurrentWindowName()
    {
        string ret = string.Empty;
        // Reports the oldest pending entry, which is not necessarily the next window shown, since
        // sorting happens only at show time.
        if (queuedWindows.Count > 0 && queuedWindows[0] != null && queuedWindows[0].windowObject != null)
        {
            ret = queuedWindows[0].windowObject.name;
        }

        return ret;
    }

    public override void AddToQueue(GameObject window)
    {
        ShowWindow(window);
    }

    public override void AddToQueue(GameObject window, int priority)
    {
        ShowWindow(window, priority);
    }

    public void ShowWindow(GameObject window)
    {
        // A window that is already active or already queued is ignored, so posting the same window
        // twice yields one entry.
        if (!window.activeSelf && !isDuplicate(window))
        {
            queuedWindows.Add(new WindowAttributes(window));
            m_listCount++;
        }
    }

    public void ShowWindow(GameObject window, int priority)
    {
        if (!window.activeSelf && !isDuplicate(window))
        {
            queuedWindows.Add(new WindowAttributes(window, priority));
            m_listCount++;
        }
    }
    // enumerator in case we want to further develop the idea of fading out the previous window
    IEnumerator ShowNextQueuedWindow()
    {
        // wait a frame in case the old window is fading out
        yield return new WaitForEndOfFrame();
        // sort and Activate the next window
        SortListByPriority();
        // Sorting here, rather than on insert, lets a later post with a lower index jump ahead of
        // earlier entries.
        DisplayWindow(queuedWindows[0].windowObject);
        QueuedWindow queuedWindow = queuedWindows[0].windowObject.GetComponent<QueuedWindow>();

        // A window without a QueuedWindow component leaves the background and click-through state
        // as they were.
        if (null != queuedWindow)
        {
            ShowBackground(queuedWindow.DarkenBackgroundType);
            AllowClickThrough(queuedWindow.AllowClickThrough);
        }

        // The head is removed only after it has been shown. This brings the queue count back down
        // to m_listCount, ending the pending state.
        queuedWindows.RemoveAt(0);
    }

    private void DisplayWindow(GameObject window)
    {
        NGUITools.SetActive(window, true);
    }

    public QueuedWindow CurrentActiveQueuedWindow
    {
        get
        {
            if (CurrentActiveWindow != null)
            {
                var queuedWindow = CurrentActiveWindow.GetComponent<QueuedWindow>();
                if(null != queuedWindow)
                {
                    return queuedWindow;
                }
                else
                {
                    return null;
                }
            }
            else
            {
                return null;
            }
        }
    }

    public GameObject CurrentActiveWindow
    {
        get
        {
            // GetActiveWindows is built twice per access, and the result is the first active child
            // of this object, otherwise the first one under the tagged roots.
            if (GetActiveWindows().Count > 0)
            {                
                return GetActiveWindows()[0];
            }
            return null;
        }
    }
    
    public List<GameObject> GetActiveWindows()
    {
        List<GameObject> activeWindows = new List<GameObject>();
        for(int i = 0; i < transform.childCount; i++)
        {
            // Each child is checked with activeSelf, so a child counts even when a parent above it
            // is inactive.
            if (transform.GetChild(i) == null)
            {
                Debug.LogError("GetActiveWindows found a null in index " + i);
                continue;
            }
            if (transform.GetChild(i).gameObject.activeSelf)
            {
                activeWindows.Add(transform.GetChild(i).gameObject);
            }
        }

        foreach (var root in additionalRoots)
        {
            for (int i = 0; i < root.transform.childCount; i++)
            {
                if (root.transform.GetChild(i) == null)
                {
                    Debug.LogError("GetActiveWindows found a null in index " + i + "(other)");
                    continue;
                }
                if (root.transform.GetChild(i).gameObject.activeSelf)
                {
                    activeWindows.Add(root.transform.GetChild(i).gameObject);
                }
            }
        }

        return activeWindows;
    }

    public override int DebugGetActiveWindowsCount()
    {
        // Returns the same number as GetActiveWindows().Count but without allocating a list, which
        // matters because LateUpdate calls it every frame.
        int count = 0;
        for (int i = 0; i < transform.childCount; i++)
        {
            if (transform.GetChild(i) == null)
            {
                Debug.LogError("GetActiveWindowsCount found a null in index " + i);
                continue;
            }
            if (transform.GetChild(i).gameObject.activeSelf)
            {
                count++;
            }
        }

        foreach (var root in additionalRoots)
        {
            for (int i = 0; i < root.transform.childCount; i++)
            {
                if (root.transform.GetChild(i) == null)
                {
                    Debug.LogError("GetActiveWindowsCount found a null in index " + i + " (other)");
                    continue;
                }
                if (root.transform.GetChild(i).gameObject.activeSelf)
                {
                    count++;
                }
            }
        }

        return count;
    }

    public override string DebugGetQueuedWindowsList()
    {
        return GetQueuedWindowNames();
    }

    public string GetActiveWindowNames()
    {
        string names = string.Empty;

        for (int i = 0; i < transform.childCount; i++)
        {
            if (transform.GetChild(i).gameObject.activeSelf)
            {
                names += transform.GetChild(i).name + "\n";
            }
        }

        foreach (var root in additionalRoots)
        {
            for (int i = 0; i < root.transform.childCount; i++)
            {
                if (root.transform.GetChild(i).gameObject.activeSelf)
                {
                    names += root.transform.GetChild(i).name + "\n";
                }
            }
        }
        return names;
    }

    public override int DebugGetQueuedWindowsCount()
    {
        return queuedWindows.Count;
    }

    public string GetQueuedWindowNames()
    {
        string names = string.Empty;
        
        for (int i = 0; i < queuedWindows.Count; i++)
        {
            // Each line reads as name followed by priority, for example "LevelUp (1)".
            names += queuedWindows[i].windowObject.name + " (" + queuedWindows[i].priorityIndex + ")" + "\n";
        }

        return names;
    }

    public string GetWindowRootNames()
    {
        string names = string.Empty;

        for(int i = 0; i < additionalRoots.Length; i++)
        {
            names += additionalRoots[i].name + "\n";
        }

        return names;
    }

    private bool isDuplicate(GameObject window)
    {
        bool isDup = false;
        if (queuedWindows.Count > 0)
        {
            for (int i = 0; i < queuedWindows.Count; i++)
            {
                // Windows are matched by object identity, not by name.
                if (queuedWindows[i].windowObject == window){
                    isDup = true;
                    break;
                }
            }
        }
        return isDup;
    }
    private void RemoveFromQueue(GameObject window)
    {
        // When called with null, this finds the first entry whose window is null or destroyed,
        // since Unity's equality treats destroyed objects as null.
        WindowAttributes att = FindWindowAttributeFromObject(window);
        queuedWindows.Remove(att);
    }

    private WindowAttributes FindWindowAttributeFromObject(GameObject window)
    {
        WindowAttributes ret = null;
        for (int i = 0; i < queuedWindows.Count; i++)
        {
            if (queuedWindows[i].windowObject == window)
            { 
                ret = queuedWindows[i];
                break;
            }
        }
        return ret;
    }

    private void SortListByPriority()
    {
        queuedWindows.Sort( delegate(WindowAttributes x,WindowAttributes y) {
            // Sorts ascending, so index 0 (big win) comes before 1, 2 and the default 128.
            return x.priorityIndex.CompareTo(y.priorityIndex);
        });
    }

    public void ShowBackground(WindowDarkenType darkenType)
    {
        switch (darkenType)
        {
            case WindowDarkenType.None:
                FadeAndDisableActiveBackgrounds(0.15f, 0f);
                break;
            case WindowDarkenType.Full:
                // Nothing happens if the full panel is already showing and not fading out, so an
                // ongoing fade-in is not restarted each frame.
                if (!backgroundFull.activeInHierarchy || IsFadingOut(backgroundFull))
                {
                    // Other panels are faded out before this one is activated, so the new panel is
                    // not caught by that fade.
                    FadeAndDisableActiveBackgrounds(0.15f, 0f);
                    NGUITools.SetActive(backgroundFull, true);
                    // Fades the panel to 0.75 alpha over 0.15 seconds.
                    TweenAlpha.Begin(backgroundFull, 0.15f, 0.75f);
                    
                }
                break;
            case WindowDarkenType.Banner:
                if (!backgroundBanner.activeInHierarchy || IsFadingOut(backgroundBanner))
                {
                    FadeAndDisableActiveBackgrounds(0.15f, 0f);

					NGUITools.SetActive(backgroundBanner,true); 
					TweenAlpha.Begin(backgroundBanner,0.15f,0.75f);
                }
                break;
        }
    }

    public void FadeAndDisableActiveBackgrounds(float duration = 0.15f, float alpha = 1f)
    {
        foreach (var background in backgrounds)
        {
            if (background.activeInHierarchy)
            {
                TweenAlpha.Begin(background, duration, alpha);

                // Only a target alpha of exactly 0 schedules disabling. The default of 1 just
                // tweens active panels back to fully opaque.
                if (alpha == 0)
                    StartCoroutine(WaitAndDisableBackground(background, duration));
            }
        }
    }

    IEnumerator WaitAndDisableBackground(GameObject go, float delay)
    {
        // The early exit stops a second disable for a panel that was already turned off. After the
        // delay the panel is disabled only if it is still fading out.
        if (!go.activeInHierarchy)
            yield break;    //already called and disabled
        yield return new WaitForSeconds(delay);
        if (IsFadingOut(go))
            NGUITools.SetActive(go, false);
    }

    private bool IsFadingOut(GameObject go)
    {
        var tween = go.GetComponent<TweenAlpha>();
        return tween != null && tween.to == 0f;
    }

    public void SetBackgroundsActive(bool active)
    {
        foreach (var background in backgrounds)
        {
            NGUITools.SetActive(background, active);
        }
    }

    public void AllowClickThrough(bool allow)
    {
        // The click-stop collider is active exactly when clicks must not pass through to the UI
        // behind it.
        NGUITools.SetActive(backgroundClickStop, !allow);
    }
}
