/*
 * Stores the text that a property drawer shows as a selectable label for the marked field.
 */
using UnityEngine;

public class SelectableLabelAttribute : PropertyAttribute {
	public string text;
	public SelectableLabelAttribute (string text)
	{
		this.text = text;
	}
}
