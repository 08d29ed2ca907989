using UnityEngine;

/// <summary>
/// UISavedLayoutTransformPivot - Child class for UISavedLayout.
/// When added to a game object that has a UIWidget,
/// this class will update the UIWidget's Pivot point
/// to match a portrait or landscape layout configuration.
/// The layout is saved after a screen resize and reloaded when the app starts.
/// Use game mode is not supported in this class ... currently.
/// </summary>

[AddComponentMenu("UISavedLayouts/UI Saved Layout Transform Pivot")]
[ExecuteInEditMode]
public class UISavedLayoutTransformPivot : UISavedLayout
{
	private UIWidget mWidget;

	[System.Serializable]
	public class UISavedLayoutData 
	{
		public bool saveNow;
		public UIWidget.Pivot pivot = UIWidget.Pivot.Center;
	}
	
	private UISavedLayoutData currentLayout;
	// public access so we can use inspector
	public UISavedLayoutData portraitLayout;
	public UISavedLayoutData landscapeLayout;
	
	[SerializeField]
	bool zeroX = false;
	
	bool zeroXLate = false;
	
	private UIWidget uiWidget
	{
		get
		{
			if (mWidget == null)
			{
				mWidget = this.transform.GetComponent<UIWidget>();
			}
			return mWidget;
		}
	}

    protected void Update()
    {}
	
	protected void LateUpdate()
	{
		if(zeroXLate)
		{
			Vector3 setPos = new Vector3(0, transform.localPosition.y, transform.localPosition.z);
			gameObject.transform.localPosition = setPos;
			zeroXLate = false;
		}
	}
	
	protected override void Reposition(UISavedLayoutType layout)
	{
		base.Reposition(layout);
		
		if(layout == UISavedLayoutType.Portrait)
		{
			currentLayout = portraitLayout;
		}else{
			currentLayout = landscapeLayout;
		}
		
		uiWidget.pivot = currentLayout.pivot;
		
		if(zeroX)
		{
			zeroXLate = true;
		}
	}
	
	private void saveNow(UISavedLayoutData layout)
	{
		layout.saveNow = false;
		
		layout.pivot = uiWidget.pivot;
	}
}
