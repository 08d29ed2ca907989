/*
 * Holds a fixed list of choices of any type that a property drawer offers for the marked field.
 */
using UnityEngine;

public class PopupAttribute : PropertyAttribute {
	public object[] list;

	public PopupAttribute (params object[] list)
	{
		this.list = list;
	}
}
