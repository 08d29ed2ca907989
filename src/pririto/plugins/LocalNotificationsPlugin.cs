/*
 * Schedules and cancels the device's local notifications through the Android plugin. Whether each
 * kind is switched on is kept in PlayerPrefs (on by default), and a switched-off kind is not
 * posted. Without the plugin each request is only logged.
 */
using System;
using System.Collections.Generic;
using MiniJSON;
using UnityEngine;

namespace pririto.plugins
{
	public class LocalNotificationsPlugin
	{
		/// <summary>
		/// Stays null until Initialize finds the Android class. Until then every call through Send
		/// is only logged, and a later Initialize can still set it.
		/// </summary>
		private static AndroidJavaObject plugin;

		public static void Initialize(string gameName, bool debug)
		{
			if (plugin == null && Application.platform == RuntimePlatform.Android)
			{
				AndroidJavaClass jc = new AndroidJavaClass("com.pririto.plugins.LocalNotificationsPlugin");
				plugin = jc.CallStatic<AndroidJavaObject>("instance");
			}
			if (plugin == null)
			{
				Debug.Log("LocalNotificationsPlugin not available on this platform");
				return;
			}
			plugin.Call("initialize", gameName, debug);
		}

		public static void Clear()
		{
			Send("clear");
		}

		public static void PostNotification(NotificationType type, DateTime date, string title = null, string text = null)
		{
			PostNotification(type, date, NotificationInterval.NONE, title, text, null);
		}

		/// <summary>
		/// The date is sent as universal time in the sortable "u" pattern and the extras as JSON
		/// text; for a switched-off type nothing is sent at all.
		/// </summary>
		public static void PostNotification(NotificationType type, DateTime date, NotificationInterval interval, string title, string text, Dictionary<string, object> extras)
		{
			if (IsNotificationEnabled(type))
				Send("postNotification", type.ToString(), date.ToUniversalTime().ToString("u"), interval.ToString(), title, text, Json.Serialize(extras));
		}

		public static void PostRandomizedNotification(NotificationType type, DateTime date, string text)
		{
			if (IsNotificationEnabled(type))
				Send("postRandomizedNotification", type.ToString(), date.ToUniversalTime().ToString("u"), text);
		}

		public static void KillNotification(NotificationType type)
		{
			Send("killNotification", type.ToString());
		}

		public static void EnableNotification(NotificationType type)
		{
			PlayerPrefs.SetInt(Key(type), 1);
			PlayerPrefs.Save();
		}

		/// <summary>
		/// Turning a type off also cancels what is already scheduled for it. EnableNotification
		/// only stores the flag and schedules nothing again.
		/// </summary>
		public static void DisableNotification(NotificationType type)
		{
			PlayerPrefs.SetInt(Key(type), 0);
			PlayerPrefs.Save();
			KillNotification(type);
		}

		public static void EnableNotifications()
		{
			// None is skipped because it stands for all kinds and has no stored flag of its own.
			foreach (NotificationType type in Enum.GetValues(typeof(NotificationType)))
				if (type != NotificationType.None)
					EnableNotification(type);
		}

		public static void DisableNotifications()
		{
			foreach (NotificationType type in Enum.GetValues(typeof(NotificationType)))
				if (type != NotificationType.None)
					DisableNotification(type);
		}

		public static bool IsNotificationEnabled(NotificationType type)
		{
			// None asks whether every kind is on. Another kind counts as on when it was never
			// stored (default 1); any stored value other than 1 counts as off.
			return type == NotificationType.None ? AllOn() : PlayerPrefs.GetInt(Key(type), 1) == 1;
		}

		public static bool AllOn()
		{
			// None must be skipped here, since IsNotificationEnabled(None) calls AllOn again and
			// would recurse without end.
			foreach (NotificationType type in Enum.GetValues(typeof(NotificationType)))
				if (type != NotificationType.None && !IsNotificationEnabled(type))
					return false;
			return true;
		}

		private static string Key(NotificationType type)
		{
			// The key is built from the enum member's name, for example "notifications_EGG_HATCH",
			// so renaming a member drops its stored setting.
			return "notifications_" + type;
		}

		private static void Send(string method, params object[] args)
		{
			if (plugin == null)
			{
				// With no plugin, the method and its arguments are logged, for example
				// "LocalNotificationsPlugin.killNotification(EGG_HATCH)".
				Debug.Log("LocalNotificationsPlugin." + method + "(" + string.Join(", ", args) + ")");
				return;
			}
			plugin.Call(method, args);
		}
	}
}
