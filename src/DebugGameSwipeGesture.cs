using UnityEngine;

public class DebugGameSwipeGesture : MonoBehaviour
{
	// Minimum amount that the mouse needs to drag to count as a real flick.

	
	private	bool	showDebug	= false;
	
	public	GameObject	debugObject;
	
	private Vector2 draggedAmountSincePressed;
	public float minimumDragMagnitude = 16;
	
	public void Start () 
	{
		// this should already be false but will send the call to all children and the debugInfoPanel needs it in order to display.
		NGUITools.SetActive(this.debugObject, false);
		if(!AllowedDevices.CompanyDevice())
		{
			NGUITools.SetActive(this.gameObject, false);
		}
	}
	

	
	// ---------------- USING NGUI----------------
	public void OnPress ( bool isPressed )
	{
		if (isPressed)
		{
			draggedAmountSincePressed = Vector2.zero;
		}
		else
		{
			OnRelease();
		}
	}
	
	public void OnDrag ( Vector2 delta )
	{
		draggedAmountSincePressed += delta;
	}
	
	public void OnRelease()
	{
		if ( draggedAmountSincePressed.magnitude < minimumDragMagnitude ){
			//didn't travel far enough, not a real swipe
			return;
		}
		if ( draggedAmountSincePressed.x < minimumDragMagnitude ) {
			//didn't travel far enough, not a real swipe
			return;
		}
		NGUITools.SetActive(this.debugObject, true);
	}
}
