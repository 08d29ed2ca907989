/*
 * Shows or hides its GameObject depending on whether a named feature is unlocked, and can
 * auto-click that feature when FeatureLocker requests a launch. Awake subscribes FeatureCheck to
 * FeatureLocker.CheckFeatureCreepers. On enable, each check reloads the feature's unlock level,
 * purchase rule and launch flag by name, then applies CheckLock. Features with launch options also
 * subscribe to LaunchFeatureCreepers and join FeatureLocker's RegisteredLaunchCreeps list. Once
 * the feature unlocks, the component unsubscribes from both events and stops reacting to further
 * checks.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// FeatureCreeper.cs
/// Check and unlock GameObjects based on user progress
/// </summary>

public class FeatureCreeper : MonoBehaviour 
{
   #region Feature Names
    // Check out the FeatureLocker prefab for a current list of featurenames
    #endregion
    [HideInInspector]
    public string featureName = string.Empty;
    /// <summary>
    /// Inverts the result: false keeps the object active while locked and hides it on unlock, while
    /// true does the opposite.
    /// </summary>
    public bool hidesInstead;
	private int unlockLevel;
    private bool purchaseRequired;
    private bool launchOptions;
    
    /// <summary>
    /// Set once and never cleared; after that, CheckLock returns at once.
    /// </summary>
    private bool alreadyUnlocked;

    private bool isReady;

    private LoadSceneButton loadSceneButton;
    
	// Use this for initialization
	void Awake () 
    {
        RegisterCheck();
	}

    void Start()
    {
        // Only the first LoadSceneButton found among the children, including inactive ones, is
        // used for launching.
        LoadSceneButton[] loadScenes = transform.GetComponentsInChildren<LoadSceneButton>(true);
        if (loadScenes.Length > 0)
        {
            loadSceneButton = loadScenes[0];
        }

        // unlockLevel stays 0 until SetUp has read a feature, so this covers a creeper that has
        // not been set up yet, or a level-0 feature.
        if (unlockLevel == 0)
        {
            FeatureCheck(true);
        }

        // A launch requested before this creeper existed is picked up here from the static
        // featureToLaunch.
        if (FeatureLocker.featureToLaunch != string.Empty)
        {
            LaunchFeature(FeatureLocker.featureToLaunch);
        }
    }

    void OnEnable()
    {
        FeatureCheck(true);
    }

	void OnDestroy()
	{
        UnregisterCheck();
        UnregisterLaunch();
	}

    void RegisterCheck()
    {
        FeatureLocker.CheckFeatureCreepers += FeatureCheck;
    }

    void RegisterLaunch()
    {
        // Removing before adding prevents a double subscription when SetUp runs more than once.
        FeatureLocker.LaunchFeatureCreepers -= LaunchFeature;
        FeatureLocker.LaunchFeatureCreepers += LaunchFeature;
        if (!FeatureLocker.Instance.RegisteredLaunchCreeps.Contains(this))
        {
            FeatureLocker.Instance.RegisteredLaunchCreeps.Add(this);
        }
    }

    void UnregisterCheck()
    {
        FeatureLocker.CheckFeatureCreepers -= FeatureCheck;
        // FeatureLocker.Instance can already be null while objects are being destroyed, so the
        // list removal is guarded.
        if (FeatureLocker.Instance != null)
        {
            FeatureLocker.Instance.RegisteredLaunchCreeps.Remove(this);
        }
    }

    void UnregisterLaunch()
    {
        FeatureLocker.LaunchFeatureCreepers -= LaunchFeature;
    }

    void SetUp(FeatureLocker.LockedFeature feature)
    {
        // With no feature of this name, only this component is destroyed; the GameObject stays as
        // it is.
        if (feature == null)
        {
            UnregisterLaunch();
            Destroy(this);
            return;
        }
        
        unlockLevel = feature.unlockLevel;
        purchaseRequired = feature.purchaseRequired;
        launchOptions = feature.launchOptions;
        
        if (launchOptions)
        {
            // We need to check whether or not we need to launch something
            // This check needs to flow through to every launchable bit
            RegisterLaunch();
        }
    }

    void FeatureCheck(bool init = false)
    {
        if (init)
        {
            // Passing true reloads the feature settings before the lock is evaluated; the event
            // path passes the default false.
            SetUp(FeatureLocker.Instance.GetFeatureFromName(featureName));
        }

        CheckLock();
    }

    public void LaunchFeature(string launchName)
    {
        // Every launch-capable creeper receives every launch event, so each one filters by its own
        // featureName.
        if (launchOptions && launchName == featureName)
        {
            if (loadSceneButton == null)
            {
                // Without a button, the creeper unsubscribes but leaves featureToLaunch set for
                // others.
                Debug.LogError("GameScene creeper launching");
                UnregisterLaunch();
                return;
            }

            if(loadSceneButton != null)
            {
                loadSceneButton.OnClick();
            }
            else
            {
                if(null == this.transform)
                {
                    Debug.LogError("Getting a null transform on " + this.name + ", featureCreeper for " + featureName);
                }
                else
                {
                    RecurisivelySendMessage(this.transform);
                }
            }
            // Clearing the pending name and unsubscribing makes a launch happen at most once.
            FeatureLocker.featureToLaunch = string.Empty;
            UnregisterLaunch();
        }
    }
    
    private void RecurisivelySendMessage(Transform t)
    {
        if(null == t)
        {
            Debug.LogError("Getting a null transform on " + t.name + ", featureCreeper for " + featureName);
            return;
        }
        // Sends OnClick to this transform, then to every descendant depth-first; objects without a
        // handler are skipped.
        t.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);

        if (t.childCount > 0)
        {
            foreach (Transform child in t)
            {
                if(null == child)
                {
                    Debug.LogError("Getting a null child transform on " + this.name + ", featureCreeper for " + featureName);
                }
                else
                {
                    RecurisivelySendMessage(child);
                }
            }
        }
    }

    public void doFeatureCheck(bool check = true)
    {
        FeatureCheck(check);
    }
    
	void CheckLock()
	{
	    if (alreadyUnlocked)
	    {
	        return;
	    }
		
        // Check for purchaser
        if (purchaseRequired && !FeatureLocker.PlayerIsPurchaser)
        {
            NGUITools.SetActive(gameObject, hidesInstead ? false : true);
            return;
        }

        // Example: unlockLevel 5 with PlayerLevel 3 and hidesInstead false keeps the object
        // active; at level 5 it is deactivated for good.
        if (FeatureLocker.Instance.PlayerLevel >= unlockLevel)
        {
            alreadyUnlocked = true;
            // Get rid of stuff we don't need - freeing up space
            UnregisterCheck();
            UnregisterLaunch();
            NGUITools.SetActive(gameObject, hidesInstead ? true : false);
        }
        else
        {
            NGUITools.SetActive(gameObject, hidesInstead ? false : true);    
        }
	}
}
