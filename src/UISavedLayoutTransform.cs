using UnityEngine;

/// <summary>
/// UISavedLayoutTransform - Child class for UISavedLayout.
/// When added to a game object,
/// this class will update the localPosition, localRotation and localScale
/// to match a portrait or landscape layout configuration.
/// The layout is saved after a screen resize and reloaded when the app starts.
/// Use game mode is not supported in this class ... currently.
/// </summary>

[AddComponentMenu("UISavedLayouts/UI Saved Layout Transform")]
[ExecuteInEditMode]
public class UISavedLayoutTransform : UISavedLayout
{
	[System.Serializable]
	public class UISavedLayoutData 
	{
		public bool saveNow;
		public Vector3 position;
		public Vector3 rotation;
		public Vector3 scale = new Vector3(1, 1, 1);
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
		
		transform.localPosition = currentLayout.position;
		transform.localRotation = Quaternion.Euler(currentLayout.rotation);
		transform.localScale    = currentLayout.scale;
	}
	
	private void saveNow(UISavedLayoutData layout)
	{
		layout.saveNow = false;
		
		layout.position = transform.localPosition;
		layout.rotation = transform.localRotation.eulerAngles;
		layout.scale = transform.localScale;
	}
}
