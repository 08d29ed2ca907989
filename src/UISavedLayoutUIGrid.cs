using UnityEngine;

/// <summary>
/// UISavedLayoutUIGrid - Child class for UISavedLayout.
/// When added to a game object that has a UIGrid, this class will
/// adjust the UIGrid arrangement, maxPerLine, cellWidth and cellHeight
/// to match the layout configuration.
/// The layout is saved after a screen resize and reloaded when the app starts.
/// Use game mode is not supported in this class ... currently.
/// </summary>

[AddComponentMenu("UISavedLayouts/UI Saved Layout UIGrid")]
[ExecuteInEditMode]
[RequireComponent(typeof(UIGrid))]
public class UISavedLayoutUIGrid : UISavedLayout {
	[System.Serializable]
	public class UISavedLayoutUIGridData 
	{
		public int maxPerLine;
		public UIGrid.Arrangement arrangement = UIGrid.Arrangement.Vertical;
		public int cellWidth = 160;
		public int cellHeight = 150;
	}
	
	private UISavedLayoutUIGridData currentLayoutData;
	// public access so we can use inspector
	public UISavedLayoutUIGridData portraitLayoutData;
	public UISavedLayoutUIGridData landscapeLayoutData;
	public bool repositionOnLayoutChange;
	
	private UIGrid grid;

	protected override void Awake()
	{
		base.Awake();
		grid = this.GetComponent<UIGrid>();
	}
	
	protected override void Reposition(UISavedLayoutType layout)
	{
		base.Reposition(layout);
		if(layout == UISavedLayoutType.Portrait)
		{
			currentLayoutData = portraitLayoutData;
		}else{
			currentLayoutData = landscapeLayoutData;
		}
		
		if (grid == null) 
		{
			grid = this.GetComponent<UIGrid>();
		}

		grid.arrangement = currentLayoutData.arrangement;
		grid.maxPerLine = currentLayoutData.maxPerLine;
		grid.cellWidth = currentLayoutData.cellWidth;
		grid.cellHeight = currentLayoutData.cellHeight;

		if (repositionOnLayoutChange) 
		{
			grid.Reposition(false);
		}
	}
}
