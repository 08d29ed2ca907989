/*
 * Shows the player's hourly, daily and weekly rank and reward, each on its own plate picked by
 * time unit.
 */
using UnityEngine;

public class UIRankWin : MonoBehaviour 
{
	public UIGrid grid;					// Grid for rank window

	public UILabel[] rewardLabels;		// Labels for hourly/daily/weekly reward
	public UILabel[] rankLabels;		// Labels for hourly/daily/weekly D$ Rank


	public GameObject[] rankPlates;		// Reward Plates for hourly/daily/weekly

	/// <summary>
	/// Lays out the grid again each time the panel is shown, so plates toggled while it was hidden
	/// are placed.
	/// </summary>
	void OnEnable()
	{
		grid.Reposition (false);
	}

	/// <summary>
	/// Hourly, daily and weekly map to 0, 1 and 2, and any other value falls to 0. Each array
	/// therefore needs three entries in that order.
	/// </summary>
	int GetIndexFromTimeUnit(UILeaderboard.E_TIME_UNIT timeUnit)
	{
		int i = 0;

		switch(timeUnit)
		{
		case UILeaderboard.E_TIME_UNIT.HOURLY: i = 0; break;
		case UILeaderboard.E_TIME_UNIT.DAILY: i = 1; break;
		case UILeaderboard.E_TIME_UNIT.WEEKLY: i = 2; break;
		}

		return i;
	}

	public void SetPlate(UILeaderboard.E_TIME_UNIT timeUnit, bool isActive)
	{
		int i = GetIndexFromTimeUnit(timeUnit);
		
		rankPlates[i].SetActive(isActive);
	}

	public void SetPlate(UILeaderboard.E_TIME_UNIT timeUnit, int rank, int reward, bool isActive)
	{
		int i = GetIndexFromTimeUnit(timeUnit);

		rankPlates[i].SetActive(isActive);

		rewardLabels[i].text = reward.ToString();
		rankLabels[i].text  = rank.ToString();
	}

	public void CollectHourly()
	{
	}

	public void CollectDaily()
	{

	}

	public void CollectWeekly()
	{
		
	}
}
