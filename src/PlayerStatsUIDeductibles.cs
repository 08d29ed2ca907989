/*
 * Holds credit and key amounts that are subtracted from the player's displayed stats. Add methods
 * reject negatives; Remove methods reject negatives and clamp at zero. Each getter checks its
 * deduction against the player's balance and, if the deduction is larger, zeroes both deductions
 * and posts UpdatePlayerStats.
 */
using UnityEngine;
using System;

public static class PlayerStatsUIDeductibles {
	
	static decimal _credits;
	static int _keys = 0;
	
	public static decimal credits{
		get{
			var p = App.Player;
			// Example: 50 credits with an 80 deduction gives 50 − 80 < 0, so both deductions reset
			// and 0 is returned.
			if(p != null && p.credits - _credits < 0){
				Debug.LogError("GUI Display Update: UI Deductible credits (" + _credits + ") > Player Credits (" + p.credits + 
					")! Something probably messed up. Resetting Deductible.");
				// This also zeroes the key deduction, not just credits.
				DoEmergencyZeroOut();
			}
			return _credits;
		}
	}

	public static int keys{
		get{
			var p = App.Player;
			if(p != null && p.Properties.keys - _keys < 0){
				Debug.LogError("GUI Display Update: UI Deductible keys (" + _keys + ") > Player Credits (" + p.Properties.keys + 
					")! Something probably messed up. Resetting Deductible.");
				DoEmergencyZeroOut();
			}
			return _keys;
		}
	}

	private static void DoEmergencyZeroOut(){
		_credits = 0;
		_keys = 0;
		NotificationCenter.DefaultCenter.PostNotification(null, "UpdatePlayerStats");
	}

	//CREDIT DEDUCTIONS
	public static void AddCreditsDeduction(int amt){
		// The int goes to decimal by formatting and parsing its text.
		AddCreditsDeduction(decimal.Parse(amt.ToString()));
	}
	public static void AddCreditsDeduction(decimal amt){
		if(amt < 0){
			Debug.LogError("Cannot add negative here.");
			return;
		}
		
		_credits += amt;
	}
	public static void RemoveCreditsDeduction(int amt){
		RemoveCreditsDeduction(decimal.Parse(amt.ToString()));
	}
	public static void RemoveCreditsDeduction(decimal amt){
		if(amt < 0){
			Debug.LogError("Cannot remove negative here.");
			return;
		}
		
		_credits -= amt;
		// Example: a deduction of 5 minus 8 gives −3, clamped to 0.
		_credits = Math.Max(0, _credits);
	}

	//KEY DEDUCTIONS
	public static void AddKeysDeduction(int amt){
		if(amt < 0){
			Debug.LogError("Cannot add negative here.");
			return;
		}
		
		_keys += amt;
	}
	public static void RemoveKeysDeduction(int amt){
		if(amt < 0){
			Debug.LogError("Cannot remove negative here.");
			return;
		}
		
		_keys -= amt;
		_keys = Math.Max(0, _keys);
	}
}
