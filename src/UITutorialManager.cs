/*
 * Runs the tutorial spotlight for the store, change-bet and max-bet buttons. QueWindow records a
 * tutorial type and enables the TutorialWindowHandle popup, whose OnEnable calls ShowQueued. Focus
 * then moves the target button under the tutorial panel, shows the panel and the matching
 * TutorialAnimationHandle, and ignores closing clicks for cancelTime seconds. Closing puts the
 * button back under its old parent, reverses the callout tweens and plays particle effects. On
 * timers based on the star tween, it then hides the group and panel and posts OnTutorialComplete,
 * which deactivates the popup.
 */
using UnityEngine;
using System.Collections;

public class UITutorialManager : MonoSingleton<UITutorialManager>  {
	public GameObject               storeButton;
    public TutorialAnimationHandle  storeButtonTutorial;
    public GameObject       		changeBetButton;
	public TutorialAnimationHandle	changeBetTutorial;
    public GameObject               maxBetButton;
    public TutorialAnimationHandle  maxBetTutorial;
    public ParticleSystem   		phaser;
    public ParticleSystem           lightPhaser;
	public TweenAlpha				tweenAlphaBG;
	public BoxCollider				windowBoxCollider;
    public UIPanel          panel;

    private const string CHANGEBETTUTORIAL_KEY = "CHANGEBETTUTORIAL";

	private bool			isAnimated;
    private bool            hasShownChangeBetMessage;

    public static bool canShowStoreCloseTutorial = false;
	/// <summary>
	/// Seconds after a focus during which panel clicks are ignored; Update counts mTime down from
	/// this value.
	/// </summary>
	private float			cancelTime = 2.0f;
	private float			mTime;
    /// <summary>
    /// Where the focused button came from; UnFocus restores it.
    /// </summary>
    private Vector3         orignialPosition = Vector3.zero;
    private Transform       targetParent;
    private GameObject      objectInFocus;
    private TutorialAnimationHandle activeGroup;
    private int             spinsWithoutBetChange;
    private int             totalSpinsWithoutBetChange = 7;
    private decimal			previousBetChange;

    private bool HasShownChangeBetMessage
    {
        get
        {
            // Stored as 0 or 1 and saved at once on write. Any stored value of 1 or more reads as
            // true.
            return PlayerPrefs.GetInt(CHANGEBETTUTORIAL_KEY, 0) < 1 ? false : true;
        }
        set
        {
            PlayerPrefs.SetInt(CHANGEBETTUTORIAL_KEY, !value ? 0 : 1);
            PlayerPrefs.Save();
        }
    }

    public enum E_TYPE
    {
        NONE,
        CHANGEBET,
        MAXBET,
        STORE
    }

    public E_TYPE QueuedTutorial
    {
        get { return queuedTutorial; }
    }
    private E_TYPE queuedTutorial;

    private bool isFocused;
    private Vector3 colliderBoundsPos = new Vector3(0, 0, 15);
    private Vector3 colliderBoundsNeg = new Vector3(0, 0, -100);

    void Awake()
    {
        hasShownChangeBetMessage = HasShownChangeBetMessage;
        
        // Every click on the tutorial panel is routed to OnClick.
        UIEventListener.Get(panel.gameObject).onClick += OnClick;

        AddNotificationObservers();
    }

    void Update () {
		if (isAnimated)
		{
			//Need to count down to finish animation for closing
			mTime -= Time.deltaTime;
			
			if (mTime <= 0)
			{
				isAnimated = false;
			}
		}
    }

	void OnClick(GameObject sender)
	{
		// A click closes the tutorial only after the focus delay has run out, and never closes the
		// change-bet tutorial, which closes through OnItemPressed instead.
		if (!isAnimated && activeGroup != changeBetTutorial)
        {
            PlayCloseAnimation();
		}
	}

    private void OnStoreClose()
    {
        // The static flag is cleared before queuing, so each time it is set, the store tutorial is
        // queued at most once.
        if (canShowStoreCloseTutorial)
        {
            canShowStoreCloseTutorial = false;
            QueWindow(E_TYPE.STORE);
        }
    }
    
	private void OnSpinEnded()
	{
	}

    private void OnBetSelectionChange()
    {
        OnItemPressed(null);
    }

    private void ForceCloseChangeBetTut()
    {
        //For pad, when the bet changes, close
        //for the tutorial box if still up.
        OnItemPressed(null);
    }

	private void OnItemPressed(string item)
    {
        // The change-bet group is reactivated first, so its reverse tweens can play even if
        // BetButtonClick hid it.
        changeBetTutorial.HideUI(true);
		PlayCloseAnimation();

        RegisterBetPopup(false);
	}

    private void BetButtonClick(GameObject sender)
    {
        changeBetTutorial.HideUI(false);
    }

    private void AddNotificationObservers()
    {
        NotificationCenter.DefaultCenter.AddObserver(this, "OnSpinEnded");
        NotificationCenter.DefaultCenter.AddObserver(this, "OnStoreClose");
    }

    private void RegisterBetPopup(bool register)
    {
    }

    private IEnumerator DelayedUnregister()
    {
        yield return new WaitForEndOfFrame();
        NotificationCenter.DefaultCenter.RemoveObserver(this, "OnBetSelectionChange");
    }


    public void QueWindow(E_TYPE tutorialType)
    {
        queuedTutorial = tutorialType;

        // The type is stored even when no handle exists for it, but the popup is enabled only when
        // one does.
        if (GetTutorialBasedOnType(queuedTutorial) == null)
        {
            Debug.LogWarning("[Tutorial Manager] No Tutorial listed. Continuing without tutorial");
            return;
        }

        ConnectionlessPopupManager.EnableWindow<TutorialWindowHandle>();
    }

    public void ShowQueued()
    {
        switch (queuedTutorial)
        {
            case E_TYPE.CHANGEBET:
                FocusBetButton();
            break;
            case E_TYPE.MAXBET:
                FocusMaxBet();
                break;
            case E_TYPE.STORE:
                FocusStoreButton();
            break;
            // NONE shows nothing.
            default:
                return;
        }
    }

    public TutorialAnimationHandle GetTutorialBasedOnType(E_TYPE type)
    {
        switch (type)
        {
            case E_TYPE.CHANGEBET:
                return changeBetTutorial;
            case E_TYPE.MAXBET:
                return maxBetTutorial;
            case E_TYPE.STORE:
                return storeButtonTutorial;
        }

        return null;
    }

    public void FocusStoreButton()
    {
        Focus(storeButton, storeButtonTutorial);
    }

    public void FocusMaxBet()
    {
        Focus(maxBetButton, maxBetTutorial);
    }

    public void FocusBetButton()
    {
        Focus(changeBetButton, changeBetTutorial);
        
        RegisterBetPopup(true);
    }

    private void Focus(GameObject objectToFocus, TutorialAnimationHandle objectGroup)
    {
        if (!enabled)
        {
            Debug.LogError("Tutorial manager component is not enabled. Please make sure that this is intended.");
            return;
        }

        // Only one button can be in focus at a time; only UnFocus clears the flag.
        if (isFocused)
        {
            Debug.Log("A tutorial object is already in focus");
            return;
        }

        isFocused = true;
        objectInFocus = objectToFocus;

        SetFocus(objectToFocus);

        activeGroup = objectGroup;

        SetActive(true);
        SetActiveGroup(true);

        // Starts the click-block countdown. With cancelTime 2, the panel ignores clicks for two
        // seconds.
        mTime = cancelTime;
        isAnimated = true;
    }

    private void SetFocus(GameObject go)
    {
        if (go == null)
        {
            return;
        }

        // Saves the button's parent and local position, moves it under the tutorial panel and sets
        // its local z to -15. RedrawWidget then refreshes its widgets for the new parent.
        orignialPosition = go.transform.localPosition;
        targetParent = go.transform.parent.transform;
        go.transform.parent = panel.transform;
        go.transform.localPosition = new Vector3(go.transform.localPosition.x, go.transform.localPosition.y, -15);
        RedrawWidget(go);
    }

    private void UnFocus(GameObject go)
    {
        if (go == null)
        {
            return;
        }

        if (!isFocused)
        {
            Debug.Log("Tutorial object is already out of focus");
            return;
        }

        isFocused = false;
        go.transform.parent = targetParent;
        go.transform.localPosition = orignialPosition;
        targetParent = null;
        RedrawWidget(go);
    }

    private void RedrawWidget(GameObject go)
    {
        // Includes inactive children, so hidden widgets are refreshed for the new parent as well.
        UIWidget[] widgetList = go.GetComponentsInChildren<UIWidget>(true);

        foreach(UIWidget widget in widgetList)
        {
            widget.ParentHasChanged();
            widget.MarkAsChanged();
        }
    }

    private void SetActive(bool isActive)
    {
        NGUITools.SetActive(panel.gameObject, isActive);
        windowBoxCollider.enabled = true;

        // The window collider's centre depends on the group: z -200 for the store tutorial and z
        // 15 for the others.
        if (activeGroup == storeButtonTutorial)
        {
            windowBoxCollider.center = new Vector3(0, 0, -200);
        }
        else
        {
            windowBoxCollider.center = new Vector3(0, 0, 15);
        }

        
    }

    private void SetActiveGroup(bool isActive)
    {
        NGUITools.SetActive(activeGroup.gameObject, isActive);
    }

    private void HideActive()
    {
        SetActive(false);
        // TutorialWindowHandle listens for this and deactivates itself.
        NotificationCenter.DefaultCenter.PostNotification(this, "OnTutorialComplete");
    }

    private void HideActiveGroup()
    {
        SetActiveGroup(false);
    }

	private void PlayCloseAnimation()
	{
        // The collider is disabled first so no clicks arrive while closing. Any pending Invoke
        // timers are cancelled before the new ones are scheduled.
        windowBoxCollider.enabled = false;
        UnFocus(objectInFocus);

		//Cancel the invoke for Hide UI
		CancelInvoke();

        // The particle burst is centred on the window and keeps its own z.
        phaser.transform.position = new Vector3(activeGroup.windowCenterNode.position.x, activeGroup.windowCenterNode.position.y, phaser.transform.position.z);

        // Must run before ParticlePhaseOut, because reversing the tweens rewrites
        // starPosition.delay, which the close timers read.
        activeGroup.PlayAll(false);
		phaser.Play();

        tweenAlphaBG.Play(false);

        ParticlePhaseOut();
	}

    private void ParticlePhaseOut()
    {
        // Example: a star duration of 0.5 and a reverse delay of 0.3 start the light burst at 1.0
        // s and hide the group and panel at 1.2 s.
        Invoke("yieldLightPhase", activeGroup.starPosition.duration + activeGroup.starPosition.delay + .2f);
        Invoke("HideActiveGroup", activeGroup.starPosition.duration + activeGroup.starPosition.delay + .4f);
        Invoke("HideActive", activeGroup.starPosition.duration + activeGroup.starPosition.delay + .4f);
    }

    private void yieldLightPhase()
    {
        // The light burst follows the star's world position and keeps its own z.
        lightPhaser.transform.position = new Vector3(activeGroup.starPosition.transform.position.x, activeGroup.starPosition.transform.position.y, lightPhaser.transform.position.z);
        lightPhaser.Play();
    }
}
