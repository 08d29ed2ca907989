using UnityEngine;

/// <summary>
/// UISavedLayoutTweenRotation - Child class for UISavedLayout.
/// When added to a game object that has a TweenRotation,
/// this class will update the from dna to rotation within the 
/// TweenRotation to match a portrait or landscape layout configuration.
/// The layout is saved after a screen resize and reloaded when the app starts.
/// Use game mode is not supported in this class ... currently.
/// </summary>

[AddComponentMenu("UISavedLayouts/UI Saved Layout Tween Rotation")]
[ExecuteInEditMode]
public class UISavedLayoutTweenRotation : UISavedLayout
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
		
		TweenRotation tween = gameObject.GetComponent<TweenRotation>();
		
		tween.to = currentLayout.to;
		tween.from = currentLayout.from;
	}
	
	private void saveNow(UISavedLayoutData layout)
	{
		layout.saveNow = false;
		
		layout.to = gameObject.GetComponent<TweenRotation>().to;
		layout.from = gameObject.GetComponent<TweenRotation>().from;
	}
}
