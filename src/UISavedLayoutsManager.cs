using UnityEngine;

/// <summary>
/// UISavedLayoutsManager - Manager class to configure supported layout types,
/// identify crtical events and broadcast layout change events
/// </summary>

[AddComponentMenu("UISavedLayouts/UI Saved Layouts Manager")]
[ExecuteInEditMode]
public class UISavedLayoutsManager : MonoBehaviour 
{
	public const string OnLayoutChangedEvent = "RaiseOnLayoutChanged";
	public static UISavedLayoutType currentLayoutType = UISavedLayoutType.Landscape;
	private UISavedLayoutType lastLayoutType;

    private int numberOfLayouts;
    private int lastScreenSizeX;
	private int lastScreenSizeY;
	
	private static bool warnedOnce = false;
	private static UISavedLayoutsManager instance;

    public static UISavedLayoutsManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType(typeof(UISavedLayoutsManager)) as UISavedLayoutsManager;
            }

            if ((instance == null) && (!warnedOnce))
            {
                warnedOnce = true;
                Debug.LogWarning("No UISavedLayoutsManager...");
            }

            return instance;
        }
    }

    private UISavedLayoutsManager() { }


    void Awake()
    {
        // this will keep this configured singleton alive if it's instantiated
        // but that is probably not what we want long term so we'll
        // add logic later to work a little smarter about instantiation of this class
        if (Application.isPlaying)
		{
            // Detach this instance from the parent, make it a "root" GameObject, as
            // DontDestroyOnLoad keeps only root GameObjects:
            transform.parent = null;
 
			DontDestroyOnLoad(gameObject);
			 if (Instance != this)
                NGUITools.Destroy(gameObject);
 
            // Add the word "Instance" to the GameObject's name so it is easy to pick
            // out in the Hierarchy:
            name += " Instance";
		}
        numberOfLayouts = System.Enum.GetNames(typeof(UISavedLayoutType)).Length;
        lastLayoutType = currentLayoutType + 1;
        if (lastLayoutType >= (UISavedLayoutType)numberOfLayouts)
            lastLayoutType = UISavedLayoutType.Landscape;
    }
	
	void Start () 
	{
        CheckAspect();
    }

    private void ApplyAspect()
	{
		lastScreenSizeX = Screen.width;
		lastScreenSizeY = Screen.height;
		
		if (Screen.width > Screen.height)
		{
            currentLayoutType = UISavedLayoutType.Landscape;
		} else if (Screen.height >= Screen.width) {
            currentLayoutType = UISavedLayoutType.Portrait;
		}
	}
	
	void CheckAspect()
	{
		if ( Application.isPlaying )
		{			
			if ( (lastScreenSizeX != Screen.width) || (lastScreenSizeY != Screen.height) )
			{
				ApplyAspect();
				RaiseOnLayoutChanged();
			}
		} else {
			if (lastLayoutType != currentLayoutType)
			{
				UpdateLayoutInEditor();
			}
		}
	}
	
	void Update () 
	{
		CheckAspect();
		if ( Application.isEditor && Input.GetKeyUp(KeyCode.B) )
		{
			Debug.Log("^%^%^%^%^% Raise Layout Changed");
			RaiseOnLayoutChanged();
		}
	}
	
	void UpdateLayoutInEditor()
	{
		lastLayoutType = currentLayoutType;
		UISavedLayout[] myObjects = (UISavedLayout[])FindObjectsOfType(typeof(UISavedLayout));
		foreach (var go in myObjects)
		{
			go.OnLayoutChanged();
		}
	}
	
	private void RaiseOnLayoutChanged()
	{
        EventExtension.DispatchEvent(this.gameObject, OnLayoutChangedEvent);
    }
	
 		
	public void ToggleLayouts()
	{
        currentLayoutType = currentLayoutType + 1;
        if (currentLayoutType >= (UISavedLayoutType)numberOfLayouts)
            currentLayoutType = UISavedLayoutType.Landscape;
		
		RaiseOnLayoutChanged();
	}

    public void ToggleLayouts(UISavedLayoutType layout)
    {
        currentLayoutType = layout;

        RaiseOnLayoutChanged();
    }

    public void SetLayout(UISavedLayoutType currentLayoutType)
    {
        UISavedLayoutsManager.currentLayoutType = currentLayoutType;
        RaiseOnLayoutChanged();
    }
	
	void OnApplicationQuit()
	{
		if (Application.isEditor)
		{
			instance = null;
			UpdateLayoutInEditor();
		}
	}
}
