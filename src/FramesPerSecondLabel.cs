/*
 * Shows the average frame rate on a UILabel on the same object, refreshed once per updateInterval
 * and colored by speed.
 */
using UnityEngine;

public class FramesPerSecondLabel : MonoBehaviour
{
	private float accum   = 0; // FPS accumulated over the interval
	private int   frames  = 0; // Frames drawn over the interval
	private float timeleft; 	// Left time for current interval
	
	public float updateInterval = 0.5f;
	private UILabel label;
	
	void Start()
	{
		label = gameObject.GetComponent<UILabel>();
		
		// Without a label the component disables itself, so Update never runs with a null label.
		if( !label )
		{
			Debug.Log("UtilityFramesPerSecond needs a UILabel component!");
			enabled = false;
			return;
		}
		
		timeleft = updateInterval;  
	}
	
	void Update()
	{
		timeleft -= Time.deltaTime;
		// Adds each frame's instantaneous rate scaled by timeScale, so slow motion lowers the
		// reading.
		accum += Time.timeScale/Time.deltaTime;
		++frames;
		
		if( timeleft <= 0.0 )
		{
			// For example, 30 frames of 1/60 s at timeScale 1 give accum 1800, so 1800/30 = 60
			// FPS, shown green; below 25 is yellow and below 10 is red.
			float fps = accum/frames;
			string format = System.String.Format("{0:F2} FPS",fps);

			label.text = format;

			if(fps < 10)
				label.color = Color.red;
			else if(fps < 25)
				label.color = Color.yellow;
			else
				label.color = Color.green;
			
			timeleft = updateInterval;
			accum = 0.0f;
			frames = 0;
		}
	}
}
