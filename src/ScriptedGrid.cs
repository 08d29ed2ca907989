using UnityEngine;

[RequireComponent(typeof (UIGrid))]
public class ScriptedGrid : ScriptedUI
{
	private UIGrid grid;

	/// <summary>
	/// If true, will automatically set the cell's width and height to the width and height of the biggest child
	/// </summary>
	public bool StretchableCells;

	/// <summary>
	/// Whether or not we need to check our cell settings on our first enable
	/// </summary>
	private bool checkCellSettingsOnEnable;

	public UIGrid Grid
	{
		get
		{
			if (null == grid)
			{
				grid = GetComponent<UIGrid>();
			}
			return grid;
		}
	}
	
    protected override void OnUIAdded()
    {
        // Reposition our grid
        Grid.Reposition(false);
        
        // Need to repeat the above reposition call to actually confirm all our grid cell settings necessary for stretchable cells
        if (StretchableCells)
        {
            if (!grid.gameObject.activeInHierarchy)
            {
                checkCellSettingsOnEnable = true;
            }
            else
            {
                CheckGridCellSettings();
            }
        }
        base.OnUIAdded();
    }

	private void OnEnable()
	{
		if (!checkCellSettingsOnEnable || !StretchableCells)
		{
			return;
		}
		CheckGridCellSettings();
		checkCellSettingsOnEnable = false;
	}
	
	private void CheckGridCellSettings()
	{
		float width = 0;
		float height = 0;
		
		// Figure out the height & width of the biggest widget
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform child = transform.GetChild(i);
			Bounds bounds;
			
			// If a label object, don't use relative size
			UILabel label = child.gameObject.GetComponent<UILabel>();
			if (null != label) 
			{
				float relativeWidth = label.relativeSize.x * label.transform.localScale.x;
				float relativeHeight = label.relativeSize.y * label.transform.localScale.y;
				bounds = new Bounds(child.localPosition, new Vector3(relativeWidth, relativeHeight, 1.0f));
			}
			else
			{
				bounds = NGUIMath.CalculateRelativeWidgetBounds(child);
			}
			
			if (bounds.size.x > width)
			{
				width = bounds.size.x;
			}
			
			if (bounds.size.y > height)
			{
				height = bounds.size.y;
			}
		}

		// Update our grid cell sizes to the max child amount
		bool cellSizeUpdated = false;
		if (Grid.cellWidth < width)
		{
			Grid.cellWidth = width;
			cellSizeUpdated = true;
		}
		
		if (Grid.cellHeight < height)
		{
			Grid.cellHeight = height;
			cellSizeUpdated = true;
		}
		
		if (cellSizeUpdated)
		{
			Grid.Reposition(false);
		}
	}

	/// <summary>
	/// Don't know why Child components are calling the base OnUIAdded(), but this is a wrapper that happens to do the job.
	/// </summary>
	public void TableOnUIAdded()
	{
		OnUIAdded();
	}
}
