/*
 * A UIButton that registers itself with UIButtonLogManager on Awake and replaces the press
 * handling with an empty body.
 */
using UnityEngine;

public class UIButtonLog : UIButton 
{
	void Awake()
	{
		UIButtonLogManager.Register(this);
	}
	
	public override void OnPress(bool isPressed)
	{
	}
}
