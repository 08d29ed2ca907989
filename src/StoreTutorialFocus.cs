/*
 * Runs a one-time store tutorial that lifts a store item onto a given panel above a fading dark
 * background, then puts it back after the player taps the preferred store button or a
 * BackupFreeRedeemed notification arrives. A PlayerPrefs flag records that the tutorial was shown.
 * Awake saves the item's position and subscribes to both triggers only while the flag is unset and
 * StoreController.ShouldShowFreeItem is true. OnEnable focuses when isPlayerOutOfCredits, the
 * unset flag and that store check all pass; either trigger then waits for the fade, restores the
 * item and unsubscribes.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Puts the preferred item on the top layer of panel (positions it normally, basically) with a dark background
/// and forces the player to use it
/// </summary>
public class StoreTutorialFocus : MonoBehaviour
{
	#region Fields
    private const string OOCTUTORIALKEY = "OOCTUTORIALKEY";

    public GameObject preferredStoreButton;
    public TweenAlpha backgroundAlpha;
    public UIPanel panel;
    public GameObject affectedObject;

	private Transform targetParent;
	private bool hasClicked;
    private Vector3 originalLocalPos = Vector3.zero;
	#endregion

	#region Properties
    /// <summary>
    /// Any stored value of 1 or more counts as shown; setting writes 1 or 0 and saves at once, so
    /// the flag survives restarts.
    /// </summary>
    private bool AlreadyDisplayed
    {
        set
        {
            PlayerPrefs.SetInt(OOCTUTORIALKEY, value == true ? 1 : 0);
            PlayerPrefs.Save();
        }

        get
        {
            if (PlayerPrefs.GetInt(OOCTUTORIALKEY, 0) < 1)
            {
                return false;
            }
            else
            {
                return true;
            }
        }
    }
	#endregion

	#region Methods
    void Awake()
    {
        // If this setup is skipped, the click handler is never registered and BackupFreeRedeemed
        // is never observed, so the item cannot be unfocused by either trigger.
        if (!AlreadyDisplayed && StoreController.ShouldShowFreeItem)
        {
            originalLocalPos = affectedObject.transform.localPosition;
            RegisterEvent();
            NotificationCenter.DefaultCenter.AddObserver(this, "BackupFreeRedeemed");
        }
    }

    void OnEnable()
    {
        if (isPlayerOutOfCredits() && !AlreadyDisplayed && StoreController.ShouldShowFreeItem)
        {
            // The flag is set before focusing, and the click and notification handlers depend on
            // it because they act only once AlreadyDisplayed is true.
            AlreadyDisplayed = true;
            FocusPreferredItem(true);
        }
    }

    private bool isPlayerOutOfCredits()
    {
        return false;
    }

    private void BackupFreeRedeemed()
    {
        // hasClicked makes the unfocus run once even when both the notification and a click
        // arrive.
        if (!hasClicked && AlreadyDisplayed)
        {
            hasClicked = true;
            FocusPreferredItem(false);
        }
    }

    private void RegisterEvent()
    {
        UIEventListener.Get(preferredStoreButton).onClick += OnStoreButtonClick;
    }

    private void UnRegisterEvent()
    {
        UIEventListener.Get(preferredStoreButton).onClick -= OnStoreButtonClick;
    }

    private void OnStoreButtonClick(GameObject sender)
    {
        if (!hasClicked && AlreadyDisplayed)
        {
            hasClicked = true;
            FocusPreferredItem(false);
        }
    }

    /// <summary>
    /// True reparents the item at once; false waits for the background fade before putting it back.
    /// </summary>
    public void FocusPreferredItem(bool isFocused)
    {
        if (isFocused)
        {
            SetFocus(affectedObject as GameObject);
        }
        else
        {
            StartCoroutine(yieldUnFocus(affectedObject as GameObject));
        }
    }

    void SetFocus(GameObject go)
    {
        if (go == null) { return; }

        TweenAlphaBG(true);
        // The old parent is kept in targetParent; yieldUnFocus returns early while it is null, so
        // unfocusing without a prior focus does nothing.
        targetParent = go.transform.parent.transform;
        // Reparenting under the panel at zero local position places the item at the panel's
        // origin.
        go.transform.parent = panel.transform;
        go.transform.localPosition = Vector3.zero;
        RedrawWidget(go);
    }

    /// <summary>
    /// Same restore as yieldUnFocus, but without waiting for the fade or enabling the store close
    /// tutorial.
    /// </summary>
    void UnFocus(GameObject go)
    {
        if (go == null) 
        { 
            return; 
        }

        TweenAlphaBG(false);
        go.transform.parent = targetParent;
        go.transform.localPosition = originalLocalPos;
        targetParent = null;

        RedrawWidget(go);
        UnRegisterEvent();
    }

    private IEnumerator yieldUnFocus(GameObject go)
    {
        if (go == null || targetParent == null) { yield break; }

        TweenAlphaBG(false);
        // Waiting delay plus duration lets the fade-out finish first; a 0.2 s delay and 0.3 s
        // duration wait 0.5 s.
        yield return new WaitForSeconds(backgroundAlpha.delay + backgroundAlpha.duration);
        go.transform.parent = targetParent;
        go.transform.localPosition = originalLocalPos;
        targetParent = null;

        RedrawWidget(go);
        UnRegisterEvent();

        //allow the store close tutorial to appear when this tutorial ends.
        UITutorialManager.canShowStoreCloseTutorial = true;
    }

    private void RedrawWidget(GameObject go)
    {
        // Inactive children are included, and each widget is told its parent changed and marked
        // dirty so it is redrawn under its new panel.
        UIWidget[] uiWidgets = go.GetComponentsInChildren<UIWidget>(true);
        foreach (UIWidget widgetParent in uiWidgets)
        {
            widgetParent.ParentHasChanged();
            widgetParent.MarkAsChanged();
        }
    }

    void TweenAlphaBG(bool play)
    {
        if (play == true)
        {
            NGUITools.SetActive(backgroundAlpha.gameObject, true);
            backgroundAlpha.Play(true);
        }
        else
        {
            backgroundAlpha.Play(false);
            // The background is deactivated only after the reverse tween has had time to end,
            // matching the wait in yieldUnFocus.
            StartCoroutine(SetActiveBGAlpha(false, backgroundAlpha.duration + backgroundAlpha.delay));
        }
    }

    private IEnumerator SetActiveBGAlpha(bool isActive, float delay)
    {
        yield return new WaitForSeconds(delay);
        NGUITools.SetActive(backgroundAlpha.gameObject, isActive);
    }
	#endregion
}
