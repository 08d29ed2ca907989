/*
 * Each time the object is enabled, sets the UILabel on the same object to a localized template
 * filled in from Params: "{0} of {1}" with ["3","5"] gives "3 of 5".
 */
using UnityEngine;

public class UILocalizeParams : MonoBehaviour 
{
	public string Key;
	public string[] Params;

	void OnEnable()
	{
		refreshLabel();
	}

	public void refreshLabel()
	{
		UILabel label = (UILabel)gameObject.GetComponent(typeof(UILabel));
		if (label != null)
		{
			label.text = string.Format(Localization.Localize(Key, string.Empty), Params);
		}
		else
		{
			Debug.LogError ("UILABEL IS NEEDED", this.gameObject);
		}
	}
}
