/*
 * Holds a score and a finish time in seconds; while the time keeps its initial value, timeSpan
 * shows dashes.
 */
using System;
using UnityEngine;

public class ScoreProperty
{
	public decimal score = 0;
	public int timeFinished = 432000;
	
	public ScoreProperty()
	{
		
	}
	
	public string timeSpan
	{
		get 
		{ 
			if (timeFinished == 432000)
			{
				return "--:--:--";
			}
			
			// Example: 3725 seconds formats as 01:02:05.
			TimeSpan time = TimeSpan.FromSeconds(timeFinished);
			return time.ToString();
		}
	}
}
