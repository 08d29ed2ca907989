using UnityEngine;

#if UNITY_EDITOR
using UnityEditor;
#endif

/// <summary>
/// Visualizes Vector2, 3, 4, Rect, Quaternion, Bounds to compact.
/// </summary>

public class CompactAttribute : PropertyAttribute
{
}

public class CompactExample : MonoBehaviour
{

	[Compact]
	public Vector2 vector2;

	[Compact]
	public Vector3 vector3;

	[Compact]
	public Vector4 vector4;

	[Compact]
	public Rect rect;

	[Compact]
	public Quaternion quaternion;

	[Compact]
	public Bounds bounds;

}


#if UNITY_EDITOR

//PropertyDrawerの拡張
[CustomPropertyDrawer (typeof(CompactAttribute))]
public class CompactAttributeDrawer : PropertyDrawer
{
	//表示内容
	override public void OnGUI (Rect position, SerializedProperty property, GUIContent label)
	{
		//ラベルのクリックで表示非表示
		property.isExpanded = EditorGUI.Foldout (new Rect (position.x, position.y, position.width, 15),
                                                    property.isExpanded,label);
		if (property.isExpanded) {
			float offsetHeight = 15;
			position = new Rect (position.x + 10, position.y, position.width - 10, position.height);//子要素となるように右にずらす
			string[] text_array = new string[]{"x","y","z","w"};//x,y,z,wを適当に入れておく
	
			//シリアライズされている場合取り出せないからvaluestypeにしておく
			//Vector2,3,4,Rectの場合
			if (property.propertyType == SerializedPropertyType.Vector2 ||
			    property.propertyType == SerializedPropertyType.Vector3 ||
			    property.propertyType == SerializedPropertyType.Vector4 ||
			    property.propertyType == SerializedPropertyType.Rect) {
				//一つ目の要素を取り出す
				foreach (SerializedProperty sp in property) {
						EditorGUI.PropertyField (new Rect (position.x, position.y + offsetHeight, position.width, (sp.isExpanded) ? 60 : 15),
																		sp);//したに表示位置をずらしながら表示
						offsetHeight += (sp.isExpanded) ? 50 : 15;//Rectとかだと枠が余計にずれるからこれで調整する
				}
					
			} else if (property.propertyType == SerializedPropertyType.Quaternion) {//Quaternionの場合
				foreach (SerializedProperty sp in property) {
					Quaternion q = property.quaternionValue;
					EditorGUI.BeginChangeCheck ();
					q.x = EditorGUI.FloatField (new Rect (position.x, position.y + offsetHeight, position.width, 15), text_array[(int)offsetHeight/15-1], q.x);
					q.y = EditorGUI.FloatField (new Rect (position.x, position.y + offsetHeight+15, position.width, 15), text_array[(int)offsetHeight/15], q.y);
					q.z = EditorGUI.FloatField (new Rect (position.x, position.y + offsetHeight+30, position.width, 15), text_array[(int)offsetHeight/15+1], q.z);
					q.w = EditorGUI.FloatField (new Rect (position.x, position.y + offsetHeight+45, position.width, 15), text_array[(int)offsetHeight/15+2], q.w);
					if (EditorGUI.EndChangeCheck ())
						property.quaternionValue = q;
					break;
				}
	
				}else if (property.propertyType == SerializedPropertyType.Bounds) {//Boundsの場合
				foreach (SerializedProperty sp in property) {
					int i = 0;
					Vector3 center = new Vector3();
					Vector3 extent = new Vector3();
					//変数の後ろからとってくる　＋　順番が逆になっていた
					foreach (SerializedProperty spin in sp) {
						if (i == 0) {
							extent = spin.vector3Value;
						} else if (i == 1) {
							center = spin.vector3Value;
						}
						i++;
					}
					EditorGUI.BeginChangeCheck ();
					center = EditorGUI.Vector3Field (new Rect (position.x, position.y + offsetHeight, position.width, 15), "center", center);
					extent = EditorGUI.Vector3Field (new Rect (position.x, position.y + offsetHeight+15, position.width, 15), "extent", extent);
					if (EditorGUI.EndChangeCheck ())
						property.boundsValue = new Bounds (center, extent * 2f);
					break;
				}
					
			}
		}
	}
	//子要素がある場合は表示位置をずらす
	override public float GetPropertyHeight (SerializedProperty property, GUIContent label)
	{
		if (property.isExpanded)
		{
			int i = 0;
			float height = 40;
			foreach (SerializedProperty sp in property)
			{
				if (i == 0)
				{
					height += (sp.isExpanded) ? 75f : 25f;
					if(sp.objectReferenceValue== null)
						break;
				}
				else
				{
					height += 35f;
				}
				i++;
			}
			return height;
		}
		else
		{
			return 20f;
		}
	}
}
#endif
