/*
 * Plans a rotating daily bonus offer and answers whether a given offer is running today. Today's
 * offer is cached in currentHappyHour and saved under the "current_happy_hour" preference. The
 * coming days wait as a JSON list under "happy_hour_queue". IsActive drives everything: it loads
 * or advances today's entry through ProgressQueue, which pops queue entries until one matches
 * today's date and the player's tier, and it tops the queue back up to happyHoursInAdvance days.
 * Each newly planned day gets a local notification, and rebuilding the plan first cancels earlier
 * happy hour notifications.
 */
using System;
using System.Collections.Generic;

using MiniJSON;

using UnityEngine;
using pririto.plugins;

public class SpecialsManager {

	/// <summary>
	/// Number of days kept planned: ProcessExistingList tops the queue up to this count, and the
	/// rebuild methods create this many entries.
	/// </summary>
	public static int happyHoursInAdvance = 7;
	
	public static string bonus_each_2_hours = "bonus_each_2_hours";
	public static string double_xp = "2x_xp";
	public static string triple_xp = "3x_xp";

	public static string double_bonus_collect = "2x_bonus_collect";
	public static string half_extra_on_purchase = "50percent_extra_on_purchase";
	public static string extra_bonus_spins = "5_extra_spins";

	public static string double_levelup_reward = "2x_levelup_reward";
	public static string half_price_tournament = "half_price_tournament";
	public static string double_xp_tournament = "2x_xp_tournament";
	public static string ten_xp_top_tournament = "10x_xp_tournament_top5";
	public static string double_vip_points_purchase = "2x_vip_points_with_purchase";
	public static string quarter_extra_on_purchase = "25percent_extra_on_purchase";

	
	/// <summary>
	/// Today's entry, with "starting" held as a DateTime; it stays null until IsActive loads it
	/// from preferences or from the queue.
	/// </summary>
	private static Dictionary<string,object> currentHappyHour = null;
	
	/// <summary>
	/// Offers drawn for players who are not purchasers; for them, BelongsToQueue accepts only these
	/// ids.
	/// </summary>
	private static string[] regular_specials = { 
		bonus_each_2_hours, 
		triple_xp,
		double_bonus_collect,
		double_xp, 
		extra_bonus_spins, 
		double_levelup_reward, 
		half_price_tournament,
		double_xp_tournament,
		ten_xp_top_tournament
	};
	
	/// <summary>
	/// Offers for purchasers: the regular list without bonus_each_2_hours, so a change in purchase
	/// status can make a saved queue fail ListBelongsToUser and be replanned.
	/// </summary>
	private static string[] vip_specials = { 
		triple_xp,
		double_bonus_collect,
		double_xp, 
		extra_bonus_spins, 
		double_levelup_reward, 
		half_price_tournament,
		double_xp_tournament,
		ten_xp_top_tournament
	};
	
	
	
	/// <summary>
	/// Returns the cached entry, first calling IsActive with an id that no offer uses, only to load
	/// or schedule that entry.
	/// </summary>
	public static Dictionary<string,object> GetCurrentHappyHour() {
		// As shown, AllowedGame returns false, so this method and IsActive both return before
		// reading any cache or preference.
		if(!AllowedGame()) {
			return null;
		}

		if(currentHappyHour == null) {
			IsActive("none");
			return currentHappyHour;
		} else {
			return currentHappyHour;
		}
	}
	
	public static bool IsActive(string hhId) {
		if(!AllowedGame()) {
			return false;
		}
		if(!FeatureLocker.IsFeatureUnlocked("HAPPY HOUR")) {
			return false;
		}

		// A cached entry is valid only on the calendar day it starts; on that day the saved queue
		// is reloaded and topped up before the id is compared.
		if(currentHappyHour != null) {
			if(TimesMatch(DateTime.Now, (DateTime)currentHappyHour["starting"])) {
				List<object> queue = Json.Deserialize( PlayerPrefs.GetString("happy_hour_queue","[]")) as List<object>;
				ProcessExistingList(queue);
				if(hhId == currentHappyHour["id"].ToString()) {
					return true;
				} else {
					return false;
				}
			} else {
				// The cached day has passed, so the queue advances to today's entry and the check
				// runs again against the new cache.
				ProgressQueue();
				return IsActive(hhId);
			}
		} else {
			// With no cache, for example after a restart, today's entry is restored from
			// preferences; the "{}" default means nothing was saved.
			Dictionary<string,object> existing = Json.Deserialize( PlayerPrefs.GetString("current_happy_hour","{}")) as Dictionary<string,object>;
			
			if(existing.Keys.Count == 0) {
				ProgressQueue();
				return IsActive(hhId);
			} else {
				// The saved date comes back as text and is parsed back to a DateTime, because
				// TimesMatch casts it directly.
				existing["starting"] = DateTime.Parse(existing["starting"].ToString());
				currentHappyHour = existing;
			}
			
			// Recursing re-checks the restored entry's date, so an entry saved on an earlier day
			// still leads to ProgressQueue.
			return IsActive(hhId);
		}
	}
	
	private static bool AllowedGame() {
		return false;
	}

	public static List<string> GetAllHappyHours() {
		List<string> specials = new List<string>();
		IsActive("none");
		if(currentHappyHour == null) {
			return specials;
		}
		specials.Add(currentHappyHour["id"].ToString());

		List<object> queue = Json.Deserialize( PlayerPrefs.GetString("happy_hour_queue","[]")) as List<object>;
		foreach(Dictionary<string,object> entry in queue) {
			specials.Add(entry["id"].ToString());
		}

		return specials;
	}

	/// <summary>
	/// Replaces today's entry with the first queued entry that starts today and suits the player's
	/// tier. Entries before it are removed whether they are past, future or for the wrong tier. If
	/// nothing matches, the queue ends up empty and a fresh week is planned.
	/// </summary>
	static void ProgressQueue() {
		PlayerPrefs.DeleteKey("current_happy_hour");
		
		Dictionary<string,object> time = null;
		
		List<object> queue = Json.Deserialize( PlayerPrefs.GetString("happy_hour_queue","[]")) as List<object>;
			
		if(queue.Count == 0) {
				ScheduleNewHappyHours();		
		} else {
			
			// Example: on Tuesday, the queue [Mon, Tue, Wed] drops Mon, takes Tue as current and
			// leaves [Wed] to be topped up.
			do {
				Dictionary<string,object> current = queue[0] as Dictionary<string,object>;
				queue.RemoveAt(0);
				if(TimesMatch(DateTime.Parse(current["starting"].ToString()), DateTime.Now) 
						           && BelongsToQueue(current["id"].ToString())
				            ) {
					time = current;
					time["starting"] = DateTime.Parse(time["starting"].ToString());
				}					
			} while(time == null && queue.Count > 0);
			
			if(time == null) {
				ScheduleNewHappyHours();
			} else {
			
				currentHappyHour = time;
			
				PlayerPrefs.SetString("current_happy_hour",Json.Serialize(currentHappyHour));
				// If the queue is used up, a fresh plan starting tomorrow follows today's entry;
				// otherwise the remaining entries are extended to full length.
				if(queue.Count == 0) {
					ScheduleAdvanceHappyHours();
				} else {
					ProcessExistingList(queue);
				}
				
				PlayerPrefs.Save();
			}
		}
	}
	
	/// <summary>
	/// Returns true for an empty list; a single entry outside the player's tier fails the whole
	/// list.
	/// </summary>
	static bool ListBelongsToUser(List<object> happyHours) {
		foreach(Dictionary<string,object> hh in happyHours) {
			if(!BelongsToQueue(hh["id"].ToString()) ){
				return false;
			}
		}
		return true;
	}
	
	/// <summary>
	/// Checks the id only against the list for the player's current purchase status.
	/// </summary>
	static bool BelongsToQueue(string id) {
		bool purchaser = AdsWrapper.IsPurchaser();
		
		for(int i = 0; i < regular_specials.Length; i++) {
			if(id == regular_specials[i] && purchaser == false) {
				return true;
			}
		}
		
		for(int i = 0; i < vip_specials.Length; i++) {
			if(id == vip_specials[i] && purchaser) {
				return true;
			}
		}

		return false;
	}


	/// <summary>
	/// Tops the list up to happyHoursInAdvance entries dated on consecutive days after its last
	/// entry, or replans from tomorrow if the list holds an offer outside the player's tier.
	/// Example: 5 entries ending on the 10th gain entries for the 11th and 12th. A list already at
	/// or above the count gains nothing.
	/// </summary>
	static void ProcessExistingList(List<object> happyHours) {
	
		if (ListBelongsToUser(happyHours)) {
			int toAdd = happyHoursInAdvance - happyHours.Count;
			Dictionary<string,object> lastHH = happyHours[happyHours.Count -1] as Dictionary<string,object>;
			for(int i = 0; i < toAdd; i++) {
				Dictionary<string,object> newSpecial = new Dictionary<string,object>(){
					{"id", GetRandomHH()},
					{"starting", DateTime.Parse(lastHH["starting"].ToString()).AddDays(i+1) } 
				};
				happyHours.Add(newSpecial);
				PostNotification(newSpecial);
			}
		} else {
			ScheduleAdvanceHappyHours();
			return;
		}
		
		PlayerPrefs.SetString("happy_hour_queue", Json.Serialize(happyHours));
	}
	
	/// <summary>
	/// Cancels pending happy hour notifications and plans happyHoursInAdvance days starting
	/// tomorrow, since today already has its entry; the current entry is left untouched.
	/// </summary>
	static void ScheduleAdvanceHappyHours() {
		
		LocalNotificationsPlugin.KillNotification(NotificationType.HAPPY_HOUR);
				
		List<object> newDefinition = new List<object> ();
		
		for(int i = 0; i < happyHoursInAdvance; i++) {
			Dictionary<string,object> newSpecial = new Dictionary<string,object>(){
				{"id", GetRandomHH()},
				{"starting", DateTime.Now.AddDays(i+1) } 
			};
			newDefinition.Add(newSpecial);
			PostNotification(newSpecial);
		}
		
		PlayerPrefs.SetString("happy_hour_queue",Json.Serialize(newDefinition));
		
		PlayerPrefs.Save();
		
	}
	
	/// <summary>
	/// Works like ScheduleAdvanceHappyHours but starts today, then calls ProgressQueue, which takes
	/// today's entry from the new list. The recursion ends because the first entry is dated today
	/// and drawn from the player's own tier.
	/// </summary>
	static void ScheduleNewHappyHours() {
		LocalNotificationsPlugin.KillNotification(NotificationType.HAPPY_HOUR);

		List<object> newDefinition = new List<object> ();
		
		for(int i = 0; i < happyHoursInAdvance; i++) {
			Dictionary<string,object> newSpecial = new Dictionary<string,object>(){
				{"id", GetRandomHH()},
				{"starting", DateTime.Now.AddDays(i) } 
			};
			newDefinition.Add(newSpecial);
			PostNotification(newSpecial);
		}

		PlayerPrefs.SetString("happy_hour_queue",Json.Serialize(newDefinition));
		
		PlayerPrefs.Save();
		
		ProgressQueue();
		
	}
	
	/// <summary>
	/// Schedules a reminder at 9:00 local time on the entry's start day, converted to UTC for the
	/// plugin, using the localized offer id as the message.
	/// </summary>
	static void PostNotification(Dictionary<string,object> hhDefinition) {
		
		string notification = Localization.Localize(hhDefinition["id"].ToString());
		
		string title = string.Format(Localization.Localize("New Happy Hour!"));
		DateTime whenStarting = (DateTime)hhDefinition["starting"];
		DateTime localNotification = new DateTime(whenStarting.Year, whenStarting.Month, whenStarting.Day,9,0,0,DateTimeKind.Local);
		DateTime UTCNotification = TimeZoneInfo.ConvertTimeToUtc(localNotification);
		LocalNotificationsPlugin.PostNotification(NotificationType.HAPPY_HOUR, UTCNotification , title, notification);
	}
	
	/// <summary>
	/// Compares calendar days only, ignoring the time of day: 23:59 and 00:01 on the same date
	/// match.
	/// </summary>
	static bool TimesMatch(DateTime previous, DateTime next) {
		return previous.Year == next.Year && previous.Day == next.Day && previous.Month == next.Month;
	}
	
	/// <summary>
	/// Picks uniformly from the tier's list; Random.Range with int bounds excludes the upper bound,
	/// so every index is valid. The same offer can repeat on different days.
	/// </summary>
	static string GetRandomHH() {
		if(AdsWrapper.IsPurchaser()) {
			return vip_specials[UnityEngine.Random.Range(0, vip_specials.Length)];
		} else {
			return regular_specials[UnityEngine.Random.Range(0, regular_specials.Length)];
		}

	}
	
}
