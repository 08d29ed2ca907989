/*
 * Places this object at a fixed position in Awake. The position is relative to the parent when
 * localPosition is true and in world space otherwise.
 */
using UnityEngine;

public class SetPositionOnAwake : MonoBehaviour {
	public bool localPosition = true;
	public Vector3 position = new Vector3(0f, 0f, 0f);
	
	// Use this for initialization
	void Awake () {
		if(localPosition == true) {
			transform.localPosition = position;
		} else {
			transform.position = position;
		}
	}
}
