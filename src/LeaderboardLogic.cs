/*
 * Runs simulated hourly, daily, weekly and all-time leaderboards against the player's credits.
 * OnDataReady sets the timeframe counters from the clock, reads board settings from the knobs
 * configuration and builds each board; nothing else runs until it sets initialized. Update
 * advances every board by the whole minutes elapsed. When a board reports a new timeframe, Update
 * moves the shared static counters forward and replaces that board, whose rivals read them.
 * PLAYER_STATS keeps each board's index and credits, so a board can be restored or settled after a
 * restart.
 */
using UnityEngine;

using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

public static class LeaderboardLogic {
	public const string HOURLY = "hourly";
	public const string DAILY = "daily";
	public const string WEEKLY = "weekly";
	public const string ALL_TIME = "all_time";
	/// <summary>
	/// Reference instant from which every hour, day and week index is counted.
	/// </summary>
	public static DateTime DAWN_OF_TIME = DateTime.Parse("06/01/2013 06:00:00", CultureInfo.InvariantCulture);

	private static DateTime _lastUpdate;
	/// <summary>
	/// Timeframe indices counted from the reference instant, and the position inside the current
	/// week, day and hour. Boards compare against these values and seed their rivals from them.
	/// </summary>
	public static decimal weeksSinceDawn;
	public static decimal daysSinceDawn;
	public static decimal hoursSinceDawn;
	public static decimal currentDay;
	public static decimal currentHour;
	public static decimal currentMinute;

	/// <summary>
	/// One live board per name; NewLeaderboard replaces an entry rather than adding a second one.
	/// </summary>
	private static Dictionary<string, LeaderboardData> _leaderboards = new Dictionary<string, LeaderboardData>();

	public static bool initialized = false;

	/// <summary>
	/// Per-board settings keyed by board name and filled by OnDataReady. Only POSITIONS gets an
	/// all_time entry, with zero positions.
	/// </summary>
	public static Dictionary<string, int> POSITIONS = new Dictionary<string, int>();
	public static Dictionary<string, int> LOW_THRESHOLDS = new Dictionary<string, int>();
	public static Dictionary<string, int> HIGH_THRESHOLDS = new Dictionary<string, int>();
	public static Dictionary<string, int> MINUTES = new Dictionary<string, int>();
	/// <summary>
	/// Four prize tiers, matched index by index with ranks, so the last entry of each prize array
	/// covers ranks 4 to 20.
	/// </summary>
	public static string[] ranks = { "1", "2", "3", "4-20" };
	public static int[] prizesHourly = { 5000, 2000, 750, 500 };
	public static int[] prizesDaily = { 150000, 60000, 23000, 15000 };
	public static int[] prizesWeekly = { 1500000, 600000, 225000, 150000 };

    public static void OnDataReady()
    {
        try
        {
            _lastUpdate = DateTime.UtcNow;
            TimeSpan t = DateTime.UtcNow - DAWN_OF_TIME;
            // Whole units elapsed: 17.4 days gives daysSinceDawn 17, weeksSinceDawn 2 and
            // currentDay 3, the day within the week.
            daysSinceDawn = (int)Math.Floor(t.TotalDays);
            weeksSinceDawn = Mathf.FloorToInt((float)daysSinceDawn / 7);
            hoursSinceDawn = (int)Math.Floor(t.TotalHours);
            currentDay = daysSinceDawn - (weeksSinceDawn * 7);
            // Hours and Minutes are TimeSpan components, so they give the hour within the day and
            // the minute within the hour.
            currentHour = t.Hours;
            currentMinute = t.Minutes;

            pririto.storage.JsonDictionary config = App.Storage.getKnobs().getLeaderboardConfiguration();

            // Both early returns come before initialized is set here, so on a first load Update,
            // getPlayerRank and PlayerWin stay inert.
            if (config.getData() == null)
            {
                // Liveops Knobs missing, load failed, do not do anything
                return;
            }

            if (config.getBool("enabled") == false)
            {
                // Disabled by Liveops Knobs
                return;
            }

            // Cleared first because Dictionary.Add throws on an existing key, which a second call
            // would otherwise hit.
            POSITIONS.Clear();
            LOW_THRESHOLDS.Clear();
            HIGH_THRESHOLDS.Clear();
            MINUTES.Clear();

            // Each threshold list gives the low bound at index 0 and the high bound at index 1, as
            // totals over the whole timeframe; LeaderboardPlayer divides them by MINUTES. A list
            // shorter than two or a non-numeric entry throws, which leaves initialized false.
            List<int> hourlyThreshold = config.getList("hourly_threshold").ConvertAll<int>(obj => int.Parse(obj.ToString()));

            POSITIONS.Add(HOURLY, config.getInt("hourly_positions", 0));
            LOW_THRESHOLDS.Add(HOURLY, hourlyThreshold[0]);
            HIGH_THRESHOLDS.Add(HOURLY, hourlyThreshold[1]);
            // 60, 1440 and 10080 are the minutes in an hour, a day and a week.
            MINUTES.Add(HOURLY, 60);

            List<int> dailyThreshold = config.getList("daily_threshold").ConvertAll<int>(obj => int.Parse(obj.ToString()));

            POSITIONS.Add(DAILY, config.getInt("daily_positions", 0));
            LOW_THRESHOLDS.Add(DAILY, dailyThreshold[0]);
            HIGH_THRESHOLDS.Add(DAILY, dailyThreshold[1]);
            MINUTES.Add(DAILY, 1440);

            List<int> weeklyThreshold = config.getList("weekly_threshold").ConvertAll<int>(obj => int.Parse(obj.ToString()));

            POSITIONS.Add(WEEKLY, config.getInt("weekly_positions", 0));
            LOW_THRESHOLDS.Add(WEEKLY, weeklyThreshold[0]);
            HIGH_THRESHOLDS.Add(WEEKLY, weeklyThreshold[1]);
            MINUTES.Add(WEEKLY, 10080);

            POSITIONS.Add(ALL_TIME, 0);

            // Must come after the dictionaries are filled, because each board's rivals read
            // positions, thresholds and MINUTES while being built.
            NewLeaderboard(HOURLY);
            NewLeaderboard(DAILY);
            NewLeaderboard(WEEKLY);
            NewLeaderboard(ALL_TIME);

            initialized = true;
        }
        catch (Exception ex)
        {
            Debug.LogException(ex);
            initialized = false;
        }
    }

	/// <summary>
	/// Returns false when not initialized, when under a minute has passed without force, or on
	/// failure; returns true after a full pass.
	/// </summary>
	public static bool Update(bool force = false) {
        if (!initialized) {
            return false;
        }

        try {
            TimeSpan timeSinceLastUpdate = DateTime.UtcNow - _lastUpdate;

            // Only update if more than one minute has elapsed.
            if (timeSinceLastUpdate.TotalMinutes < 1 && !force) {
                return false;
            }

            // Floored, so 2.7 elapsed minutes gives 2. With force and under a minute it gives 0,
            // so the boards gain nothing but still check for a timeframe change.
            int minutes = (int)Math.Floor(timeSinceLastUpdate.TotalMinutes);

            Dictionary<string, bool> isNewTimeframe = new Dictionary<string, bool>();

            // Update all leaderboards, remember whether this is a new timeframe for this board.
            foreach (KeyValuePair<string, LeaderboardData> item in _leaderboards) {

                // Each board compares the clock with the static counters, which must still hold
                // the old timeframe here; the next loop moves them.
                bool newTimeframe = item.Value.update(minutes);
                isNewTimeframe[item.Key] = newTimeframe;
            }

            // Check to see if any timeframe has changed, if yes, advance the time counters
            foreach (KeyValuePair<string, bool> item in isNewTimeframe) {
                if (item.Value) {
                    TimeSpan timeSinceDawnTimeSpan = DateTime.UtcNow - DAWN_OF_TIME;

                    if (item.Key == HOURLY) {
                        // Only the counters of the timeframe that rolled over are moved, and this
                        // happens before its board is rebuilt because the new board seeds its
                        // rivals from them.
                        hoursSinceDawn = (int)Math.Floor(timeSinceDawnTimeSpan.TotalHours);
                        currentMinute = timeSinceDawnTimeSpan.Minutes;
                    } else if (item.Key == DAILY) {
                        daysSinceDawn = (int)Math.Floor(timeSinceDawnTimeSpan.TotalDays);
                        currentHour = timeSinceDawnTimeSpan.Hours;
                    } else if (item.Key == WEEKLY) {
                        int days = (int)Math.Floor(timeSinceDawnTimeSpan.TotalDays);
                        weeksSinceDawn = Mathf.FloorToInt(days / 7f);
                        currentDay = days - (weeksSinceDawn * 7);
                    }

                    // Create a new leaderboard for the new timeframe. Previously generated leaderboards are thrown out to save memory.
                    // The live board has just awarded its winner, so the previous timeframe is not settled again.
                    NewLeaderboard(item.Key, true);
                }
            }

            // Advancing by the whole minutes used, rather than setting the current time, carries
            // the leftover fraction, such as 0.7 of a minute, into the next call.
            _lastUpdate = _lastUpdate.AddMinutes(minutes);
            
            Hashtable tableHash = new Hashtable();
            // Only the hourly rank is posted.
            tableHash.Add("PlayerHourlyRank", getPlayerRank(HOURLY));

            NotificationCenter.DefaultCenter.PostNotification(null, "OnLeaderboardLogicUpdate", tableHash);
        }
        catch (Exception ex) {
            Debug.LogException(ex);
            return false;
        }

		return true;
	}
	
	/// <summary>
	/// Same ranking rule as LeaderboardData.awardWinner. 21 means the player beats no leader, and
	/// it is also returned when not initialized or on any failure.
	/// </summary>
	public static int getPlayerRank(string name) {
        if (!initialized) {
            // Did not load data from Liveops Knobs
            return 21;
        }

        try {
            LeaderboardData data = GetLeaderboard(name);
            int rank = 21;
            int i = 1;

            foreach (LeaderboardPlayer player in data.getLeaders()) {
                if (data.userCredits >= player.credits) {
                    rank = i;
                    break;
                }
                i++;
            }

            return rank;
        }
        catch (Exception ex) {
            Debug.LogException(ex);
            return 21;
        }
	}

	/// <summary>
	/// Create a new leaderboard for this timeframe.
	/// If the stored data belongs to this timeframe the player's credits are restored.
	/// Otherwise the stored leaderboard of the previous timeframe is settled, unless previousAwarded, and the stored data is reset.
	/// </summary>
	public static LeaderboardData NewLeaderboard(string name, bool previousAwarded = false) {
		// all_time keeps index 0, so its stored index always matches and its credits are always
		// restored.
		decimal restoreCredits = 0;
		
		decimal currentLeaderboardIndex = 0;
		if (name == HOURLY) {
			currentLeaderboardIndex = hoursSinceDawn;
		} else if (name == DAILY) {
			currentLeaderboardIndex = daysSinceDawn;
		} else if (name == WEEKLY) {
			currentLeaderboardIndex = weeksSinceDawn;
		}

		Player player = App.Player;

		if (player.PLAYER_STATS.ContainsKey(name + "_leaderboard_index")) {
            // Found stored data about saved leaderboards off the Player Object
			decimal lastLeaderboardIndex = player.PLAYER_STATS[name + "_leaderboard_index"];

			if (lastLeaderboardIndex == currentLeaderboardIndex) {
				// No need to create a new leaderboard, current leaderboard can be restored, if we have saved data for it
				restoreCredits = App.Player.PLAYER_STATS[name + "_leaderboard_amount"];
			} else {
				// Save data from previous leaderboard before overwriting with new timeframe
				decimal winCredits = 0;
				if (previousAwarded) {
					// The live board of the previous timeframe awarded its winner already
				} else if (name == HOURLY) {
					// To settle the previous timeframe, the counter is set back to the stored
					// index, so the rebuilt board's rivals get their old seeds. Running that board
					// to the end of its timeframe makes its update see the clock differ from the
					// counter, and it calls awardWinner with the stored credits. The counter is
					// then restored.
					winCredits = player.PLAYER_STATS[name + "_leaderboard_amount"];
					hoursSinceDawn = lastLeaderboardIndex;
					LeaderboardData loadLastHourlyLeaderboard = new LeaderboardData(HOURLY, winCredits);
					loadLastHourlyLeaderboard.update(MINUTES[name]);
					hoursSinceDawn = currentLeaderboardIndex;
				} else if (name == DAILY) {
					winCredits = player.PLAYER_STATS[name + "_leaderboard_amount"];
					daysSinceDawn = lastLeaderboardIndex;
					LeaderboardData loadLastDailyLeaderboard = new LeaderboardData(DAILY, winCredits);
					loadLastDailyLeaderboard.update(MINUTES[name]);
					daysSinceDawn = currentLeaderboardIndex;
				} else if (name == WEEKLY) {
					winCredits = player.PLAYER_STATS[name + "_leaderboard_amount"];
					weeksSinceDawn = lastLeaderboardIndex;
					LeaderboardData loadLastWeeklyLeaderboard = new LeaderboardData(WEEKLY, winCredits);
					loadLastWeeklyLeaderboard.update(MINUTES[name]);
					weeksSinceDawn = currentLeaderboardIndex;
				}

				// Create new stored leaderboard data
				player.PLAYER_STATS.Remove(name + "_leaderboard_index");
				player.PLAYER_STATS.Add(name + "_leaderboard_index", currentLeaderboardIndex);
				
				// Each Remove before Add avoids the exception Dictionary.Add throws on an existing
				// key.
				player.PLAYER_STATS.Remove(name + "_leaderboard_amount");
				player.PLAYER_STATS.Add(name + "_leaderboard_amount", 0);
			}
		} else {
			// No record of player leaderboard information. Create persistence for this leaderboard
			player.PLAYER_STATS.Add(name + "_leaderboard_index", currentLeaderboardIndex);
			player.PLAYER_STATS.Add(name + "_leaderboard_amount", 0);
		}

		// Saved on every path, including a plain restore.
		player.SaveState();
		
		LeaderboardData newLeaderboard = new LeaderboardData(name, restoreCredits);

		// Replaces any live board of this name.
		_leaderboards.Remove(name);
		_leaderboards.Add(name, newLeaderboard);

		return newLeaderboard;
	}

	/// <summary>
	/// Falls back to any existing board in the order all_time, weekly, daily, hourly, and returns
	/// null only when no board exists.
	/// </summary>
	public static LeaderboardData GetLeaderboard(string name) {
		if (_leaderboards.ContainsKey(name)) {
			return _leaderboards[name];
		}

		if (_leaderboards.ContainsKey(ALL_TIME)) {
			return _leaderboards[ALL_TIME];
		}

		if (_leaderboards.ContainsKey(WEEKLY)) {
			return _leaderboards[WEEKLY];
		}

		if (_leaderboards.ContainsKey(DAILY)) {
			return _leaderboards[DAILY];
		}

		if (_leaderboards.ContainsKey(HOURLY)) {
			return _leaderboards[HOURLY];
		}

		Debug.LogError("NO LEADERBOARD DATA EXISTS, WILL GET AN NPE NOW");
		return null;
	}

	/// <summary>
	/// Adds the win to every board, including all_time. It then forces an update, so ranks are
	/// recalculated and posted even within the same minute.
	/// </summary>
	public static void PlayerWin(int winAmount) {
        if (!initialized) {
            return;
        }

        foreach (KeyValuePair<string, LeaderboardData> item in _leaderboards) {
			item.Value.playerWin(winAmount);
		}

		Update(true);
	}
}
