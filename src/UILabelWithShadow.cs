/*
 * Copies one text value into a label and its shadow label, and touches them only when the value
 * actually changes.
 */
using UnityEngine;

public class UILabelWithShadow : MonoBehaviour
{
	[SerializeField]
	private	 UILabel			label;
	[SerializeField]
	private	 UILabel			labelShadow;
	
	private	string		mText = string.Empty;
	
	public string text
	{
		get { return mText; }
		set
		{
			if (this.mText != value)
			{
				this.mText = value;
				label.text = text;
				labelShadow.text = text;
			}
		}
	}
}
