using UnityEngine;

#if UNITY_EDITOR
using UnityEditor;
#endif

/// <summary>
/// Group of variables and description. like "header group"
/// </summary>

public class HeaderTitleAttribute : PropertyAttribute
{
	public string headerText ;//title
	public string text ;//description
	
	public HeaderTitleAttribute (string header)
	{
		headerText = header;
	}

	public HeaderTitleAttribute(string header,string text)
	{
		headerText = header;
		this.text = text;
	}
}

public class HeaderTitleExample : MonoBehaviour
{

	[HeaderTitleAttribute ("Header","text text text text... ")]
	public string hoge;

	public string hogehoge;

	public AnimationCurve curve;

	[HeaderTitleAttribute("Header2","text text text text... ")]
	public string hoge2;

	public string hogehoge2;

	public AnimationCurve curve2;

}


#if UNITY_EDITOR
[CustomPropertyDrawer(typeof(HeaderTitleAttribute))]
public class HeaderTitleAttributeDrawer:PropertyDrawer
{
	//describe how to draw on inspector 
	 public override void OnGUI (Rect position, SerializedProperty property, GUIContent label )
	{
		var attr = (HeaderTitleAttribute)attribute;

		GUI.skin.label.fontSize = 16;
		GUI.skin.label.fontStyle = FontStyle.Bold;
		GUI.color = Color.white;
		EditorGUI.LabelField (new Rect (position.x + 30, position.y, position.width, position.height + 20),attr.headerText );

		GUI.skin.label.fontSize = 10;
		GUI.color = Color.yellow;
		GUI.skin.label.fontStyle = FontStyle.Normal;
		EditorGUI.LabelField (new Rect (position.x+30, position.y + 20, position.width, position.height + 20), attr.text );

		GUI.color = Color.white;
		EditorGUI.PropertyField (new Rect (position.x, position.y + 45, position.width, position.height), property,true);
	}

	public override float GetPropertyHeight (SerializedProperty property, GUIContent label)
	{
		// offset this variables tyans base offset
		return EditorGUI.GetPropertyHeight (property, label, true) + EditorGUIUtility.standardVerticalSpacing + 3.5f*EditorGUIUtility.standardVerticalSpacing ;	
	}
}
#endif
