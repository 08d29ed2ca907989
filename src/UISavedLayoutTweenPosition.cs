using UnityEngine;

/// <summary>
/// UISavedLayoutTweenPosition - Child class for UISavedLayout.
/// When added to a game object that has a TweenPosition,
/// this class will update the from dna to position within the 
/// TweenPosition to match a portrait or landscape layout configuration.
/// The layout is saved after a screen resize and reloaded when the app starts.
/// Use game mode is not supported in this class ... currently.
/// </summary>

[AddComponentMenu("UISavedLayouts/UI Saved Layout Tween Position")]
[ExecuteInEditMode]
public class UISavedLayoutTweenPosition : UISavedLayout
{
	[System.Serializable]
	public class UISavedLayoutData 
	{
		public bool saveNow;
		public Vector3 from;
		public Vector3 to;
	}
	
	private UISavedLayoutData currentLayout;
	// public access so we can use inspector
	public UISavedLayoutData portraitLayout;
	public UISavedLayoutData landscapeLayout;

    protected void Update()
    {}
	
	protected override void Reposition(UISavedLayoutType layout)
	{
		base.Reposition(layout);
		
		if(layout == UISavedLayoutType.Portrait)
		{
			currentLayout = portraitLayout;
		}else{
			currentLayout = landscapeLayout;
		}
				
		TweenPosition tween = gameObject.GetComponent<TweenPosition>();
		
		tween.to = currentLayout.to;
		tween.from = currentLayout.from;
	}
	
	private void saveNow(UISavedLayoutData layout)
	{
		layout.saveNow = false;
		
		layout.to = gameObject.GetComponent<TweenPosition>().to;
		layout.from = gameObject.GetComponent<TweenPosition>().from;
	}
}
