/*
 * Receives currency events through trackEvent and keeps a running decimal sum per event name,
 * saving it to local storage after every event. It also derives weighted statistics in a separate
 * in-memory dictionary: return per paid play, and plays from a bonus collect or a purchase until
 * the player runs out of credits. Each recorded event calls sync, which posts both dictionaries to
 * /api/events only when no post is pending, the API is reachable and minutesToUpdate minutes have
 * passed. The posted totals are replaced by empty ones; the response callback puts them back when
 * the post got no answer, and restarts the interval. Calling initEconomyVersion with a version
 * other than the saved one discards the totals collected so far.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/**
 * Tracker for recording basic events and a player's reactions to currency paid.
 * Totals and weighted events are kept per player and sent to the events api at intervals.
 */

public class CurrencyTracker : Tracker
{
	// internal stuff
	private string fileName = "CurrencyTracker";
	/// <summary>
	/// Number of events added since the last post; sync does nothing while it is zero.
	/// </summary>
	private int count;
	/// <summary>
	/// Minimum number of minutes between two uploads, measured from lastUpdate.
	/// </summary>
	private int minutesToUpdate = 3;

	// events
	private IDictionary<string, object> tracking;
	/// <summary>
	/// Totals of the pending post; a post that gets no answer puts them back.
	/// </summary>
	private IDictionary<string, object> posting;
	private DataStoring dataStoring;
	private DateTime lastUpdate;
	/// <summary>
	/// True from the moment a post is sent until its response arrives, so events tracked meanwhile
	/// never start a second post.
	/// </summary>
	private bool synching;

	// weighted events
	private Dictionary<string, Dictionary<string,object>> weightedEvents;

	// for economies that don't live forever
	private string lastEconomyVersion = string.Empty;
	/// <summary>
	/// "0.0" means no economy was set, and sync then leaves the economy field out of the form.
	/// </summary>
	private string ECONOMY_VERSION = "0.0";

	/// <summary>
	/// weighted events data
	/// </summary>
	private decimal _lastSpend = -1;
	/// <summary>
	/// -1 means not counting. The value is set to 0 by a bonus collect (or a purchase, for the next
	/// field), incremented on every paid play, and read and reset to -1 when the player runs out of
	/// credits.
	/// </summary>
	private int _playsSinceBonusCollect = -1;
	private int _playsSincePurchase = -1;
	private string _lastPurchaseQuantity = string.Empty;

	// constructor
	public CurrencyTracker() : base()
	{
		dataStoring = new DataStoring();
		count = 0;

		// load local info from last session
		tracking = getLocalEvents();
		lastUpdate = getLastUpdate();
		lastEconomyVersion = getLastEconomyVersion();
	}

	/// <summary>
	/// Sets the current economy version; tracked data of an older economy is dropped
	/// </summary>
	/// <param name="economyVersion"></param>
	public void initEconomyVersion(string economyVersion)
	{
		ECONOMY_VERSION = economyVersion;
		if (lastEconomyVersion != ECONOMY_VERSION)
		{
			// Only the in-memory totals are cleared here; the stored file keeps the old totals
			// until the next add or cleanup writes over it.
			tracking.Clear();
			saveEconomyVersion();
		}
	}

	/// <summary>
	/// These overrides accept the calls and record nothing; only the three-argument trackEvent
	/// feeds this tracker.
	/// </summary>
	public override void identify(string id)
	{
	}

	public override void increment(string eventName, string eventValue)
	{
	}

	public override void peopleIncrement(string eventName, string eventValue)
	{
	}

	public override void trackEvent(string eventName, Dictionary<string, object> data)
	{
	}

	public override void peopleProperty(string propertyName, string propertyValue)
	{
	}

	public override void superProperty(string propertyName, string propertyValue)
	{
	}

	public override void trackEvent(string eventName, string propertyName, string propertyValue)
	{
		Debug.Log("CurrencyTracker: Tracking " + eventName + " : " + propertyValue);
		// handle weighted events
		if ((eventName.Contains(Events.SPIN_SPEND) || eventName.Contains(Events.HAND_SPEND))
			&& !eventName.Contains("Free Spin") && !eventName.Contains("Bonus Spin"))
		{
			// The default decimal.Parse throws on non-numeric text, so every paid-play event must
			// carry a number. The spend is kept until the next paid play, so every win in between
			// is divided by it.
			_lastSpend = decimal.Parse(propertyValue);

			if (_playsSinceBonusCollect != -1)
			{
				_playsSinceBonusCollect++;
			}
			if (_playsSincePurchase != -1)
			{
				_playsSincePurchase++;
			}
		}
		else if (eventName.Contains(Events.SPIN_WIN) || eventName.Contains(Events.HAND_WIN))
		{
			if (_lastSpend != -1)
			{
				// Free and bonus spins cost nothing, so they get no RTP. "Free Spin Win" contains
				// "Spin Win" and reaches this branch, but it stops here.
				if (!eventName.Contains("Free Spin") && !eventName.Contains("Bonus Spin"))
				{
					// use a last spend of at least 1
					decimal cappedLastSpend = Math.Max(_lastSpend, 1);

					decimal win = decimal.Parse(propertyValue);
					// Example: a spend of 0.5 is raised to 1, so a win of 3 gives an RTP of 3. A
					// spend of 20 and a win of 50 give 2.5.
					decimal RTP = win / cappedLastSpend;

					// The stat name keeps any suffix, so "Spin Win Lucky" becomes "Weighted Spin
					// RTP Lucky". Each call adds 1 to the weight and the RTP to f_amount.
					trackWeighted(eventName.Replace(Events.SPIN_WIN, "Weighted Spin RTP").Replace(Events.HAND_WIN, "Weighted Hand RTP"), 1, 0, RTP, false, true);
				}
			}
		}

		// Handle bonus collect stat
		if (eventName == Events.PERIODIC_CREDITS)
		{
			_playsSinceBonusCollect = 0;

			// The value must parse as an int, or int.Parse throws before the event reaches the
			// totals.
			trackWeighted("Average Bonus Collect", 1, int.Parse(propertyValue), 0, true);
		}

		// Handle plays after purchase stat
		if (eventName == Events.PURCHASE_CREDITS)
		{
			_lastPurchaseQuantity = propertyValue;
			_playsSincePurchase = 0;
		}

		// once player is OOC, calculate the required stats
		if (eventName == Events.OUT_OF_CREDITS)
		{
			if (_playsSinceBonusCollect != -1)
			{
				trackWeighted("Plays From Bonus to OOC", 1, _playsSinceBonusCollect, 0, true);
				_playsSinceBonusCollect = -1;
			}

			// Without a recorded quantity the stat name could not be built, so the purchase
			// counter stays as it is.
			if (_playsSincePurchase != -1 && _lastPurchaseQuantity != string.Empty)
			{
				trackWeighted("Plays From Purchase " + _lastPurchaseQuantity + " to OOC", 1, _playsSincePurchase, 0, true);
				_playsSincePurchase = -1;
				_lastPurchaseQuantity = string.Empty;
			}
		}

		// track all
		add(eventName, propertyValue);
	}

	// internal
	// move the data into a temp storage
	private void add(string eventName, string delta)
	{
		// NumberStyles.Any also accepts currency symbols, group separators and parentheses under
		// the current culture.
		decimal d_value = decimal.Parse(delta, System.Globalization.NumberStyles.Any);
		if (tracking.ContainsKey(eventName))
		{
			// Reading the stored value through ToString accepts any stored type whose text is
			// numeric.
			decimal d_old_value = decimal.Parse(tracking[eventName].ToString(), System.Globalization.NumberStyles.Any);
			tracking[eventName] = d_old_value + d_value;
		}
		else
		{
			tracking.Add(eventName, d_value);
		}
		// Saving on every event lets totals survive a restart until they are posted.
		dataStoring.SaveData(tracking, fileName);

		count++;

		// attempt to sync
		sync();
	}

	/// <summary>
	/// A weighted entry only gets the keys whose flag was set when it was created. Later calls for
	/// the same name must use the same flags, or the cast at the missing key throws.
	/// </summary>
	private void trackWeighted(string name, int weight, int amount = 0, decimal d_amount = 0, bool useAmount = false, bool useFAmount = false)
	{
		if (useAmount)
		{
			Debug.Log("CurrencyTracker: Tracking Weighted " + name + " : " + amount + " amount, " + weight + " weight");
		}
		if (useFAmount)
		{
			Debug.Log("CurrencyTracker: Tracking Weighted " + name + " : " + d_amount + " f_amount, " + weight + " weight");
		}
		
		if (weightedEvents == null)
		{
			weightedEvents = new Dictionary<string, Dictionary<string, object>>();
		}

		Dictionary<string, object> eventValue;
		if (weightedEvents.ContainsKey(name))
		{
			eventValue = weightedEvents[name];

			eventValue["weight"] = (int)eventValue["weight"] + weight;
			if (useAmount)
			{
				eventValue["amount"] = (int)eventValue["amount"] + amount;
			}
			if (useFAmount)
			{
				eventValue["f_amount"] = (decimal)eventValue["f_amount"] + d_amount;
			}
		}
		else
		{
			eventValue = new Dictionary<string, object>();
			eventValue.Add("weight", weight);
			if (useAmount)
			{
				eventValue.Add("amount", amount);
			}
			if (useFAmount)
			{
				eventValue.Add("f_amount", d_amount);
			}
		}

		// Removing and adding again stores the entry whether it is new or the same dictionary that
		// was already there.
		weightedEvents.Remove(name);
		weightedEvents.Add(name, eventValue);
	}

	private IDictionary<string, object> getLocalEvents()
	{
		IDictionary<string, object> res = (Dictionary<string, object>)dataStoring.LoadData(fileName, null);
		
		// With no saved file, totals start empty.
		if (res == null)
		{
			res = new Dictionary<string, object>();
		}
		
		return res;
	}

	private DateTime getLastUpdate()
	{
		DateTime lastUpdate = System.DateTime.UtcNow;
		string lastUpdateString = PlayerPrefs.GetString("CurrencyTrackerLastUpdate", string.Empty);
		if (lastUpdateString == string.Empty)
		{
			// On first run the current time is stored, so the first upload waits at least
			// minutesToUpdate.
			PlayerPrefs.SetString("CurrencyTrackerLastUpdate", lastUpdate.ToString("s"));
			return lastUpdate;
		}
		if (!lastUpdateString.TryParseDate(out lastUpdate))
		{
			lastUpdate = System.DateTime.UtcNow;
		}
		return lastUpdate;
	}

	private string getLastEconomyVersion()
	{
		string economy = PlayerPrefs.GetString("CurrencyTrackerLastEconomyVersion", string.Empty);
		return economy;
	}

	private void saveEconomyVersion()
	{
		PlayerPrefs.SetString("CurrencyTrackerLastEconomyVersion", ECONOMY_VERSION);
		lastEconomyVersion = ECONOMY_VERSION;
	}

	public override void trackCharge(string amount, Dictionary<string, object> options )
	{
		// Do nothing
	}

	private void sync()
	{
		// if we're already syncing don't track again
		if (synching == true)
		{
			return;
		}

		// don't sync unless we have something to sync
		if (count <= 0)
		{
			return;
		}

		// verify connection before making a perhaps bad call
		if (!App.ApiRequester.Reachable())
		{
			return;
		}

		// only track at certain intervals
		TimeSpan dt = System.DateTime.UtcNow - lastUpdate;
		// Despite its name, this holds the minutes past the interval. For example, 4.5 minutes
		// elapsed minus 3 gives 1.5, so the upload proceeds.
		double milliseconds = dt.TotalMinutes - minutesToUpdate;

		if (milliseconds <= 0.0)
		{
			return;
		}

		synching = true;

		Dictionary<string, object> form = new Dictionary<string, object>();
		form.Add("user_public_id", App.Player.id);
		form.Add("data", tracking);
		// The form keeps the posted totals; events tracked from now on go to a fresh dictionary.
		posting = tracking;
		tracking = new Dictionary<string, object>();
		count = 0;
		form.Add("bucket", App.Player.playerBucket);

		// only send the economy when one was set
		if (ECONOMY_VERSION != "0.0")
		{
			form.Add("economy", ECONOMY_VERSION);
		}

		form.Add("purchaser", AdsWrapper.IsPurchaser());

		// if we have weighted events, send that too
		if (weightedEvents != null)
		{
			form.Add("weighted_data", weightedEvents);
			// The form keeps the posted dictionary; setting the field to null makes the next
			// trackWeighted start a fresh one.
			weightedEvents = null;
		}

		App.ApiRequester.DoPost(
			"/api/events",
			form,
			onRequestResponse,
			10,
			false,
			false);
	}

	void onRequestResponse(string method, Dictionary<string, object> response)
	{
		// Any response ends the sync and restarts the interval; a post that got no answer puts its
		// totals back for the next sync.
		synching = false;
		if (response == null)
		{
			foreach (KeyValuePair<string, object> entry in posting)
			{
				add(entry.Key, entry.Value.ToString());
			}
		}
		cleanup();
	}

	// some sort-of-garbage collection
	private void cleanup()
	{
		lastUpdate = System.DateTime.UtcNow;
		PlayerPrefs.SetString("CurrencyTrackerLastUpdate", lastUpdate.ToString("s"));

		try
		{
			// A failure to save is logged and ignored, so the response callback always finishes.
			dataStoring.SaveData(tracking, fileName);
		}
		catch (Exception e)
		{
			Debug.LogException(e);
		}
	}
}
