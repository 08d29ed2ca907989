/*
 * Holds one simulated leaderboard: a fixed set of rival players generated from the timeframe, plus
 * the player's own credits. update advances every rival by the elapsed minutes and compares the
 * real clock with LeaderboardLogic's counters to spot a finished timeframe. It then ranks the
 * player and posts a win notification for ranks 1 to 20. playerWin adds credits and persists the
 * total under the board's name.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class LeaderboardData {
	private List<LeaderboardPlayer> _players = new List<LeaderboardPlayer>();
	private string _name;
	private decimal _userCredits;

	/// <summary>
	/// Creates one rival per position, each seeded from its slot index; restoreCredits brings back
	/// the player's saved total for the same timeframe.
	/// </summary>
	public LeaderboardData(string name, decimal restoreCredits = 0) {
		_name = name;
		
		for (int i = 0; i < positions; ++i) {
			LeaderboardPlayer player = new LeaderboardPlayer(i, this);
			_players.Add(player);
		}

		_userCredits = restoreCredits;
	}

	public string name {
		get { return _name; }
	}

	public decimal userCredits {
		get { return _userCredits; }
	}

	public bool update(int minutes) {
        try {
		    bool newTimeframe = false;
		
		    TimeSpan globalTimeSpan = DateTime.UtcNow - LeaderboardLogic.DAWN_OF_TIME;
		    int days = (int)Math.Floor(globalTimeSpan.TotalDays);
		    // Whole weeks, so 17 days gives week 2.
		    int weeks = Mathf.FloorToInt(days / 7f);
		    int hours = (int)Math.Floor(globalTimeSpan.TotalHours);

		    // Boards with any other name, such as all_time, never report a new timeframe.
		    if (name == "hourly" && hours != LeaderboardLogic.hoursSinceDawn) {
			    newTimeframe = true;
		    } else if (name == "daily" && days != LeaderboardLogic.daysSinceDawn) {
			    newTimeframe = true;
		    } else if (name == "weekly" && weeks != LeaderboardLogic.weeksSinceDawn) {
			    newTimeframe = true;
		    }

		    foreach (LeaderboardPlayer player in _players) {
			    // Rivals gain their credits before the award, so the final ranking includes them.
			    player.update(minutes);
		    }

		    if (newTimeframe) {
			    awardWinner();
		    }

		    return newTimeframe;
        } catch (Exception ex) {
            Debug.LogException(ex);
            return false;
        }
	}

	public void playerWin(int winAmount) {
        try {
            _userCredits += winAmount;

            Player player = App.Player;
            // Remove comes before Add because Dictionary.Add throws on an existing key.
            player.PLAYER_STATS.Remove(name + "_leaderboard_amount");
            player.PLAYER_STATS.Add(name + "_leaderboard_amount", _userCredits);

            player.SaveState();
        } catch (Exception ex) {
            Debug.LogException(ex);
        }
	}

	private void awardWinner() {
		// 21 is the not-placed value. The loop returns the 1-based position of the first leader
		// the player matches or beats, so ties favour the player: rivals 900 and 500 with credits
		// 600 give rank 2.
		int rank = 21;
		int i = 1;

		foreach (LeaderboardPlayer player in getLeaders()) {
			if (_userCredits >= player.credits) {
				rank = i;
				break;
			}
			i++;
		}

        Debug.Log("LEADERBOARD " + name + " AWARD WINNER! RANK: " + rank + " - CREDITS: " + _userCredits);

        Hashtable tableHash = new Hashtable();
        tableHash.Add("LeaderboardName", name);
        tableHash.Add("UserRank", rank);

        if (rank <= 20) {
            NotificationCenter.DefaultCenter.PostNotification(null, "OnLeaderboardWin", tableHash);
        }
	}

	public List<LeaderboardPlayer> getLeaders() {
		// Sorts a copy, highest credits first, so the slot order that seeds the rivals is left
		// untouched.
		List<LeaderboardPlayer> copy = new List<LeaderboardPlayer>(_players);
		copy.Sort(delegate(LeaderboardPlayer x, LeaderboardPlayer y) {
			return y.credits.CompareTo(x.credits);
		});

		return copy;
	}

	public int positions {
		// These lookups throw if LeaderboardLogic has no entry for this name. Only positions
		// exists for all_time, and its zero positions mean the other three are never read for that
		// board.
		get { return LeaderboardLogic.POSITIONS[_name]; }
	}

	public int lowThreshold {
		get { return LeaderboardLogic.LOW_THRESHOLDS[_name]; }
	}

	public int highThreshold {
		get { return LeaderboardLogic.HIGH_THRESHOLDS[_name]; }
	}
	
	public int minutes {
		get { return LeaderboardLogic.MINUTES[_name]; }
	}
}
