/*
 * Hides its own object when DisableSelf is called, either at once or after delay seconds.
 */
using UnityEngine;

public class DisableSelfWhenTold : MonoBehaviour
{
	public float delay = 0;
	
	public void OnEnable()
	{
		// Drops a delayed hide left over from before the object was last switched off.
		CancelInvoke();
	}
	
	public void DisableSelf()
	{
		if (delay > 0)
		{
			Invoke ("Deactivate", delay);
		}
		else
		{
			this.Deactivate();	
		}
	}
	
	private void Deactivate()
	{
		NGUITools.SetActive(this.gameObject, false);	
	}
}
