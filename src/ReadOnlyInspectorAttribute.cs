using UnityEngine;

#if UNITY_EDITOR
using UnityEditor;
#endif

/// <summary>
/// readonly field attribute
/// </summary>


public class ReadOnlyInInspectorAttribute : PropertyAttribute
{
	public ReadOnlyInInspectorAttribute()
    {
    }
}

public class ReadOnlyInInspector : MonoBehaviour
{
	[ReadOnlyInInspectorAttribute]
	public string hoge = "hoge";

	[ReadOnlyInInspectorAttribute]
	public int fuga = 1;

	[ReadOnlyInInspectorAttribute]
	public AudioType audioType = AudioType.ACC;

}

#if UNITY_EDITOR
[CustomPropertyDrawer(typeof(ReadOnlyInInspectorAttribute))]
public class ReadOnlyInspectorAttributeDrawer : PropertyDrawer
{
	override public void OnGUI(Rect position, SerializedProperty property, GUIContent label)
	{
		var oue = GUI.enabled;
		GUI.enabled = false;
		EditorGUI.PropertyField(position, property, label, true);
		GUI.enabled = oue;
	}
}
#endif
