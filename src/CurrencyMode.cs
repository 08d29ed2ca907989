/*
 * Counts how often each credit bet size is placed and reports the most common size, weighting
 * recent sessions more. Bets are snapped to a growing scale and counted in session 0, and all
 * sessions are stored as JSON in PlayerPrefs by storeData. On the next load, that stored data sits
 * behind a new, empty session 0 and counts as older. getCreditBetMode sums each count times its
 * session's weight and returns the heaviest size.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using MiniJSON;

using UnityEngine;

public class CurrencyMode {
	
	static bool initialized = false;
	static string prefkey = "Mode_CreditBetSessions";
	/// <summary>
	/// Index 0 is the current session, and higher indexes are older sessions, each weighted by
	/// mults at the same index.
	/// </summary>
	static List<Dictionary<string, int>> creditBetSessions = new List<Dictionary<string, int>>();
	/// <summary>
	/// Weight for each session age. Sessions beyond the eleventh slot merge into index 10, whose
	/// weight of 0 makes them count for nothing.
	/// </summary>
	static int[] mults = new int[]{
		5, 5, 5, 4, 4, 4, 3, 3, 2, 2, 0
	};
	static bool useExpoScale = false;
	static bool debugOutput = true;
	static List<decimal> expoScale = new List<decimal>();
	static decimal expo = new decimal(1.3);
	
	static void init() {
		if (initialized) return;
        useExpoScale = true;
		// A new, empty session goes first, so every stored session moves one place older on each
		// load.
		creditBetSessions.Add(new Dictionary<string, int>());
		
		if (PlayerPrefs.HasKey(prefkey)) {
			try {
				string data = PlayerPrefs.GetString(prefkey);
				List<object> storedJSON = Json.Deserialize(data) as List<object>;
				foreach(Dictionary<string, object> session in storedJSON) {
					if (creditBetSessions.Count < mults.Length) {
						Dictionary<string, int> newsession = new Dictionary<string, int>();
						foreach(string key in session.Keys) {
							newsession.Add(key, int.Parse(session[key].ToString()));
						}
						// Empty sessions are skipped and take no slot.
						if (newsession.Count > 0) creditBetSessions.Add(newsession);
					} else {	// more sessions than mults, we'll add it all together
						Dictionary<string, int> lastSession = creditBetSessions[creditBetSessions.Count - 1];
						foreach(string key in session.Keys) {
							if (lastSession.ContainsKey(key)) lastSession[key] = lastSession[key] + int.Parse(session[key].ToString());
							else lastSession.Add(key, int.Parse(session[key].ToString()));
						}
					}
				}
			} catch (Exception e) {
				// On bad data the key is deleted, but sessions loaded before the failure stay in
				// memory.
				Debug.LogError("CurrencyMode :: init. Exception: "+e.Message+" :: "+e.StackTrace);
				Debug.LogError(e.StackTrace);
				PlayerPrefs.DeleteKey(prefkey);
			}
		}
		initialized = true;
	}
	
	public static void resetData() {
		PlayerPrefs.DeleteKey(prefkey);
		creditBetSessions.Clear();
		initialized = false;
		init();
	}
	
	public static void storeData() {
		if (!initialized) return;
		
		PlayerPrefs.SetString(prefkey, Json.Serialize(creditBetSessions));
	}
	
	public static void makeCreditBet(decimal amt) {
		init();
		if (useExpoScale) amt = snapToExpoScale(amt);
        // The snapped amount is truncated and used as a string key, which getCreditBetMode parses
        // back.
        string key = Math.Truncate(amt).ToString();
		if (!creditBetSessions[0].ContainsKey(key)) creditBetSessions[0].Add(key, 0);
		int val = creditBetSessions[0][key] + 1;
		creditBetSessions[0][key] = val;
		prettyPrint(0);
	}
	
	/// <summary>
	/// Returns the largest scale step at or below amt, and 1 for anything under 3. Steps are built
	/// as needed, each round((previous + 1) * 1.3): 1, 3, 5, 8, 12, 17, so 10 snaps to 8.
	/// </summary>
	public static decimal snapToExpoScale(decimal amt) {
		if (expoScale.Count == 0) expoScale.Add(new decimal(1));
		int ind = 0;
		while(true) {
			while(ind + 1 >= expoScale.Count) {
				expoScale.Add(Math.Round((expoScale[expoScale.Count - 1] + new decimal(1)) * expo));
			}
			if (expoScale[ind + 1] > amt) break;
			++ind;
		}
		return expoScale[ind];
	}
	
	public static decimal getCreditBetMode() {
		init();
		Dictionary<string, int> totals = new Dictionary<string, int>();
		int mcrd = 0;
		decimal dmcrd = new decimal(1);
		for(int i = 0; i < creditBetSessions.Count; ++i) {
			foreach(string key in creditBetSessions[i].Keys) {
				decimal dkey = decimal.Parse(key);
				if (!totals.ContainsKey(key)) totals.Add(key, 0);
				// Running totals only grow, so keeping the highest value seen yields the key with
				// the largest final total; on a tie, the key that reached it first wins. With no
				// weighted bets the result stays 1.
				int ttl = totals[key] + creditBetSessions[i][key] * mults[i];
				totals[key] = ttl;
				int crd = ttl;
				if (crd > mcrd) {
					mcrd = crd;
					dmcrd = dkey;
				}
			}
		}
		
		if (debugOutput) {
			string tallies = "bet tallies\n";
			foreach(string key in totals.Keys) tallies += key+" - "+totals[key]+"\n";
			tallies += "mode is "+dmcrd;
			Debug.Log(tallies);
		}
		return dmcrd;
	}
	
	static void prettyPrint(int bucket) {
		if (!debugOutput) return;
		
		string txt = "credit modes for bucket "+bucket+" (multiplier is "+mults[bucket]+")\n";
		foreach(string key in creditBetSessions[bucket].Keys) {
			txt += key+" - "+creditBetSessions[bucket][key]+"     ("+(creditBetSessions[bucket][key] * mults[bucket])+")\n";
		}
		Debug.Log(txt);
	}
}
