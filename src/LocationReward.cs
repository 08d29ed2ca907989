/*
 * Holds one postcard reward: its graphic, step target, progress, payout type and amount, and
 * whether it awaits collection. The reward round-trips through a dictionary with short keys.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class LocationReward
{
	public enum Type
	{
		Credits,
		Powerups
	}
	
	public int cardNo = 1; // one based
	public string graphic = "postcardName";
	public int targetSteps = 15; // 15, 20
	public int progress = 0;
	public Type type = Type.Credits;
	public Decimal amount = new Decimal(10);
	public bool needsCollecting = false;
	
	/// <summary>
	/// Leaves out p when it is zero, t for Credits and nc when false. load then keeps the current
	/// value for any key that is missing.
	/// </summary>
	public Dictionary<string, object> serialize()
	{
		Dictionary<string, object> data = new Dictionary<string, object>();
		data.Add ("g", graphic);
		data.Add ("ts", targetSteps);
		if (progress > 0)
		{
			data.Add ("p", progress);
		}
		if(type == Type.Powerups)
		{
			data.Add ("t", type.ToString());
		}
		data.Add ("a", amount);
		if(needsCollecting)
			data.Add ("nc", needsCollecting.ToString());
		return data;	
	}
	
	public void load(IDictionary data)
	{
		if(data.Contains("g")) graphic = (string) data["g"].ToString();
		// Loading can only switch nc on, never off. The Parse calls throw on malformed text.
		if(data.Contains("nc")) needsCollecting = needsCollecting || bool.Parse(data["nc"].ToString());

		int newProgress = progress;
		if(data.Contains("p")) newProgress = int.Parse(data["p"].ToString());
		
		int newTargetSteps = targetSteps;
		if(data.Contains("ts")) newTargetSteps = int.Parse(data["ts"].ToString());

		// if card has been completed, make sure it has the most recent value for ts
		if(needsCollecting || progress >= targetSteps)
		{
			targetSteps = progress = newTargetSteps = newProgress = newTargetSteps;
		}

		if(progress + newProgress == 0)
			targetSteps = newTargetSteps;

		// Keeps the higher of the stored and incoming progress.
		if(newProgress != progress)
		{
			progress = Math.Max(newProgress, progress);
		}

		// Handles default data with no p that lowers the target. For example, with progress 20 and
		// target 25, an incoming ts of 20 flags the card for collection.
		if(!data.Contains("p") && newTargetSteps != targetSteps && progress >= newTargetSteps)
		{
			needsCollecting = true;
		}
		targetSteps = newTargetSteps;
		if(data.Contains("t")) type = (Type) Enum.Parse(typeof(Type), data["t"].ToString());
		if(data.Contains("a")) amount = Decimal.Parse(data["a"].ToString());
	}
}
