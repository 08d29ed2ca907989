/*
 * Gives access to this object's UICheckbox, fetched on first use and then cached.
 */
using UnityEngine;

[RequireComponent(typeof (UICheckbox))]
public class ScriptedCheckbox : ScriptedUI
{
	private UICheckbox checkbox;

	public UICheckbox Checkbox
	{
		get
		{
			if (null == checkbox)
			{
				checkbox = GetComponent<UICheckbox>();
			}
			return checkbox;
		}
	}
}
