using UnityEngine;

/// <summary>
/// UISavedLayoutUITable - Child class for UISavedLayout.
/// When added to a game object that has a UITable, this class will
/// adjust the UITable direction, columns and padding
/// to match a portrait or landscape layout configuration.
/// The layout is saved after a screen resize and reloaded when the app starts.
/// Use game mode is not supported in this class ... currently.
/// </summary>

[AddComponentMenu("UISavedLayouts/UI Saved Layout UITable")]
[RequireComponent(typeof(UITable))]
[ExecuteInEditMode]
public class UISavedLayoutUITable : UISavedLayout {
	[System.Serializable]
	public class UISavedLayoutUITableData 
	{
		public int columns;
		public UITable.Direction direction;
		public Vector2 padding = Vector2.zero;
	}

	private UISavedLayoutUITableData currentLayoutData;
	// public access so we can use inspector
	public UISavedLayoutUITableData portraitLayoutData;
	public UISavedLayoutUITableData landscapeLayoutData;
	public bool repositionOnLayoutChange;
	
	private UITable table;
	
	protected override void Awake()
	{
		base.Awake();
		table = this.GetComponent<UITable>();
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
		
		if (this.table == null) 
		{
			this.table = this.GetComponent<UITable>();
		}
		
		this.table.columns = this.currentLayoutData.columns;
		this.table.direction = this.currentLayoutData.direction;
		this.table.padding = this.currentLayoutData.padding;

		if (repositionOnLayoutChange) 
		{
			this.table.Reposition();
		}
	}
}
