/*
 * Hides its own object as soon as it wakes, and a click only writes a log line.
 */
using UnityEngine;

public class GooglePlaySignOutButton : MonoBehaviour {
	// Use this for initialization
	
	void Awake () {
		NGUITools.SetActive( this.gameObject, false);
	}
	void OnClick () {
		Debug.Log("GOOGLE PLAY SIGN OUT!");
	}
}
