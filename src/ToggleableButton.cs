/*
 * A two-state switch built from an On and an Off button object, only one of them shown at a time;
 * clicking On switches off and clicking Off switches on. Toggle mirrors the new state to follower
 * buttons, sends it to listed objects, and can save it under a PlayerPrefs key. Start takes the
 * first state from the saved key, else from a PushNotifier's notification setting, else from
 * startToggled.
 */
using System;
using UnityEngine;
using pririto.plugins;

public class ToggleableButton : MonoBehaviour 
{
#region serialized vars
    [SerializeField] ButtonClickedEvent OnButton;
    [SerializeField] ButtonClickedEvent OffButton;

    [SerializeField] ToggleableButton[] followers;

    [SerializeField] bool startToggled;
    [SerializeField] bool sendNotifications = false;
    [SerializeField] GameObject[] objectsToNotify = null;

    [SerializeField] string functionName = string.Empty;

    [SerializeField] bool isSavedState = false;
    [SerializeField] string savedStateKey = string.Empty;
#endregion

#region private vars
    private bool isInitialized = false;
#endregion

    void Start () 
    {
        // Handlers are attached before the first Toggle, which then shows the matching button.
        OnButton.ButtonClicked += HandleOnButtonClicked;
        OffButton.ButtonClicked += HandleOffButtonClicked;

        if(isSavedState && !string.IsNullOrEmpty(savedStateKey))
        {
            // An unset key reads as 1, so a saved switch starts on.
            Toggle(PlayerPrefs.GetInt(savedStateKey, 1) != 0);
            isInitialized = true;
        }
        else
        {
            PushNotifier pn = GetComponent<PushNotifier>();

            if(null != pn && !isInitialized)
            {
                bool isToggled = LocalNotificationsPlugin.IsNotificationEnabled(pn.PushType);

                if(NotificationType.None == pn.PushType)
                {
                    // For NotificationType.None the state comes from AllOn() and goes through
                    // PrivateSetOn, which only swaps visibility, with no followers, notifications
                    // or saving.
                    isToggled = LocalNotificationsPlugin.AllOn();
                    PrivateSetOn(isToggled);
                    isInitialized = true;
                }
                else
                {
                    Debug.LogWarning("BUUURRRRR: " + pn.PushType + " " + isToggled);
                    Toggle(isToggled);
                    isInitialized = true;
                }
            }
            else if(!isInitialized)
            {
                Toggle(startToggled);
            }
        }
    }

    //this function should only be called once, on Start
    private void PrivateSetOn(bool isOn)
    {
        NGUITools.SetActive(OnButton.gameObject, isOn);
        NGUITools.SetActive(OffButton.gameObject, !isOn);
    }

    public void Toggle(bool isOn)
    {
        NGUITools.SetActive(OnButton.gameObject, isOn);
        NGUITools.SetActive(OffButton.gameObject, !isOn);
        // Each follower calls Toggle in turn with no guard, so the follower links must not loop
        // back to this button.
        foreach(ToggleableButton b in followers)
        {
            b.Toggle(isOn);
        }

        if(sendNotifications)
        {
            foreach(GameObject go in objectsToNotify)
            {
                // DontRequireReceiver lets objects without a functionName method ignore the
                // message.
                go.SendMessage(functionName, isOn, SendMessageOptions.DontRequireReceiver);
            }
        }

        if(isSavedState && !string.IsNullOrEmpty(savedStateKey))
        {
            PlayerPrefs.SetInt(savedStateKey, isOn ? 1 : 0);
        }
    }

    private void HandleOnButtonClicked (object sender, EventArgs e)
    {
        Toggle(false);
    }

    private void HandleOffButtonClicked (object sender, EventArgs e)
    {
        Toggle(true);
    }
}
