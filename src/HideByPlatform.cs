/*
 * On Android (which Kindle runs too), deactivates its own GameObject on Start and again whenever it
 * is enabled, if hideOnAndroid or hideOnKindle is set.
 */
using UnityEngine;

public class HideByPlatform : MonoBehaviour
{
	public bool hideOnKindle;
	public bool hideOnAndroid;
	public	bool hideOnMicrosoft;
	public bool hideOnIphone = true;
	public bool hideInMac;
	public bool hideInEditor;
	public bool hideInWebPlayer;
	
	// Use this for initialization
	void Start () 
	{
		DoHideCheck();
	}
	
	void OnEnable()
	{
		// Repeating the check on enable hides the object again each time something reactivates it.
		DoHideCheck();
	}

	// Run the checks
	void DoHideCheck()
	{		
		if (Application.platform != RuntimePlatform.Android)
			return;

		// Android	
		if (hideOnAndroid) {
			NGUITools.SetActive(gameObject,false);
		}
		
		// Kindle
		if (hideOnKindle) {
			gameObject.SetActive(false);
		}

	}
}
