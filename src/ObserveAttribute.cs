/*
 * Stores a list of callback method names on a serialized field for a property drawer to read.
 */
using UnityEngine;

public class ObserveAttribute : PropertyAttribute {
	public string[] callbackNames;
	public ObserveAttribute (params string[] callbackNames)
	{
		this.callbackNames = callbackNames;	
	}
}
