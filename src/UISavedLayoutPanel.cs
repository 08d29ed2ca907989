/*
 * Gives a clipped UIPanel separate clip settings for portrait and landscape. Reposition picks the
 * set for the current layout and writes it to the panel. saveNow does the reverse, copying the
 * panel's current clip back into a set and clearing its flag.
 */
using UnityEngine;
using System;

public class UISavedLayoutPanel : UISavedLayout
{
	[Serializable]
	public class UISavedLayoutData
	{
		public bool saveNow;
		public Vector2 center = new Vector2(0, 0);
		public Vector2 size = new Vector2(0, 0);
		public Vector2 softness = new Vector2(0, 0);
	}
	
	private UISavedLayoutData currentLayout;
	
	public UISavedLayoutData portraitLayout;
	public UISavedLayoutData landscapeLayout;

	private UIPanel panel;
	
	// Use this for initialization
	void Start ()
	{
		panel = GetComponent<UIPanel>();
	}
	
	protected void Update ()
	{

	}

	protected override void Reposition (UISavedLayoutType layout)
	{
		base.Reposition(layout);
		
		// Any layout other than Portrait uses landscapeLayout.
		if (layout == UISavedLayoutType.Portrait)
		{
			currentLayout = portraitLayout;
		}
		else
		{
			currentLayout = landscapeLayout;
		}

		// Fetched here as well, in case Reposition runs before Start has cached the panel.
		if (panel == null)
		{
			panel = GetComponent<UIPanel>();
		}

		// clipRange packs the centre into x,y and the size into z,w; saveNow unpacks it in the
		// same order.
		Vector4 range = new Vector4(currentLayout.center.x, currentLayout.center.y, currentLayout.size.x, currentLayout.size.y);
		panel.clipRange = range;
		panel.clipSoftness = currentLayout.softness;
	}

	private void saveNow(UISavedLayoutData layout)
	{
		layout.saveNow = false;
		layout.center = new Vector2(panel.clipRange.x, panel.clipRange.y);
		layout.size = new Vector2(panel.clipRange.z, panel.clipRange.w);
		layout.softness = panel.clipSoftness;
	}
}
