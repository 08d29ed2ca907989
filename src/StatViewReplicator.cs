using UnityEngine;
using System;

/// <summary>
///  	StatViewReplicator.cs
/// 	Replicates the currency stat view in another parent GameObject.
/// 	Allows for it to be placed in a menu over a clone of the main  stat view, ex for tower level changes.
/// 	Can also be used when holdDisplayValue is true to keep the same credit/gem view during shop transitions.
/// 	Assummes there is a StatView GameObject in the parent scene.
/// 	
/// 	Note: To prevent issues with being initialized before kingBuilder is, we do Init() explicitly from this.Awake() and when
/// 	exiting one kingbuilder transition to another - do not destroy - where the StatViewReplic intentionally is active but initialized from another scene (level 14=>15)
/// </summary>
public class StatViewReplicator : MonoBehaviour
{
    public GameObject StatViewDuplicateParent;
    public bool matchStatScreenPosition;
    public bool holdDisplayValue;

    private GameObject StatViewDuplicateObject;
    [NonSerialized]
    public CurrencyStatView StatViewDuplicate;

    private WorldToScreenSpaceAnchor StatsViewAnchor;
    private GameObject currencyStatView;
    private GameObject CurrentSceneStatView
    { get {
            if (null == currencyStatView)
            {
                currencyStatView = GameObject.FindGameObjectWithTag("PlayerCreditsStatView");
            }
            if (null == currencyStatView)
            {
                return null;
            }
            return currencyStatView;
        } 
    }
    bool initialized = false;
    string sceneInitialized = string.Empty;

	// Use this for initialization
	void Awake ()
	{
	    Init();
	}

    private void Init()
    {
        if (initialized && matchStatScreenPosition && sceneInitialized != Application.loadedLevelName)
        {
            // need to reinit when switching from a scene that doesn't require this to one that does e.g. battle to BackYard, then back to battle
            if (null == CurrentSceneStatView)
            {
                return;
            }
            Destroy(StatViewDuplicateObject);
            StatsViewAnchor = null;
            initialized = false;
        }
        // do all inits only once
        if (initialized)
        {
            return;
        }
        if (null == CurrentSceneStatView)
        {
            return;
        }

        // duplicate it
        StatViewDuplicateObject = NGUITools.AddChild(CurrentSceneStatView.transform.parent.gameObject, CurrentSceneStatView);

        // put it where we want
        if (null == StatViewDuplicateParent)
        {
            StatViewDuplicateParent = this.gameObject;
        }

        StatViewDuplicateObject.transform.parent = StatViewDuplicateParent.transform;
        NGUITools.SetLayer(StatViewDuplicateObject, StatViewDuplicateParent.layer);
        StatViewDuplicateObject.tag = StatViewDuplicateParent.tag;

        StatViewDuplicateObject.transform.localScale = Vector3.one;

        // if we are matching to the orig stat screen position, use a worldToScreenSpace anchor etc
        if (matchStatScreenPosition)
        {
            Camera orig_camera = CurrentSceneStatView.transform.GetComponentInParent<Camera>();
            Camera new_camera = StatViewDuplicateObject.transform.GetComponentInParent<Camera>();

            StatsViewAnchor = StatViewDuplicateObject.AddComponent<WorldToScreenSpaceAnchor>();
            StatsViewAnchor.anchorTo = CurrentSceneStatView.transform;
            StatsViewAnchor.screenCamera = new_camera;
            StatsViewAnchor.worldCamera = orig_camera;
            StatsViewAnchor.ignoreZ = true;
            StatsViewAnchor.doOnce = true;
            StatViewDuplicateObject.transform.localPosition = new Vector3(StatViewDuplicateObject.transform.localPosition.x, StatViewDuplicateObject.transform.localPosition.y, 0);
        }
        else
        {
            StatViewDuplicateObject.transform.localPosition = Vector3.zero;
        }
        // if there is no panel, add one, for render queue ordering
        StatViewDuplicateObject.AddComponent<UIPanel>();
        
        //  destroy the duplicate's buy popup stuff
        StatViewDuplicate = StatViewDuplicateObject.GetComponent<CurrencyStatView>();
        StatViewDuplicate.SetHoldDisplayValue(holdDisplayValue);

        ButtonOpenStore[] childButtonOpenStore = StatViewDuplicateObject.GetComponentsInChildren<ButtonOpenStore>(true);
        if (null != childButtonOpenStore && childButtonOpenStore.Length > 0)
        {
            for (int i = 0; i < childButtonOpenStore.Length; ++i)
            {
                NGUITools.Destroy(childButtonOpenStore[i].gameObject);
            }
        }

        NGUITools.SetActive(StatViewDuplicateObject, false);
        initialized = true;
        sceneInitialized = Application.loadedLevelName;

        StatViewDuplicate.DisableCurrencyGlow();

        if (StatViewDuplicate.GetComponent<UISavedLayout>())
        {
            Destroy(StatViewDuplicate.GetComponent<UISavedLayout>());
        }
    }

    /// <summary>
    /// Sets the stat view active.
    /// </summary>
    /// <param name="active">If set to <c>true</c> active.</param>
    /// <param name="holdValueBeforeEnable">If set to <c>true</c> hold value before enable.</param>
    public void SetStatViewActive(bool active, bool holdValueBeforeEnable = false)
	{
        Init();
        if (null == StatViewDuplicateObject)
        {
            return;
        }

       if (null != StatsViewAnchor)
       {
           StatsViewAnchor.enabled = StatsViewAnchor.anchorTo != null;
           StatsViewAnchor.doOnce = StatsViewAnchor.anchorTo != null;
       }

        if (holdValueBeforeEnable)
        {
            StatViewDuplicate.SetHoldDisplayValue(true);
        }
        // activate our stat view
        NGUITools.SetActive(StatViewDuplicateObject, active);
	    if (holdValueBeforeEnable)
	    {
            Invoke("DelayedUnSetHoldDisplayValue", 0.15f);
        } 
	}

    private void DelayedUnSetHoldDisplayValue()
    {
        StatViewDuplicate.SetHoldDisplayValue(false);
    }

    void OnDisable()
    {
        CancelInvoke();
        // remove hold display value
        if (null != StatViewDuplicate)
        {
            StatViewDuplicate.SetHoldDisplayValue(false);
        }
        SetStatViewActive(false);
    }
	
}
