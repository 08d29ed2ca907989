/*
 * Schedules localized reminder notifications from a fixed table of six messages.
 * scheduleLocalNotifications runs at most once per 24 hours, using a timestamp kept in
 * PlayerPrefs. It cancels pending notifications of the given type, then posts one notification per
 * table slot on consecutive days, with each entry drawn from a RandomSet. QueueAllNotifications
 * cancels pending daily reminders and posts each eligible entry a few seconds apart. In both
 * methods, entries flagged onlyClubMember are posted only when UIClub.UserMeetsClubRequirements
 * holds.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using D2;
using pririto.plugins;

public class ScheduleNotificationManager
{
    /// <summary>
    /// Fallback when no timestamp has been stored yet; because it is far in the past, the first
    /// call passes the one-day check.
    /// </summary>
    public const string UnixTimeString = "01/01/1970 00:00:00";
    /// <summary>
    /// The only club-only entry is the last one, and both methods exclude it by position when the
    /// CLUBS feature is locked.
    /// </summary>
    private static Dictionary<string, object>[] schedule_notifications = 
    {
        
		new Dictionary<string, object>(){
			{"messageKey", "NM_DAILY_2"},
			{"default", "Don't waste your FREE CREDITS! Play NOW!"},
			{"onlyClubMember", false}
		},

		new Dictionary<string, object>(){
			{"messageKey", "NM_DAILY_3"},
			{"default", "Get Free Powerups every day! Collect Now!"},
			{"onlyClubMember", false}
		},
		
		new Dictionary<string, object>(){
			{"messageKey", "NM_DAILY_4"},
			{"default", "Where do you rank? Check the leaderboards!"},
			{"onlyClubMember", false}
		},
		
		new Dictionary<string, object>(){
			{"messageKey", "NM_DAILY_5"},
			{"default", "Can you beat your HIGH SCORE? Try it now!"},
			{"onlyClubMember", false}
		},
		
		new Dictionary<string, object>(){
			{"messageKey", "NM_DAILY_6"},
			{"default", "FREE CREDITS: Have you collected yours?"},
			{"onlyClubMember", false}
		},
		
		new Dictionary<string, object>(){
			{"messageKey", "NM_DAILY_7"},
			{"default", "HELP YOUR CLUB! Collect your bonus now!"},
			{"onlyClubMember", true}
		}
	};
	/// <summary>
	/// initAtDays is how many days ahead the first scheduled notification fires.
	/// </summary>
	private static int initAtDays = 2, cycles = 5;

	public ScheduleNotificationManager ()
	{

	}
	
	public static void scheduleLocalNotifications(NotificationType type)
	{
        if (ScheduleNotificationManager.schedule_notifications.Length == 0)
            return;

        DateTime lastSchedule;
        PlayerPrefs.GetString("notifications_lastschedule", UnixTimeString).TryParseDate(out lastSchedule);
        TimeSpan diff = DateTime.UtcNow - lastSchedule;
        // TimeSpan.Days counts only whole days, so 23 hours gives 0 and the method skips, while 30
        // hours gives 1 and it proceeds.
        if (diff.Days < 1)
            return;

        // The timestamp is saved before anything is posted, so the one-day block applies even if
        // posting later fails.
        PlayerPrefs.SetString("notifications_lastschedule", DateTime.UtcNow.ToString("s"));
        PlayerPrefs.Save();

        // Clears earlier notifications of this type so that rescheduling does not stack
        // duplicates.
        LocalNotificationsPlugin.KillNotification(type);

		RandomSet rnd = new RandomSet();
		
		// build the notification set
		rnd.replacement = true;
		for(int i=0; i<ScheduleNotificationManager.schedule_notifications.Length; i++)
			rnd.add(i, 1);
		
		// if the user is not a member of the club, they cannot receive 
		// the corresponding notification!
		if(!FeatureLocker.IsFeatureUnlocked("CLUBS", 8))
			rnd.use(ScheduleNotificationManager.schedule_notifications.Length - 1);
		
		// calculate the first activation date
		int days;
		// Days start at 2 and rise by one per slot, so six slots land on days 2 through 7, each at
		// days × 86400 seconds from now.
		days = ScheduleNotificationManager.initAtDays;
		
		// schedule the actual notifications
		for(int i=0; i<ScheduleNotificationManager.schedule_notifications.Length; i++)
		{
			int selected = rnd.roll(false);
			
			Dictionary<string, object> notification = ScheduleNotificationManager.schedule_notifications[selected];
			bool clubMemberOnly = System.Convert.ToBoolean(notification["onlyClubMember"]);

            string notificationText = Localization.Localize(notification["messageKey"].ToString(), notification["default"].ToString());
            // A skipped club-only entry still advances days, which leaves that day without a
            // notification.
            if (!clubMemberOnly || UIClub.UserMeetsClubRequirements)
                LocalNotificationsPlugin.PostRandomizedNotification(
                    type,
                   DateTime.UtcNow.AddSeconds(days * (60 * 60 * 24)), notificationText);

			days++;
		}
	}

    public static void QueueAllNotifications()
    {
        LocalNotificationsPlugin.KillNotification(NotificationType.DAILY_REMINDER);

        var notifications = new List<Dictionary<string, object>>();

        var amntToRandomizeFrom = 0;
        // When clubs are locked, the loop bound stops one short, which drops the last (club-only)
        // entry.
        if(FeatureLocker.IsFeatureUnlocked("CLUBS", 8))
        {
            amntToRandomizeFrom = schedule_notifications.Length;
        }
        else
        {
            amntToRandomizeFrom = schedule_notifications.Length-1;
        }

        for (int i = 0; i < amntToRandomizeFrom; i++)
            notifications.Add(schedule_notifications[i]);
        
        for (var i=0; i < notifications.Count; i++)
        {
            var notification = notifications[i];
		    var clubMemberOnly = System.Convert.ToBoolean(notification["onlyClubMember"]);

            string notificationText = Localization.Localize(notification["messageKey"].ToString(), notification["default"].ToString());
            if (!clubMemberOnly || UIClub.UserMeetsClubRequirements)
                LocalNotificationsPlugin.PostRandomizedNotification(
                    NotificationType
					.DAILY_REMINDER,
                    DateTime.UtcNow.AddSeconds(2 + i*2), notificationText);
        }
    }
}
