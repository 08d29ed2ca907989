/*
 * Stores the tooltip text that a property drawer shows for the marked field.
 */
using UnityEngine;

public class TooltipAttribute : PropertyAttribute {
	public string tooltip;

	public TooltipAttribute (string tooltip)
	{
		this.tooltip = tooltip;
	}
}
