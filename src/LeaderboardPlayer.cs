/*
 * Simulates one rival on a leaderboard by adding random credits for each minute. The random
 * generator is seeded from the timeframe index and the slot, so rebuilding a board for the same
 * timeframe reproduces the same rivals and credits. The constructor catches up from the start of
 * the timeframe to the current minute, and update then adds further minutes up to the end of the
 * timeframe.
 */
using System;
using UnityEngine;

public class LeaderboardPlayer {
	private int _index;
	private int _credits;
	private int _minutes;
	private int _seed;
	private LeaderboardData _leaderboard;
	private System.Random _rand;

	public LeaderboardPlayer(int index, LeaderboardData leaderboard) {
		_index = index;
		_leaderboard = leaderboard;

		_seed = 54321;
		
		// Generate a random seed tied to the timeframe.
		// Each player in the table will have a different seed.
		// Thus each player will generate a different number etc.
		if (leaderboard.name == "hourly") {
			// Hour index 1000 and slot 3 give seed 20003; any other board name keeps the default
			// seed.
			_seed = int.Parse(((LeaderboardLogic.hoursSinceDawn * 20) + index).ToString());
		} else if (leaderboard.name == "daily") {
			_seed = int.Parse(((LeaderboardLogic.daysSinceDawn * 20) + index).ToString());
		} else if (leaderboard.name == "weekly") {
			_seed = int.Parse(((LeaderboardLogic.weeksSinceDawn * 20) + index).ToString());
		}

		_rand = new System.Random(_seed);

		_credits = 0;

		// Generate Credits to leaderboard from the start of the current timeframe.
		if (leaderboard.name == "hourly") {
			_minutes = int.Parse(LeaderboardLogic.currentMinute.ToString());
		} else if (leaderboard.name == "daily") {
			_minutes = int.Parse(((LeaderboardLogic.currentHour * 60) + LeaderboardLogic.currentMinute).ToString());
		} else if (leaderboard.name == "weekly") {
			// Minutes into the week are the day in the week times 1440, plus the hour times 60,
			// plus the minute; day 2, hour 5, minute 10 gives 3190.
			int currentDayHours = int.Parse(((LeaderboardLogic.currentDay * 24) + LeaderboardLogic.currentHour).ToString());
			_minutes = (currentDayHours * 60) + int.Parse(LeaderboardLogic.currentMinute.ToString());
		}

		gainCredits(_minutes);
	}

	public int seed {
		get { return _seed; }
	}

	public int credits {
		get { return _credits; }
	}

	public void gainCredits(int minutes) {
		// Later slots earn more: slot 0 gets half of each roll and slot 10 three quarters.
		float modifier = 0.5f + (0.5f * (_index / 20.0f));
		// Per-minute bounds: a 600 to 1200 hourly threshold over 60 minutes gives 10 to 20, with
		// the upper bound made inclusive by the +1 below.
		int normalisedLowThreshold = Mathf.FloorToInt((float)_leaderboard.lowThreshold / (float)_leaderboard.minutes);
		int normalisedHighThreshold = Mathf.FloorToInt((float)_leaderboard.highThreshold / (float)_leaderboard.minutes);

		for (int i = 0; i < minutes; ++i) {
			int randomCredit = _rand.Next(normalisedLowThreshold, normalisedHighThreshold + 1);
			_credits += Mathf.FloorToInt(randomCredit * modifier);
		}
	}

	public void update(int minutes) {
		int r = _leaderboard.minutes - _minutes;
		// Caps the total at the timeframe length: with 55 of 60 minutes already counted, 10
		// elapsed minutes add only 5.
		minutes = Math.Min(minutes, r);

		gainCredits(minutes);
		_minutes += minutes;
	}
}
