/*
 * Decides when the periodic bonus can be collected and how large it is, from the player's last
 * collect time and the economy settings. BonusRefresh gives the wait. GetCollectState compares the
 * UTC seconds elapsed against it, and BonusCollected stamps a new time, reschedules the local
 * reminders and saves.
 */
using UnityEngine;
using System;
using pririto.plugins;

public class LoginBonus {
	
	public static bool hackedBonusCollect {get;set;}
	public static int hackedBonusAmount {get;set;}
	/// <summary>
	/// Gets the state of the collect.
	/// </summary>
	/// <returns>
	/// The collect state.
	/// </returns>
	public static bool GetCollectState() {
		double secondsSinceLastCollect = (DateTime.UtcNow - App.Player.last_daily_credits).TotalSeconds;
		
		// Strictly greater, so at exactly the refresh boundary the bonus is not yet available.
		if(secondsSinceLastCollect > BonusRefresh) {
			return true;
		} else {
			return false;
		}
		
	}
	
	public static void BonusCollected() {
		App.Player.last_daily_credits = System.DateTime.UtcNow;
		
		setLocaNotificationsForBonusCollect();
		
		App.Player.SaveState();
	}
	
	public static void setDailyGoalFlag() {
	}
	static void setLocaNotificationsForBonusCollect()
	{
		// Pending bonus reminders are cleared first, then one is scheduled at the refresh time and
		// one at the reminder interval, both from local time.
		LocalNotificationsPlugin.KillNotification(NotificationType.BONUS_CREDITS);
		LocalNotificationsPlugin.PostNotification(NotificationType.BONUS_CREDITS, System.DateTime.Now.AddSeconds(BonusRefresh + 5), null, null); // adding 5 extra secs to avoid Time sync related error
		LocalNotificationsPlugin.PostNotification(NotificationType.BONUS_CREDITS, System.DateTime.Now.AddSeconds(Economy.reminderIntervalSeconds + 5), null, null);
	}
	
	static public int CalculateBonusAmount() {
				
		int baseCollectAmount = CreditsBonus;
		
		// Every fifth collect pays triple. With 4 collected before, (4+1)%5 is 0, so a base of 100
		// gives 300; with 5 collected, 6%5 is 1 and it gives 100.
		int bonusAmount = baseCollectAmount * ((App.Player.bonuses_collected + 1) % 5 == 0?3:1); //every 5 collects, triple the reward
		
		return bonusAmount;
	}
	
	public static int BonusRefresh {
		get {
			// A stored flag of 1 halves the wait, e.g. 14400 s becomes 7200 s; any other value
			// keeps the full interval.
			return (PlayerPrefs.GetInt("player_half_bonus_time", 0)==1) ? Economy.getPeriodicIntervalSeconds() / 2 : Economy.getPeriodicIntervalSeconds();
		}
	}
	
	public static int CreditsBonus {
		get {
			int amount =  Economy.periodicCreditBonus;
			if(SpecialsManager.IsActive(SpecialsManager.double_bonus_collect)) {
				amount*=2;
			}
			
			// The extra amount is added after the doubling, so it is not itself doubled.
			if(hackedBonusCollect) {
				amount+=hackedBonusAmount;
			}
			
			return amount;
		}
	}
}
