using UnityEngine;

/// <summary>
/// UISavedLayoutUIRoot - Child class for UISavedLayout.
/// When added to a game object that has a UIRoot, this class will
/// adjust the UIRoot layout to either scale to fit the screen aspect or set
/// UIRoot's height to match a layout configuration.
/// The layout is saved after a screen resize and reloaded when the app starts.
/// Use game mode is not supported in this class ... currently.
/// </summary>

[ExecuteInEditMode]
[RequireComponent(typeof(UIRoot))]
[AddComponentMenu("UISavedLayouts/UI Saved Layout UIRoot")]
public class UISavedLayoutUIRoot : UISavedLayout
{
	private UIRoot uiRoot;
	public Vector2 baseAspectRatio = new Vector2(3f,2f);
	public int landscapeBaseHeight = 480;
	public int portraitBaseHeight = 480;
    public bool scaleToFitAspect = true;
	
	protected override void Awake()
	{
		base.Awake ();
		uiRoot = gameObject.GetComponent<UIRoot>();
	}

	protected void Update ()
	{
	}
	
	protected override void Reposition(UISavedLayoutType layout)
	{
		base.Reposition(layout);
		
		if (uiRoot == null) 
		{
			uiRoot = gameObject.GetComponent<UIRoot>();
		}
		
		if ( (uiRoot != null) && (scaleToFitAspect) )
		{
			adjustAspect();
		} else if ((uiRoot != null) && (!scaleToFitAspect))
		{
			if (layout == UISavedLayoutType.Landscape)
			{
				uiRoot.manualHeight = landscapeBaseHeight;
			} else {
				uiRoot.manualHeight = portraitBaseHeight;				
			}
		}
	}
	
	private void OnEnable()
	{
		if (scaleToFitAspect)
		{
			adjustAspect();
		}
	}

	private void adjustAspect()
	{
		float width = UnityEngine.Screen.width;
		float height = UnityEngine.Screen.height;
		float newUIHeight = 0.0f;
		if (UnityEngine.Screen.width > UnityEngine.Screen.height)
		{
			if ( ((float)height)/width >  baseAspectRatio.y/baseAspectRatio.x )
			{
				newUIHeight = ((float)baseAspectRatio.x / Screen.width) / 
					((float)baseAspectRatio.y/Screen.height) * landscapeBaseHeight;
			} else {
				newUIHeight = landscapeBaseHeight;
			}
		} else {
			if ( ((float)width)/height >  baseAspectRatio.y/baseAspectRatio.x )
			{
				newUIHeight = portraitBaseHeight;
			} else {
				newUIHeight = ((float)baseAspectRatio.y / Screen.width) / 
					((float)baseAspectRatio.x/Screen.height) * portraitBaseHeight;
			}
		}
		
		uiRoot.manualHeight = (int)newUIHeight;
	}
}
