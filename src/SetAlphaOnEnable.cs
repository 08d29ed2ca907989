/*
 * Each time the object is enabled, copies the alpha field onto its NGUI panel and widget,
 * whichever exist; with runOnce set, only the first enable applies it.
 */
using UnityEngine;
public class SetAlphaOnEnable : MonoBehaviour
{
	public float alpha;
	public bool runOnce;
	
	bool ranAlready = false;
	
	public void OnEnable()
	{
		if(runOnce && ranAlready)
			return;
		
		ranAlready = true;
		UIPanel tmpPanel = gameObject.GetComponent<UIPanel>();
		if(tmpPanel != null) { tmpPanel.alpha= alpha;}

		UIWidget tmpWidget = gameObject.GetComponent<UIWidget>();
		if(tmpWidget != null)
		{
			tmpWidget.alpha = alpha;
		}
	}

	public void Update()
	{
	}
}
