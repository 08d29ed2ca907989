/*
 * Attaches tooltip text to a string field as a usage example.
 */
using UnityEngine;

public class TooltipExample : MonoBehaviour {

	[Tooltip("こんな感じでツールチップが表示されます")]
	public string test;
	
}
