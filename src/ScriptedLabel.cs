/*
 * Looks up this object's UILabel lazily, caching it once found.
 */
using UnityEngine;

public class ScriptedLabel : ScriptedUI
{
	private UILabel label;
	
	public UILabel Label
	{
		get
		{
			if (null == label)
			{
				label = GetComponent<UILabel>();
			}
			return label;
		}
	}
}
