/*
 * Debug overlay that shows the window manager's current window and its queue. Clicking the object
 * turns the overlay on, and the X button turns it off. Start deactivates the object unless
 * AllowedDevices.CompanyDevice() returns true.
 */
using UnityEngine;

public class DebugUI : MonoBehaviour 
{
    private bool isDisplaying = false;

    void OnGUI()
    {
        if (isDisplaying)
        {
            DrawUI();
        }
    }

    string GetCurrentWindowName()
    {
        return AbstractWindowsManager.Instance.DebugGetCurrentWindowName();
    }

    string GetQueuedWindowsList()
    {
        return AbstractWindowsManager.Instance.DebugGetQueuedWindowsList();
    }


    void Start()
    {
        if (!AllowedDevices.CompanyDevice())
        {
            NGUITools.SetActive(this.gameObject, false);
        }
    }

    void DrawUI()
    {
        // Centres a half-size area: on a 1920x1080 screen the rect is x 480, y 270, width 960,
        // height 540.
        GUILayout.BeginArea(new Rect(Screen.width / 2 - (Screen.width / 2) / 2, Screen.height / 2 - (Screen.height / 2) / 2, Screen.width / 2, Screen.height / 2), GUIStyle.none);

        GUI.color = Color.yellow;
        // Both strings are read from AbstractWindowsManager on every OnGUI pass while the overlay
        // is shown.
        GUILayout.Box("Displayed Window: " + GetCurrentWindowName() 
            + "\nQueued Windows: " + "\n" + GetQueuedWindowsList()
            );
        
        if (GUILayout.Button("X"))
        {
            isDisplaying = false;
        }
        GUILayout.EndArea();
    }

    void onDebugClicked()
    {
        isDisplaying = true;
    }

    /// <summary>
    /// Click handler that only sets isDisplaying; OnGUI does the drawing.
    /// </summary>
    void OnClick()
    {
        onDebugClicked();
    }
}
