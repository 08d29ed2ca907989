/*
 * Copies a transform's local scale into the box collider on the same object, once in Start or
 * every frame. Without a BoxCollider the component disables itself, so Update never runs.
 */
using UnityEngine;

public class BoxColliderSetSizeToTransform : MonoBehaviour {
	[Tooltip("True: only runs on start\nFalse: run every frame")]
	[SerializeField]
	private bool runOnce;
	
	[Tooltip("The box collider will match the local scale of this object")]
	[SerializeField]
	private Transform transformToMatch;
	
	private BoxCollider boxCollider;
	
	// Use this for initialization
	private void Start () {
		boxCollider = GetComponent<BoxCollider>();
		if(boxCollider == null) {
			// Disabling the component stops Update, so Resize is never reached without a collider.
			this.enabled = false;
		} else if(runOnce && transformToMatch != null) {
			Resize();
		}
	}
	
	// Update is called once per frame
	private void Update () {
		if(runOnce == false) {
			Resize();
		}
	}
	
	private void Resize() {
		boxCollider.size = transformToMatch.localScale;	
	}
}
