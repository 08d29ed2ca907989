/*
 * Tracks one location's ordered list of postcard rewards and moves through them in turn. The first
 * reward whose progress is below its target is the active card, and addProgress fills that card
 * and returns any leftover score. load merges a JSON list into the existing rewards by position,
 * so the same entry can be loaded from saved data and then from defaults. serialize produces the
 * list form that load reads back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using MiniJSON;

public class LocationProgress
{
	public static List<LocationReward> staticocationRewards = new List<LocationReward>();
	public List<LocationReward> locationRewards = new List<LocationReward>();

	public void load(IList data)
	{
		// Entries are matched by index: entry i updates the reward already at i, or a new reward
		// is appended when the list is shorter. Card numbers are one-based positions.
		for(int i = 0; i < data.Count ; i++)
		{
			if(i >= locationRewards.Count)
			{
				LocationReward reward = new LocationReward();
				reward.load(data[i] as IDictionary);
				reward.cardNo = i+1;
				locationRewards.Add(reward);
			}
			else
			{
				locationRewards[i].load(data[i] as IDictionary);
				locationRewards[i].cardNo = i+1;
			}
		}
	}

	public int getNumCompleted()
	{
		int total = 0;
		foreach(LocationReward reward in locationRewards)
		{
			if(reward.progress >= reward.targetSteps)
			{
				total++;
			}
		}
		return total;
	}

	/// <summary>
	/// Order matters, because the scan stops at the first unfinished card. It returns null when
	/// every card is complete or the list is empty.
	/// </summary>
	public LocationReward getActiveReward()
	{
		foreach (LocationReward locationReward in locationRewards)
		{
			if(locationReward.progress < locationReward.targetSteps)
			{
				return locationReward;
			}
		}
		return null;
	}
	/// <summary>
	/// Uses the same scan as getActiveReward but returns that card's target, or 0 when no card is
	/// active.
	/// </summary>
	public int getCurrentLocationSteps()
	{
		foreach (LocationReward locationReward in locationRewards)
		{
			if(locationReward.progress < locationReward.targetSteps)
			{
				return locationReward.targetSteps;
			}
		}
		return 0;
	}
	/// <summary>
	/// Leaves the active card one step short, so any addProgress of 1 or more completes it.
	/// </summary>
	public void setForLevelUp()
	{
		LocationReward reward = getActiveReward();
		if(reward != null)
		{
			reward.progress = reward.targetSteps - 1;
		}

	}
	/// <summary>
	/// Completes the card without setting needsCollecting, so getReadyReward will not return it.
	/// </summary>
	public void skipCurrentCard()
	{
		LocationReward reward = getActiveReward();
		if(reward != null)
		{
			reward.progress = reward.targetSteps;
		}
	}
	public string getCurrentLocationName()
	{
		LocationReward reward = getActiveReward();
		if(reward != null)
		{
			return reward.graphic;
		}
		else
		{
			return "All Post Cards Completed";
		}
	}

	public LocationReward getReadyReward()
	{
		foreach (LocationReward locationReward in locationRewards)
		{
			if(locationReward.needsCollecting)
				return locationReward;
		}
		return null;
	}

	public int addProgress(int score)
	{
		LocationReward reward = getActiveReward();

		if(reward == null)
			return 0;

		// Only the active card is filled. With a target of 25, progress of 20 and a score of 8, 5
		// is applied, progress reaches 25, needsCollecting becomes true and 3 is returned without
		// being applied to the next card.
		int progressValue = Math.Min(reward.targetSteps - reward.progress, score);
		score -= progressValue;
		reward.progress += progressValue;
		reward.needsCollecting = reward.progress == reward.targetSteps;

		return score;
	}
	
	/// <summary>
	/// Holds one dictionary per reward in list order, which load matches back by index.
	/// </summary>
	public List<object> serialize()
	{
		List<object> data = new List<object>();
		foreach(LocationReward reward in locationRewards)
		{
			data.Add(reward.serialize());
		}
		return data;
	}
	
	public int getTotalProgress()
	{
		int retVal = 0;
		for (int i = 0; i < locationRewards.Count; i++) {
			retVal += locationRewards [i].progress;
		}
		return retVal;
	}

	public int getTotalTargetSteps()
	{
		int retVal = 0;
		for (int i = 0; i < locationRewards.Count; i++) {
			retVal += locationRewards[i].targetSteps;
		}
		return retVal;
	}
}
