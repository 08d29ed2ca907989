using UnityEngine;

public class rotate : MonoBehaviour {
	public float rotateSpeed=1f;

	// Update is called once per frame
	void Update () {
		transform.Rotate(0,0,1*Time.deltaTime*rotateSpeed);
	}
}
