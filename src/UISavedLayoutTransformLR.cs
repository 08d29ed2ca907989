using UnityEngine;

/// <summary>
/// UISavedLayoutTransformLR - Child class for UISavedLayout.
/// When added to a game object,
/// this class will update the localPosition, localRotation and localScale
/// to match a portrait or landscape layout configuration.
/// The layout is saved after a screen resize and reloaded when the app starts.
/// Right-handed Non-Game mode is supported in this class.
/// </summary>

[AddComponentMenu("UISavedLayouts/UI Saved Layout Transform L R")]
[ExecuteInEditMode]
public class UISavedLayoutTransformLR : UISavedLayout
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
	public UISavedLayoutData portraitLHLayout; // for lefties
	public UISavedLayoutData portraitRHLayout; // for righties
	public UISavedLayoutData landscapeLHLayout; // for lefties
	public UISavedLayoutData landscapeRHLayout; // for righties

	public Vector3 adjustOneCardDealtPos;
	string savedLRKey = "RightHandedEnabled";

    protected void Update()
    {}
	
	protected override void Reposition(UISavedLayoutType layout)
	{
		base.Reposition(layout);
		if(layout == UISavedLayoutType.Portrait)
		{
			if(PlayerPrefs.HasKey(savedLRKey) && PlayerPrefs.GetInt(savedLRKey) == 0)
			{
				currentLayout = portraitLHLayout;
			}else{
				currentLayout = portraitRHLayout;
			}
		}else{
			if(PlayerPrefs.HasKey(savedLRKey) && PlayerPrefs.GetInt(savedLRKey) == 0)
			{
				currentLayout = landscapeLHLayout;
			}else{
				currentLayout = landscapeRHLayout;
			}
		}

		Vector3 adjustPos = new Vector3(0,0,0);

		if(PlayerPrefs.HasKey(savedLRKey) && PlayerPrefs.GetInt(savedLRKey) == 1
		   && Solitaire.Instance != null && Solitaire.Instance.gameMode == 1)
		{
			adjustPos = adjustOneCardDealtPos;
		}

		transform.localPosition = currentLayout.position + adjustPos;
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
