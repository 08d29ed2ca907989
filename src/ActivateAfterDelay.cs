/*
 * Activates all targets delay seconds after this component is enabled, and deactivates them when
 * it is disabled.
 */
using UnityEngine;

public class ActivateAfterDelay : MonoBehaviour
{
	public GameObject[] targets;
	public float delay = 1f;

	void OnEnable()
	{
		// Drops any pending activation, so re-enabling restarts the delay.
		CancelInvoke();
		Invoke("ActivateObject",delay);
	}
	
	void OnDisable()
	{
		SetActive(false);
	}
	
	void ActivateObject()
	{
		SetActive(true);
	}
	
	void SetActive(bool isActive)
	{
		for (int i = 0; i < targets.Length; i++)
		{
			NGUITools.SetActive(targets[i], isActive);
		}
	}
}
