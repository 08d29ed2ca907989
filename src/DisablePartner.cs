/*
 * Turns partnersToDisable on when enabled if enablePartner is set, and off when disabled if
 * disablePartner is set.
 */
using UnityEngine;

public class DisablePartner : MonoBehaviour
{
	public GameObject[] partnersToDisable;
	public bool enablePartner = false;
	public bool disablePartner = false;
	public bool reset = false;
	
	void Update ()
	{
		// Once reset is true, the reset method sets it true again, so partners are re-enabled
		// every frame until the next enable or disable clears the flag.
		if (reset)
		{
			ResetThatShit();
		}	
	}
	
	private void OnDisable()
	{
		if (disablePartner)
		{
			foreach(GameObject obj in partnersToDisable)
			{
				NGUITools.SetActive(obj, false);
			}
		}
		
		reset = false;
	}
		
	private void OnEnable()
	{
		if (enablePartner)
		{
			foreach(GameObject obj in partnersToDisable)
			{
				NGUITools.SetActive(obj, true);
			}
		}
		
		reset = false;
	}
	
	private void ResetThatShit()
	{
		if (enablePartner)
		{
			foreach(GameObject obj in partnersToDisable)
			{
				NGUITools.SetActive(obj, true);
			}
		}
		
		reset = true;
	}
}
