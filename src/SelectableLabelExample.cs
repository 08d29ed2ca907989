/*
 * Attaches a multi-line selectable label text with tab indents to a string field as a usage
 * example.
 */
using UnityEngine;

public class SelectableLabelExample : MonoBehaviour {

	[SelectableLabel("ラベルを選択できるようになります\n\thttps://code.example/property-drawer-collection\n\t\tこのようにURLをコピペすると気に便利")]
	public string hoge;
}
