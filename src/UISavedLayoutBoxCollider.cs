using UnityEngine;

/// <summary>
/// UISavedLayoutBoxCollider - Child class for UISavedLayout.
/// When added to a game object that has a UIBoxCollider,
/// this class will update the UIBoxCollider's size and position to
/// match a portrait or landscape layout configuration.
/// The layout is saved after a screen resize and reloaded when the app starts.
/// Use game mode is not supported in this class ... currently.
/// </summary>

[AddComponentMenu("UISavedLayouts/UI Saved Layout Box Collider")]
[ExecuteInEditMode]
[RequireComponent(typeof(BoxCollider))]
public class UISavedLayoutBoxCollider : UISavedLayout
{
	[System.Serializable]
	public class UISavedLayoutDataBoxCollider 
	{
		public bool saveNow;
		public Vector3 center;
		public Vector3 size = new Vector3(1, 1, 1);
	}
	
	private UISavedLayoutDataBoxCollider currentLayout;
	// public access so we can use inspector
	public UISavedLayoutDataBoxCollider portraitLayout;
	public UISavedLayoutDataBoxCollider landscapeLayout;
	
	private BoxCollider _BoxColl = null; 
	private BoxCollider BoxColl { 
		get 
		{
			if (null == _BoxColl) 
			{
				_BoxColl = gameObject.GetComponent<BoxCollider>();
			}
			return _BoxColl;
		}
	}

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

		
		BoxColl.center = currentLayout.center;
		BoxColl.size   = currentLayout.size;
	}
	
	
	private void saveNow(UISavedLayoutDataBoxCollider layout)
	{
		layout.saveNow = false;
		
		layout.center = BoxColl.center;
		layout.size = BoxColl.size;
	}
}
