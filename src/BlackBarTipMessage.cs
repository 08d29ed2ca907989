/*
 * Cancels any pending Invoke calls on this component once per enable: Update runs Reset until it
 * sets the flag, and OnDisable clears the flag again.
 */
using UnityEngine;

public class BlackBarTipMessage : MonoBehaviour
{

	private bool reset = false;
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (!reset)
			Reset();
	}
	
	private void DisableSelf()
	{
		NGUITools.SetActive(gameObject, false);	
		reset = false;
	}
	
	private void OnDisable()
	{
		reset = false;
	}
	
	private void Reset()
	{
		CancelInvoke();
		reset = true;
	}

}
