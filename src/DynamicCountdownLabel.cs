/*
 * Shows a once-a-second countdown on an NGUI label until a bonus can be collected again. It works
 * out the remaining seconds from a stored last-collect time on the player. OnEnable and the
 * "OnDataReady" notification both recompute that figure and hand it to SetTimeAndStartInvoking,
 * which restarts a repeating UpdateTimer. Each tick takes off one second and writes the prefix
 * plus H:MM:SS, or the raw number; once the count is spent, the timer cancels itself and shows the
 * zero text.
 */
using UnityEngine;

public class DynamicCountdownLabel : MonoBehaviour
{
	/// <summary>
	/// Chooses which stored timestamp and which cooldown GetTimeRemainingInSeconds reads.
	/// </summary>
	private enum BindToDateTime
	{
		BONUS_COLLECT,
		MORE_GAMES_BONUS_COLLECT
	}

	[SerializeField]
	private UILabel timerLabel;

	[SerializeField]
	private string timePrefix;
	[SerializeField]
	private bool textIsLocalizationKey;

	[SerializeField]
	private bool convertToTimeSpan = true;

	[SerializeField]
	private BindToDateTime timeToLookUp = BindToDateTime.MORE_GAMES_BONUS_COLLECT;
	[SerializeField]
	private string textWhenZero = "00:00:00";

	private double time;
	private bool isUpdating;

	void Awake ()
	{
		NotificationCenter.DefaultCenter.AddObserver(this, "OnDataReady");
	}

	void OnDataReady ()
	{
		// Skips the restart while the object is inactive in the hierarchy; OnEnable recomputes the
		// time when it becomes active.
		if (this.gameObject.activeInHierarchy)
		{
			SetTimeAndStartInvoking(GetTimeRemainingInSeconds());
		}
	}

	void OnEnable ()
	{
		SetTimeAndStartInvoking(GetTimeRemainingInSeconds());
		SetText();
	}

	void OnLocalize (Localization loc)
	{
		SetText();
	}

	void SetText ()
	{
		// A prefix that is already non-empty is replaced by the localized "ready_in" text plus a
		// line break; an empty prefix stays empty, so no header is shown.
		if (timePrefix != string.Empty)
		{
			timePrefix = Localization.Localize("ready_in", "READY IN:") + "\n";
		}
	}

	private double GetTimeRemainingInSeconds ()
	{
		System.DateTime lastRecordedTime;
		double amountOfTimeBeforeAllowed = 0;

		switch (timeToLookUp)
		{
			case BindToDateTime.BONUS_COLLECT:
				lastRecordedTime = App.Player.last_daily_credits;
				amountOfTimeBeforeAllowed = LoginBonus.BonusRefresh;
				break;
			case BindToDateTime.MORE_GAMES_BONUS_COLLECT:
				lastRecordedTime = App.Player.Properties.last_more_games_bonus;
				amountOfTimeBeforeAllowed = 86400;
				break;
			default:
				lastRecordedTime = System.DateTime.UtcNow.AddSeconds(-172800);
				break;
		}

		// Cooldown minus elapsed time: for MORE_GAMES_BONUS_COLLECT with the last bonus 3600 s ago
		// this is 86400 - 3600 = 82800. A negative result means the cooldown has passed. The
		// default case gives about -172800, so the label goes straight to the zero text.
		return amountOfTimeBeforeAllowed - (System.DateTime.UtcNow - (lastRecordedTime)).TotalSeconds;
	}

	//call this instead of calling "Invoke" or SetTime
	public void SetTimeAndStartInvoking (double st)
	{
		//if you already happen to be invoking, stop it
		time = st;
		
		// Cancelling first keeps two repeating UpdateTimer calls from running at once, each taking
		// a second off per tick.
		if (isUpdating)
		{
			CancelInvoke("UpdateTimer");
		}
		
		if (gameObject.activeSelf)
		{
			InvokeRepeating("UpdateTimer", 0.0f, 1.0f);
		}
	}
	
	private void UpdateTimer ()
	{
		// When the count is spent, the repeat is stopped and isUpdating is cleared. isUpdating is
		// written only in this method, which is how SetTimeAndStartInvoking knows a repeat is
		// running.
		if (time <= 0 && gameObject.activeSelf)
		{
			isUpdating = false;
			CancelInvoke("UpdateTimer");
			if (textIsLocalizationKey)
			{
				timerLabel.text = Localization.Localize(textWhenZero, string.Empty);
			}
			else
			{
				timerLabel.text = textWhenZero;
			}
		}
		else
		{
			isUpdating = true;
			// The decrement comes before formatting, so the first tick (at delay 0) already shows
			// one second less: 3661 becomes 3660, shown as "1:01:00".
			time --;

			if (convertToTimeSpan)
			{
				System.TimeSpan t = System.TimeSpan.FromSeconds(time);
				
				// Hours is only the hour component of the TimeSpan, so whole days are not part of
				// this text.
				timerLabel.text = timePrefix + t.Hours.ToString("0") + ":" + t.Minutes.ToString("00") + ":" + t.Seconds.ToString("00");
			}
			else
			{
				timerLabel.text = time.ToString();
			}
		}
	}

	void OnDestroy ()
	{
		CancelInvoke("UpdateTimer");
	}
}
