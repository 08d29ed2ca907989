using UnityEngine;
using System.Collections.Generic;

public class UIPrizeboard : MonoBehaviour
{
	public UILeaderboard Leaderboard; 			// InstanceLeaderboard to check for time unit
	public UIGrid Grid; 						// Grid/Table used to place the rank prize plates
	public GameObject prizePlate; 				// Prize plate prefab - need one for each display item

	[SerializeField]
	public int displayAmount = 10;				// Max amount of rank plates to create and display

	private List<UIPrizePlate> plateList = new List<UIPrizePlate>();	// Holds all of the prize plate status to change the actual item's ranking and prize values
	
	private void OnEnable()
	{
		if ( plateList.Count <= 0 )
		{
			CreatePlates(displayAmount); // Create initial plates from prefab recipe prizeplate
		}
		else
		{
			RefreshDisplay(Leaderboard.CurrentTimeUnit);
		}
	}
	
	public void CreatePlates(int num)   // Create prize plates to make grid and display reward values
	{
		Debug.Log("Creating " + num + " plates");
		
		for ( int i = 0; i < num; i ++ )
		{
			GameObject plateObj = NGUITools.AddChild(Grid.gameObject, prizePlate);
			
			UIPrizePlate plate = plateObj.GetComponent<UIPrizePlate>();
			
			plateList.Add(plate);
		}
		RefreshDisplay(Leaderboard.CurrentTimeUnit);
	}
	
	public void RefreshDisplay(UILeaderboard.E_TIME_UNIT timeUnit) 	 // Set the values of the grid using the Plate component classes
	{
		for ( int i = 0; i < plateList.Count; i ++ )
		{
			UIPrizePlate currentPlate = plateList[i];
			currentPlate.SetParams("10-20",9000);
		}
		
		Grid.Reposition(false); //Updates each item's position in the UI
	}
}
