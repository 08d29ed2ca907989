/*
 * Resets local notifications at startup on the main thread: it initializes the plugin for this
 * game, clears every pending notification, then schedules the daily reminder again.
 */
using pririto.plugins;
using UnityEngine;

public class LocalNotificationsComponent : AppComponent {
	public LocalNotificationsComponent(string gameName, string gameObjectName) : base (gameName, gameObjectName) {
		componentName = "LocalNotificationsComponent";
	}
	public override bool RunInMainThread {
		get { return true; }
	}
	public override void initializeOnMainThread() {
		Log("clearNotifications!");
		LocalNotificationsPlugin.Initialize(gameName,true);
		LocalNotificationsPlugin.Clear();
		ScheduleNotificationManager.scheduleLocalNotifications(NotificationType.DAILY_REMINDER);
	}
}
