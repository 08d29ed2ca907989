using UnityEngine;
using System;

#if UNITY_EDITOR
using System.Collections.Generic;
using UnityEditor;
#endif

/// <summary>
/// Wrtie the original text on the Flag.
/// </summary>

[AttributeUsage(AttributeTargets.Field | AttributeTargets.Enum)]
public class EnumLabelAttribute : PropertyAttribute
{
	public string label;
	public EnumLabelAttribute (string label)
	{
		this.label = label;
	}
}

public class EnumLabelExample : MonoBehaviour
{
	[EnumLabel("例")]
	public Example test;

	public enum Example
	{
		[EnumLabel("テスト")]
		HIGH, //テスト
	
		[EnumLabel("その２")]
		LOW,//그 2
	}
}

#if UNITY_EDITOR
[CustomPropertyDrawer (typeof(EnumLabelAttribute))]
public class EnumLabelAttributeDrawer : PropertyDrawer
{
	public override void OnGUI (Rect position, SerializedProperty property, GUIContent label)
	{
		
		var attr = (EnumLabelAttribute)attribute;
		if (property.propertyType == SerializedPropertyType.Enum) {
			// get declared names of enums
			List<string> names = new List<string>();
			// get the given label text, falling back to the declared name
			foreach (string enumName in property.enumNames) {
				var enumField = fieldInfo.FieldType.GetField (enumName);
				object[] labels = (enumField != null) ? enumField.GetCustomAttributes (typeof(EnumLabelAttribute), false) : new object[0];
				string name = (labels.Length > 0 && !string.IsNullOrEmpty (((EnumLabelAttribute)labels[0]).label)) ? ((EnumLabelAttribute)labels[0]).label : enumName;
				names.Add (name);
			}		
			string[] namesArray = names.ToArray ();
			property.enumValueIndex = EditorGUI.Popup (position, attr.label, property.enumValueIndex, namesArray);	
		} else {
			EditorGUI.PropertyField (position, property, new GUIContent (attr.label), true);
		}
	}
	
	public override float GetPropertyHeight (SerializedProperty property, GUIContent label)
	{
		return EditorGUI.GetPropertyHeight (property, new GUIContent (((EnumLabelAttribute)attribute).label), true) + EditorGUIUtility.standardVerticalSpacing;		
	}
}
#endif
