using UnityEngine;
using System.Collections.Generic;
using System;

public class UILeaderboard : MonoBehaviour
{
	public UIGrid Grid; 					// Grid/Table used to place the rank plates
	public GameObject rankPlate;			// Rank plate prefab - need one for each display item

	public UILabel timeLeft; 				// Countdown for leaderboard reset (displays time until leaderboard in current time unit is reset)
	public GameObject dailyOverlay; 		// White overlay to indicate higlighted daily button
	public GameObject hourlyOverlay; 		// White overlay to indicate higlighted hourly button
	public GameObject weeklyOverlay;		// White overlay to indicate higlighted weekly button
	public UIProfile profileGroup;			// Open player profile function

	[SerializeField]
	public int displayAmount = 10;			// Max amount of rank plates to create and display

	public enum E_TIME_UNIT												// enum to hold time unit types; 0 - Hourly; 1 - Daily; 2 - Weekly
	{
		HOURLY,
		DAILY,
		WEEKLY
	}

	private UILabel dailyLabel;
	private UILabel hourlyLabel;
	private UILabel weeklyLabel;
	private DateTime refreshDate;							// Date of leaderboard reset
	private int currentFrame = 1;							// Begin Frame of Leaderboard					
	private int frameSkipper = 30; 							// Controls interval to update countdown timer
	private E_TIME_UNIT currentTimeUnit = E_TIME_UNIT.DAILY;
	private List<UIRankPlate> plateList = new List<UIRankPlate>();			// Holds all of the plate status to change the actual item's properties

	public DateTime RefreshDate												// C# setter to set the leaderboard reset date and update the coutdown timer
	{
		get {return refreshDate;}
		set 
		{
			refreshDate = value;
			RefreshTimeLeft();
		}
	}

	public E_TIME_UNIT CurrentTimeUnit										// Helper function to update the current time unit
	{
		get {return currentTimeUnit;}
		set 
		{
			currentTimeUnit = value;
		}
	}

	private void OnEnable()
	{
		if ( plateList.Count <= 0 )
		{
			CreatePlates(displayAmount); // Create initial plates from prefab recipe rankplate
		}
		else
		{
			RefreshDisplay(currentTimeUnit);
		}
	}
	
	private void Start()
	{
		// Find the label components of the time unit buttons if not set
		if ( dailyLabel == null )
		{
			dailyLabel = dailyOverlay.transform.parent.GetComponentInChildren<UILabel>();
		}
		if ( weeklyLabel == null )
		{
			weeklyLabel = weeklyOverlay.transform.parent.GetComponentInChildren<UILabel>();
		}
		if ( hourlyLabel == null )
		{
			hourlyLabel = hourlyOverlay.transform.parent.GetComponentInChildren<UILabel>();
		}
	}
	
	private void Update()
	{
		// 30 frame interval times a 60 fps update cycle = reports time every half second
		currentFrame ++;
		if ( currentFrame % frameSkipper == 0 )
		{
			RefreshTimeLeft();
			currentFrame = 0;
		}
	}

	public void CreatePlates(int num) // Create rank plates to make grid and display leaderboard values
	{
		Debug.Log("Creating " + num + " plates");
		
		for ( int i = 0; i < num; i ++ )
		{
			GameObject plateObj = NGUITools.AddChild(Grid.gameObject, rankPlate);
			
			UIRankPlate plate = plateObj.GetComponent<UIRankPlate>();
			
			plateList.Add(plate);
		}
		RefreshDisplay(currentTimeUnit);
	}

	public void RefreshDisplay(E_TIME_UNIT timeUnit) // Set the values of the grid using the Plate component classes
	{
		CurrentTimeUnit = timeUnit;
		
		for ( int i = 0; i < plateList.Count; i ++ )
		{
			UIRankPlate currentPlate = plateList[i];
			currentPlate.SetAvatarSprite(string.Empty,false);
			currentPlate.SetParams(i,i+1,22,"Player21",i + 10000,this);
		}
		
		Grid.Reposition(false); //Updates each item's position in the UI
	}

	public void RefreshTimeLeft() // Count down until reset of current time unit
	{
		TimeSpan countDown = RefreshDate - DateTime.UtcNow;

		if(countDown.TotalSeconds > 0)
		{
			timeLeft.text = countDown.Days.ToString() + ":" + countDown.Hours.ToString("00") + ":" + countDown.Minutes.ToString("00") + ":" + countDown.Seconds.ToString("00") + "";
		}
	}

	// Button call Functions
	public void PressDaily() // Press DAILY time Button
	{
		ControlButtonVisibility(dailyOverlay);
		RefreshDisplay(E_TIME_UNIT.DAILY);
	}
	
	public void PressHourly() // Press HOURLY time Button
	{
		ControlButtonVisibility(hourlyOverlay);
		RefreshDisplay(E_TIME_UNIT.HOURLY);
	}
	
	public void PressWeekly() // Press WEEKLY time Button
	{
		ControlButtonVisibility(weeklyOverlay);
		RefreshDisplay(E_TIME_UNIT.WEEKLY);
	}

	public void OpenProfileWindow(int ID)			// open profile window of player in select rank plate
	{
		profileGroup.OpenProfile(ID);
	}

	private void ControlButtonVisibility(GameObject overlay) // Controls the visibilty of the higlight overlay and dimamentos text color
	{
		hourlyOverlay.SetActive((overlay != hourlyOverlay) ? true : false);
		dailyOverlay.SetActive((overlay != dailyOverlay) ? true : false);
		weeklyOverlay.SetActive((overlay != weeklyOverlay) ? true : false);
		
		hourlyLabel.alpha = (overlay != hourlyOverlay) ? .5f : 1f;
		dailyLabel.alpha = (overlay != dailyOverlay) ? .5f : 1f;
		weeklyLabel.alpha = (overlay != weeklyOverlay) ? .5f : 1f;
	}

}
