/*
 * QA date cheat on the debug panel: keeps a day offset (in PlayerPrefs, so it outlives a restart)
 * and shows the date it simulates. The quiet variant changes it without a log line.
 */
using System;
using UnityEngine;

namespace PririTo.Core
{
	public class DateTimeCheat : MonoBehaviour
	{
		private const string DAYS_KEY = "datetime_cheat_days";

		public static string GetSimulatedDate()
		{
			return DateTime.Now.AddDays(PlayerPrefs.GetInt(DAYS_KEY, 0)).ToString("yyyy-MM-dd HH:mm");
		}

		public void AddDays(int days, bool announce)
		{
			PlayerPrefs.SetInt(DAYS_KEY, PlayerPrefs.GetInt(DAYS_KEY, 0) + days);
			PlayerPrefs.Save();
			if (announce)
				Debug.Log("DateTimeCheat: simulated date is now " + GetSimulatedDate());
		}

		public void ResetDays(GameObject sender)
		{
			PlayerPrefs.DeleteKey(DAYS_KEY);
			PlayerPrefs.Save();
		}
	}
}
