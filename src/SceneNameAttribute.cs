/*
 * Marks a string field for scene-name selection and keeps the chosen index along with enableOnly,
 * which defaults to true.
 */
using UnityEngine;

public class SceneNameAttribute : PropertyAttribute {
	public int selectedValue;
	public bool enableOnly = true;
	
	public SceneNameAttribute (bool enableOnly = true)
	{
		this.enableOnly = enableOnly;
	}
}
