/*
 * Stores a serialized ScreenRecognizer orientation, landscape by default, that can be edited in
 * the Inspector.
 */
using UnityEngine;

public class LockOrientation : MonoBehaviour
{
	[SerializeField]
	private ScreenRecognizer.Orientation OrientationToApply = ScreenRecognizer.Orientation.LANDSCAPE;

	void OnEnable()
	{
	}

	public void ApplyOrientation()
	{
	}

	void OnDisable()
	{
	}
}
