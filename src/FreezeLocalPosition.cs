/*
 * Pins the chosen axes of the local position to where the object stood at Awake.
 */
using UnityEngine;

// This script freezes position after Awake call, setting back to its start position
// Has Axis options, so can also freeze only x axis, or other combinations.

public class FreezeLocalPosition : MonoBehaviour
{
	public bool freezeX;
	public bool freezeY;
	public bool freezeZ;
	
	Vector3 mStartPosition = Vector3.zero;
	
	void Awake()
	{
		mStartPosition = transform.localPosition;
	}
	
	/// <summary>
	/// LateUpdate runs after the other Update calls, so moves made this frame are undone. Example:
	/// start (1,2,0), only freezeX set, moved to (5,3,0) gives (1,3,0).
	/// </summary>
	void LateUpdate()
	{
		if (transform.localPosition != mStartPosition)
		transform.localPosition = new Vector3(
			freezeX ? mStartPosition.x : transform.localPosition.x,
			freezeY ? mStartPosition.y : transform.localPosition.y,
			freezeZ ? mStartPosition.z : transform.localPosition.z);
	}
}
