/*
 * Opens the inspector-set URL in the system browser when NGUI sends OnClick.
 */
using UnityEngine;

public class OpenURLScript : MonoBehaviour {
	public  string URL;
	// Use this for initialization
	void Start () {
	
	}
	
	void OnClick(){
		Application.OpenURL(URL);
		Debug.Log ("Opening URL");
	}
}
