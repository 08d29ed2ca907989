/*
 * Measures scene loads: StartTimer notes the label and the time, and when the next level has
 * loaded the time it took is logged.
 */
using UnityEngine;

public class LoadTimer : MonoSingletonSelfGenerating<LoadTimer>
{
	private string label;
	private float startTime;
	private bool log;

	public void StartTimer(string label, bool log)
	{
		this.label = label;
		this.log = log;
		startTime = Time.realtimeSinceStartup;
	}

	void OnLevelWasLoaded(int level)
	{
		if (log && label != null)
			Debug.Log("LoadTimer: " + label + " took " + (Time.realtimeSinceStartup - startTime).ToString("0.00") + " s");
		label = null;
	}
}
