/*
 * Writes an error-level log entry whenever this component is enabled or disabled, so those
 * transitions appear in error logs.
 */
using UnityEngine;

public class DebugLogger : MonoBehaviour 
{
	
	
	void OnEnable()
	{
		Debug.LogError ("LOGGER ENABLE");
	}
	
	void OnDisable()
	{
		Debug.LogError ("LOGGER DISABLE");
	}
}
