/*
 * Deactivates its GameObject a set number of seconds after each enable.
 */
using UnityEngine;

public class DisableSelfTimer : MonoBehaviour
{
	public float time;

	void OnEnable ()
	{
		CancelInvoke();
		Invoke ("DisableSelfDelayed", time);
	}

	void DisableSelfDelayed()
	{
		NGUITools.SetActive(gameObject, false);
	}
}
