using UnityEngine;

/// <summary>
/// UISavedLayoutTransformGametype - Child class for UISavedLayout.
/// When added to a game object,
/// this class will update the localPosition, localRotation and localScale
/// to match a portrait or landscape layout configuration.
/// The layout is saved after a screen resize and reloaded when the app starts.
/// Use game mode conditional to support alternate layouts for each game mode.
/// </summary>

[AddComponentMenu("UISavedLayouts/UI Saved Layout Transform Gametype")]
[ExecuteInEditMode]
public class UISavedLayoutTransformGametype : UISavedLayout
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
	public UISavedLayoutData portraitSoloLayout;
	public UISavedLayoutData landscapeSoloLayout;
	public UISavedLayoutData portraitDuelLayout;
	public UISavedLayoutData landscapeDuelLayout;
	public UISavedLayoutData portraitClassicLayout;
	public UISavedLayoutData landscapeClassicLayout;

    protected void Update()
    {}
	
	protected override void Reposition(UISavedLayoutType layout)
	{
		base.Reposition(layout);
		
		if(layout == UISavedLayoutType.Portrait)
		{
			if(Solitaire.gameType == Solitaire.GameType.SOLO)
			{
				currentLayout = portraitSoloLayout;
			}else if(Solitaire.gameType == Solitaire.GameType.DUELS)
			{
				currentLayout = portraitDuelLayout;
			}else if(Solitaire.gameType == Solitaire.GameType.CLASSIC)
			{
				currentLayout = portraitClassicLayout;
			}

		}else{
			if(Solitaire.gameType == Solitaire.GameType.SOLO)
			{
				currentLayout = landscapeSoloLayout;
			}else if(Solitaire.gameType == Solitaire.GameType.DUELS)
			{
				currentLayout = landscapeDuelLayout;
			}else if(Solitaire.gameType == Solitaire.GameType.CLASSIC)
			{
				currentLayout = landscapeClassicLayout;
			}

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
