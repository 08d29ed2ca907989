/*
 * Keeps the button disabled for seconds after each enable and then turns it on; CancelInvoke drops
 * a timer left from an earlier enable.
 */
using UnityEngine;

[RequireComponent(typeof(UIButton))]
public class DisableButtonUntilTime: MonoBehaviour
{
	private UIButton button;
	public float seconds = 0.5f;
	
	
	void Awake()
	{
		button = gameObject.GetComponent<UIButton>();
		
	}
	
	void OnEnable()
	{
		button.isEnabled = false;
		CancelInvoke();
		Invoke ("EnableButton", seconds);
	}
	
	void EnableButton()
	{
		button.isEnabled = true;	
	}
}
