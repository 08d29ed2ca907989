/*
 * On enable, tints this object's UIWidget if it has one; with runOnce set, only the first enable
 * applies the tint.
 */
using UnityEngine;

public class SetColorOnEnable : MonoBehaviour
{
	public bool runOnce = false;
	private bool ranAlready;
	public Color color = Color.white;
	
	public void OnEnable()
	{
		if (runOnce && ranAlready == true)
			return;
		
		ranAlready = true;
		
		UIWidget currentWidget = this.gameObject.GetComponent<UIWidget>();
		
		// set color!
		if (currentWidget != null)
			currentWidget.color = color;
	}
}
