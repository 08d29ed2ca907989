/*
 * Keeps this object over a transform that another camera shows: the target's screen point under
 * worldCamera is turned back into a position under screenCamera in every LateUpdate, or once, after
 * which the component disables itself, when doOnce is set. ignoreZ keeps this object's own depth.
 */
using UnityEngine;

public class WorldToScreenSpaceAnchor : MonoBehaviour
{
	public Transform anchorTo;
	public Camera worldCamera;
	public Camera screenCamera;
	public bool ignoreZ;
	public bool doOnce;

	void LateUpdate()
	{
		Vector3 position = screenCamera.ScreenToWorldPoint(worldCamera.WorldToScreenPoint(anchorTo.position));
		if (ignoreZ)
			position.z = transform.position.z;
		transform.position = position;
		if (doOnce)
			enabled = false;
	}
}
