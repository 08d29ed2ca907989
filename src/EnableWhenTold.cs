/*
 * Activates target when EnableTarget is called, at once if delay is zero or less, otherwise after
 * delay seconds.
 */
using UnityEngine;

public class EnableWhenTold : MonoBehaviour
{
 	public GameObject target;
	public float delay = 0;
	
	public void EnableTarget()
	{
		if (delay > 0)
		{
			Invoke ("Activate", delay);
		}
		else
		{
			Activate();	
		}
	}
	
	private void Activate()
	{
		Debug.LogError("WORKING");
		NGUITools.SetActive(target, true);
	}
}
