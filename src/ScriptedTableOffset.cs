using UnityEngine;

/// <summary>
/// This class is a UI component that allows you to build things with a table, and then later reposition them if you
/// find it's off-centered. This is because Unity's built-in center isn't the same as NGUI's center. NGUI positions from the UL, 
/// and Unity positions by center, so once you use a table, you're all off, and you have to manually position. With this class,
/// all you have to do is add your components to 'Table', and it will automatically center itself when it's done.
/// </summary>
public class ScriptedTableOffset : ScriptedUI
{
	// This table repositions automatically when you add things to it
	private UITable table;
	
	// the table offset gameObject is parented by your root, and can be used as your main transform in regards to other NGUI objects
	private GameObject tableOffsetParent;
	
	// the inner table is parented to the offset, and is what NGUI is really interacting with in terms of positioning
	private GameObject tableGameObject;

	public UITable Table
	{
		get
		{
			if (null == table)
			{
				tableOffsetParent = NGUITools.AddChild(gameObject);
				tableOffsetParent.name = "table_offset";
				
				tableGameObject = NGUITools.AddChild(tableOffsetParent);
				tableGameObject.name = "table";
				table = tableGameObject.AddComponent<UITable>();
				
				UIParent = tableGameObject.transform;
			}
			return table;
		}
	}

    protected override void OnUIAdded()
    {
        Table.Reposition();
        Bounds bounds = NGUIMath.CalculateRelativeWidgetBounds(tableGameObject.transform);
		tableGameObject.transform.localPosition = new Vector3(-bounds.size.x / 2.0f, -bounds.size.y / 2.0f, tableGameObject.transform.localPosition.z);
		Debug.LogWarning(tableGameObject.transform.localPosition);
        base.OnUIAdded();
    }
	
	private void OnEnable()
	{
		if (null == tableGameObject)
		{
			return;
		}
		Bounds bounds = NGUIMath.CalculateRelativeWidgetBounds(tableGameObject.transform);
		tableGameObject.transform.localPosition = new Vector3(-bounds.size.x / 2.0f, -bounds.size.y / 2.0f, tableGameObject.transform.localPosition.z);
		Debug.LogWarning(tableGameObject.transform.localPosition);
	}
}
