/*
 * Keeps the client's copy of the player's club state, all of it filled in from server responses.
 * sync sends a PUT with the player's name and avatar, plus any points to add and any queued
 * commend ids, and onRequestResponse then replaces the score, member ranking, bonus totals,
 * leaderboard rank and kudos lists before notifying the stored UI callback and club button. The
 * bonus a player can still claim is the server total minus the amount stored as collected in
 * PlayerPrefs, and a change in the server's ranked_on date rolls those stored amounts over to a
 * new day. GetLeaderboards makes a separate GET that fills the two leaderboard lists, and the
 * milestone properties need one successful sync first, because that is where their lists are
 * built.
 */
using com.quariria.framework.web;
using UnityEngine;
using System;
using System.Collections.Generic;

public static class ClubManager
{
	/// <summary>
	/// Time the last request went out; together with synching it decides whether a pending sync
	/// blocks a new one.
	/// </summary>
	private static DateTime syncTime;
	
	/// <summary>
	/// True from sending a sync until its response is handled; passing sceneChanged to sync also
	/// clears it.
	/// </summary>
	private static bool synching = false;
	/// <summary>
	/// While false, sync returns at once, so no club data is ever loaded.
	/// </summary>
	private static bool ClubsReadyForLive = true;
	
	private static string _clubName;
	public static string clubName
	{
		get { return _clubName; }
	}
	
	private static int _clubUserCount;
	public static int clubUserCount
	{
		get { return _clubUserCount; }
	}
	
	private static int _clubScore;
	public static int clubScore
	{
		get { return _clubScore; }
	}
	
	/// <summary>
	/// Server totals; each matching available value is this total minus what PlayerPrefs records as
	/// collected.
	/// </summary>
	private static int _totalClubRankBonus;
	private static int _availableClubRankBonus;
	public static int availableClubRankBonus
	{
		get { return _availableClubRankBonus; }
	}
	
	private static int _totalClubMilestoneBonus;
	private static int _availableClubMilestoneBonus;
	public static int availableClubMilestoneBonus
	{
		get { return _availableClubMilestoneBonus; }
	}
	
	private static int _totalYesterdayClubMilestoneBonus;
	private static int _availableYesterdayClubMilestoneBonus;
	public static int availableYesterdayClubMilestoneBonus
	{
		get { return _availableYesterdayClubMilestoneBonus; }
	}
	
	private static int _clubUserRank;
	public static int clubUserRank
	{
		get { return _clubUserRank; }
	}
	
	private static int _clubUserContribution;
	public static int clubUserContribution
	{
		get { return _clubUserContribution; }
	}

	private static int _totalClubMvpBonus;
	private static int _availableClubMvpBonus;
	public static int availableClubMvpBonus
	{
		get { return _availableClubMvpBonus; }
	}
	
	/// <summary>
	/// Members in server order; a member's rank is its 1-based position in this list.
	/// </summary>
	private static List<Dictionary<string, object>> _rankedClubUsers;
	public static List<Dictionary<string, object>> rankedClubUsers
	{
		get { return _rankedClubUsers; }
	}

	public static int ClubPointsEarned_CollectBonus = 10;
	public static int ClubPointsEarned_LevelUp = 50;
	public static int ClubPointsEarned_BigWin = 100;
	public static int ClubPointsEarned_PurchaseMultiplier = 50;

	/// <summary>
	/// Walks the thresholds from the highest down and returns the first one not above the score,
	/// which is the highest milestone reached: a score of 7000 gives 5000, and any score under 500
	/// gives 0.
	/// </summary>
	public static int lastThreshold
	{
		get 
		{
			List<int> reversed = new List<int>(_milestoneThresholds);
			reversed.Reverse();
			
			foreach (int threshold in reversed)
			{
				if (threshold <= clubScore)
				{
					return threshold;
				}
			}
			return 0;
		}
	}

	/// <summary>
	/// First threshold strictly above the score: 5000 gives 10000, and at or above 2000000 the last
	/// threshold, 2000000, comes back.
	/// </summary>
	public static int nextThreshold
	{
		get
		{
			foreach (int threshold in _milestoneThresholds)
			{
				if (threshold > clubScore)
				{
					return threshold;
				}
			}
			return _milestoneThresholds[_milestoneThresholds.Count - 1];
		}
	}

	/// <summary>
	/// Reward at the same index as nextThreshold, so a score of 5000 maps to threshold 10000 at
	/// index 4 and reward 125; the last reward is used only when there are fewer rewards than
	/// thresholds.
	/// </summary>
	public static int nextReward
	{
		get
		{
			int nextThreshhold = nextThreshold;
			if (_milestoneThresholds.IndexOf(nextThreshhold) + 1 > _milestoneRewards.Count)
			{
				return _milestoneRewards[_milestoneRewards.Count - 1];
			}
			
			return _milestoneRewards[_milestoneThresholds.IndexOf(nextThreshhold)];
		}
	}
	
	/// <summary>
	/// Ascending thresholds paired by index with _milestoneRewards; both are rebuilt with the same
	/// fixed values on every successful response.
	/// </summary>
	private static List<int> _milestoneThresholds;
	private static List<int> _milestoneRewards;

	/// <summary>
	/// Set by rollover when the ranking date changes and cleared at the start of every response.
	/// </summary>
	public static bool hasRolledOver = false;
	
	/// <summary>
	/// Told true or false when the current sync response is handled; every sync call replaces it,
	/// even with null.
	/// </summary>
	private static System.Action<bool> _uiCallback;
	
	/// <summary>
	/// Kept across syncs and replaced only by a non-null argument.
	/// </summary>
	private static UIClubButton _uiClubButton;
	
	/// <summary>
	/// Runs only behind its own CLUBS feature check, can queue the banner first, then syncs with
	/// the points so the server adds them. If sync returns early (a sync sent under 20 seconds ago
	/// is still pending, or there is no network), these points are not sent and nothing here
	/// retries them.
	/// </summary>
	public static void contribute(int contribution, ContributionCondition condition, bool syncNow = true, bool showBannerImmediately = true, int priority = 145, int numContributions = 1)
	{
		if (!FeatureLocker.IsFeatureUnlocked("CLUBS", 10))
			return;
		
		if (showBannerImmediately)
			ClubScoreNotificationManager.ClubContribution(contribution, condition, priority, numContributions);	
		
		int contribute = contribution;
		sync(null, null, false, contribute);
	}
	
	/// <summary>
	/// Early returns come in order: live flag, feature check, pending sync, reachability; state is
	/// marked pending only after all of them pass.
	/// </summary>
	public static void sync(System.Action<bool> uiCallback = null, UIClubButton uiClubButton = null, bool sceneChanged = false, int contribution = 0)
	{
		if (!ClubsReadyForLive)
			return;
		
		if (!FeatureLocker.IsFeatureUnlocked("CLUBS", 8))
			return;
		
		if (uiClubButton != null)
			_uiClubButton = uiClubButton;
		
		if (uiCallback != null)
			_uiCallback = uiCallback;

		// Lets a new request go out even while an earlier one has not answered.
		if (sceneChanged)
			synching = false;
		
		// A pending sync sent under 20 seconds ago blocks this call, while an older one is ignored
		// and a new request is sent.
		if (synching) 
		{
			TimeSpan elapse = DateTime.UtcNow - syncTime;
			if (elapse.TotalSeconds < 20) 
			{
				Debug.LogError("Syncing is taking too long");
				return;
			}
		}
		
		// Replaces the stored callback with this call's argument, null included, so only the
		// latest caller hears the result.
		_uiCallback = uiCallback;

		if (!App.ApiRequester.Reachable()) {
			Debug.LogError("Not reachable");
			return;
		}
		
		syncTime = DateTime.UtcNow;
		synching = true;
		
		Player p = App.Player;
		string method = "/api/clubs/"+p.id;
		
		var args = new Dictionary<string, object>();
		args.Add("name", p.Properties.profile_name);
		args.Add("avatar", p.Properties.profile_avatar_id);

		System.Action<string, Dictionary<string, object>> requestResponse = onRequestResponse;

		// Zero or negative contributions are left out, so a plain sync only refreshes.
		if (contribution > 0)
		{
			args.Add("contribution", contribution);
		}

		// Queued commend ids go along with the next sync and are cleared only after a successful
		// response, so a failed request keeps them for the next one.
		if (_commendedIdsToSync != null && _commendedIdsToSync.Count > 0)
		{
			_commendedIdsSent = new List<string>(_commendedIdsToSync);
			args.Add("commendable_ids", _commendedIdsSent);
		}
		
		App.ApiRequester.DoPut(method, args, requestResponse, 10, true, false);
	}
	
	private static void onContributedWithServer(string method, Dictionary<string, object> clubData)
	{
		onRequestResponse(method, clubData);
	}

	/// <summary>
	/// Server clock minus device clock; it stays zero until a response carries
	/// server_epoch_new_key.
	/// </summary>
	private static TimeSpan _serverOffsetTime = new TimeSpan(0, 0, 0);
	
	/// <summary>
	/// Clears the pending state first, so every return path frees the next sync. A missing or false
	/// success reports false to both listeners and leaves all cached values as they were.
	/// </summary>
	private static void onRequestResponse(string method, Dictionary<string, object> clubData)
	{
		hasRolledOver = false;
		synching = false;
		
		if (clubData == null || !clubData.ContainsKey ("success"))
		{
			if (_uiCallback != null)
				_uiCallback(false);
			
			if (_uiClubButton != null)
				_uiClubButton.callback(false, false);
			
			return;
		}
		
		bool success = (bool) clubData["success"];
		
		if (!success)
		{
			if (_uiCallback != null)
				_uiCallback(false);
			
			if (_uiClubButton != null)
				_uiClubButton.callback(false, false);
			
			return;
		}
		
		// These direct casts throw if a field is missing or has another type, which ends the
		// handler before any callback runs.
		_clubName = (string) clubData["name"];
		_clubScore = (int) clubData["score"];
		_totalClubRankBonus = (int) clubData["rank_bonus"];
		_totalClubMilestoneBonus = (int) clubData["current_bonus"];
		_totalYesterdayClubMilestoneBonus = (int) clubData["previous_bonus"];
		List<object> members = (List<object>) clubData["members"];
		
		_rankedClubUsers = new List<Dictionary<string, object>>();
		
		// If no member is flagged "me", the player's rank, contribution and MVP total keep their
		// earlier values.
		int rank = 0;
		
		foreach (object member in members)
		{
			rank++;
			
			Dictionary<string, object> memberDict = (Dictionary<string, object>) member;
			_rankedClubUsers.Add(memberDict);
			
			if ((bool) memberDict["me"])
			{
				_clubUserRank = rank;
				_clubUserContribution = (int) memberDict["contribution"];
				_totalClubMvpBonus = (int)memberDict["mvp_bonus"];
			}
		}
		
		_clubUserCount = _rankedClubUsers.Count;
		
		_milestoneThresholds = new List<int>();
		_milestoneRewards = new List<int>();
		
		_milestoneThresholds.Add(500);
		_milestoneThresholds.Add(1000);
		_milestoneThresholds.Add(2000);
		_milestoneThresholds.Add(5000);
		_milestoneThresholds.Add(10000);
		_milestoneThresholds.Add(20000);
		_milestoneThresholds.Add(50000);
		_milestoneThresholds.Add(100000);
		_milestoneThresholds.Add(200000);
		_milestoneThresholds.Add(500000);
		_milestoneThresholds.Add(1000000);
		_milestoneThresholds.Add(2000000);
		
		_milestoneRewards.Add(15);
		_milestoneRewards.Add(25);
		_milestoneRewards.Add(50);
		_milestoneRewards.Add(75);
		_milestoneRewards.Add(125);
		_milestoneRewards.Add(250);
		_milestoneRewards.Add(750);
		_milestoneRewards.Add(1250);
		_milestoneRewards.Add(2500);
		_milestoneRewards.Add(7500);
		_milestoneRewards.Add(12500);
		_milestoneRewards.Add(25000);

		// Should show the rank bonus when you first open the app to play the day after ranking
		string[] thisRank = clubData["ranked_on"].ToString().Split("-".ToCharArray());
		int thisYear = int.Parse(thisRank[0]);
		int thisMonth = int.Parse(thisRank[1]);
		int thisDay = int.Parse(thisRank[2]);
		
		string[] lastRank = PlayerPrefs.GetString("lastClubRankedOn", "0-0-0").Split("-".ToCharArray());
		int lastYear = int.Parse(lastRank[0]);
		int lastMonth = int.Parse(lastRank[1]);
		int lastDay = int.Parse(lastRank[2]);
		
		// Any date change triggers a rollover, and it counts as consecutive only when the stored
		// date is exactly the day before: stored day D with server day D+1 gives true, D+2 gives
		// false.
		if (thisYear != lastYear || thisMonth != lastMonth || thisDay != lastDay)
		{
			// The greater-than-zero checks short-circuit before the "0-0-0" default can reach the
			// DateTime constructor, which throws for zero fields.
			bool lastWasYesterday = lastYear > 0 && lastMonth > 0 && lastDay > 0
				&& new DateTime(thisYear, thisMonth, thisDay) == new DateTime(lastYear, lastMonth, lastDay).AddDays(1);
			rollover(lastWasYesterday);
		}
		
		// First run: rollover has just zeroed the collected milestone amount, and this overwrites
		// it with today's total, so a fresh install starts with nothing to claim for the day.
		if (lastYear == 0)
		{
			PlayerPrefs.SetInt("collectedClubMilestoneBonus", _totalClubMilestoneBonus);
		}
		
		PlayerPrefs.SetString("lastClubRankedOn", clubData["ranked_on"].ToString()); // putting this last to make sure all of the data is collected first
		
		// Runs after rollover and after the totals are stored, so the available amounts use the
		// new day's collected values.
		calculateRewards();
		
		if (clubData.ContainsKey("server_epoch_new_key")) {
			calculateServerOffsetTime((int) clubData["server_epoch_new_key"]);
		}

		// The server has now received the sent commend ids, so they are dropped.
		if (_commendedIdsToSync != null && _commendedIdsSent != null)
		{
			foreach (string sentId in _commendedIdsSent)
				_commendedIdsToSync.Remove(sentId);
			_commendedIdsSent = null;
		}

		//setting the rank that comes in onRequestResponse
		//...so ClubManager has it ready for UIClubRank anytime you want it...
		_clubRank = int.Parse (clubData["leaderboard_rank"].ToString());
		
		//***for Commendations aka "Kudos"
		if (_commendables == null)
		{
			// Created once and kept across syncs, so commendables build up and are never removed
			// here.
			_commendables = new List<Commendable>();
		}
		
		if (_commendations == null)
		{
			_commendations = new List<Commendation>();
		}

		// A commendable is added only when its id is not held yet.
		List<object> commendables = (List<object>) clubData["commendables"];
		
		foreach (object commendable in commendables)
		{
			string currId = ((Dictionary<string, object>)commendable)["id"].ToString();
			string currPlayerName = ((Dictionary<string, object>)commendable)["player_name"].ToString();
			int currContributions = int.Parse(((Dictionary<string, object>)commendable)["contribution"].ToString());
			int currAvatarID = int.Parse(((Dictionary<string, object>)commendable)["avatar_id"].ToString());
			
			Commendable new_commendable = new Commendable(currId, currPlayerName, currContributions, currAvatarID);
			
			if(!checkDupCommendable(currId))
			{
				Debug.Log("ADDING COMMENDABLE! ( "+new_commendable.id+" : "+new_commendable.playerName+" : "+new_commendable.contribution+" : "+new_commendable.avatarID+" )");
				_commendables.Add(new_commendable);
			}
		}
		
		// Commendations are appended on every response, with no duplicate check unlike
		// commendables.
		List<object> commendations = (List<object>) clubData["commendations"];
		
		foreach (object commendation in commendations)
		{
			string currPlayerName = ((Dictionary<string, object>)commendation)["player_name"].ToString();
			int currContribution = int.Parse(((Dictionary<string, object>)commendation)["contribution"].ToString());
			int currGroupNum = int.Parse(((Dictionary<string, object>)commendation)["group"].ToString());
			
			Commendation new_commendation = new Commendation(currPlayerName, currContribution, currGroupNum);
			Debug.Log("ADDING COMMENDATION! ( "+new_commendation.playerName+" : "+new_commendation.contribution+" : GROUP "+new_commendation.groupNum+" )");
			
			_commendations.Add(new_commendation);
		}
		
		//organized by the group numbers
		_commendations.Sort(new SortByGroupNums());
		
		// Listeners are told only after all state above is updated.
		if(_uiCallback != null)
			_uiCallback(true);
		
		if (_uiClubButton != null)
		{
			// The button shows actions when the user is new to clubs or any bonus has an amount
			// left to claim.
			bool hasActions = UIClub.UserIsClubsNoob || availableYesterdayClubMilestoneBonus > 0 || availableClubRankBonus > 0 || availableClubMilestoneBonus > 0 || availableClubMvpBonus > 0;
			_uiClubButton.callback(true, hasActions);
		}
	}
	
	/// <summary>
	/// Today's collected milestone moves to yesterday's slot only when the days are consecutive,
	/// otherwise that slot becomes zero; today's collected milestone is then reset.
	/// </summary>
	private static void rollover(bool lastDateWasYesterday)
	{
		hasRolledOver = true;
		
		if (lastDateWasYesterday)
		{
			PlayerPrefs.SetInt("collectedYesterdayMilestoneBonus", PlayerPrefs.GetInt("collectedClubMilestoneBonus", 0)); // Save the fact that it was collected yesterday
		}
		else
		{
			PlayerPrefs.SetInt("collectedYesterdayMilestoneBonus", 0);
		}
		
		PlayerPrefs.SetInt("collectedClubMilestoneBonus", 0);
		// Rank and MVP keep their stored collected values and fall back to the new response's
		// totals only when nothing is stored, so on a first rollover those totals count as already
		// collected.
		PlayerPrefs.SetInt("collectedClubRankBonus", PlayerPrefs.GetInt("collectedClubRankBonus", _totalClubRankBonus));
		PlayerPrefs.SetInt("collectedClubMvpBonus", PlayerPrefs.GetInt("collectedClubMvpBonus", _totalClubMvpBonus));
	}
	
	/// <summary>
	/// Available equals total minus collected, so a total of 300 with 100 collected leaves 200;
	/// nothing clamps the result, so it goes negative if the stored amount is above a lower new
	/// total.
	/// </summary>
	private static void calculateRewards()
	{
		int collectedClubRankBonus = PlayerPrefs.GetInt("collectedClubRankBonus", 0);
		int collectedClubMilestoneBonus = PlayerPrefs.GetInt("collectedClubMilestoneBonus", 0);
		int collectedClubMvpBonus = PlayerPrefs.GetInt ("collectedClubMvpBonus", 0);
		int collectedYesterdayClubMilestoneBonus = PlayerPrefs.GetInt("collectedYesterdayMilestoneBonus", 0);
		
		_availableClubRankBonus = _totalClubRankBonus - collectedClubRankBonus;
		_availableClubMilestoneBonus = _totalClubMilestoneBonus - collectedClubMilestoneBonus;
		_availableClubMvpBonus = _totalClubMvpBonus - collectedClubMvpBonus;
		_availableYesterdayClubMilestoneBonus = _totalYesterdayClubMilestoneBonus - collectedYesterdayClubMilestoneBonus;
	}
	
	/// <summary>
	/// Each collected method zeroes the available amount and stores the current total, so if the
	/// total later rises from 300 to 450, only 150 is offered.
	/// </summary>
	public static void collectedClubRankBonus()
	{
		_availableClubRankBonus = 0;
		PlayerPrefs.SetInt("collectedClubRankBonus", _totalClubRankBonus); // Save the fact that it was collected
	}
	
	public static void collectedClubMilestoneBonus()
	{
		_availableClubMilestoneBonus = 0;
		PlayerPrefs.SetInt("collectedClubMilestoneBonus", _totalClubMilestoneBonus); // Save the fact that it was collected
	}

	public static void collectedClubMvpBonus()
	{
		_availableClubMvpBonus = 0;
		PlayerPrefs.SetInt("collectedClubMvpBonus", _totalClubMvpBonus); // Save the fact that it was collected
	}

	public static void collectedYesterdayClubMilestoneBonus()
	{
		_availableYesterdayClubMilestoneBonus = 0;
		PlayerPrefs.SetInt("collectedYesterdayMilestoneBonus", _totalYesterdayClubMilestoneBonus); // Save the fact that it was collected
	}
	
	/// <summary>
	/// Converts Unix seconds from the server into an offset against the device's UTC clock.
	/// </summary>
	private static void calculateServerOffsetTime(int serverEpoch)
	{
		DateTime epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
		DateTime serverTime = epoch.AddSeconds(serverEpoch);
		// find difference between serverTime and current time
		_serverOffsetTime = serverTime - DateTime.UtcNow;
	}
	
	/// <summary>
	/// Time until the next midnight on the offset-adjusted UTC clock: at 22:30 it returns 1 hour 30
	/// minutes.
	/// </summary>
	public static TimeSpan clubDayCountdown
	{
		get
		{
			DateTime time = DateTime.UtcNow + _serverOffsetTime;
			DateTime nextDate = new DateTime(time.Year, time.Month, time.Day, 0, 0, 0).AddDays(1);
			return nextDate - time;
		}
	}
	
	//For UIClubRank:
	private static int _clubRank;
	/// <summary>
	/// Set by both the sync response and the leaderboard response.
	/// </summary>
	public static int clubRank
	{
		get { return _clubRank; }
	}
	
	private static List<ClubStat> _leaderboard;
	public static List<ClubStat> leaderboard
	{
		get { return _leaderboard; }
	}
	
	private static List<ClubStat> _leaderboardTop;
	public static List<ClubStat> leaderboardTop
	{
		get { return _leaderboardTop; }
	}
	/// <summary>
	/// Returns the first limit entries or fewer, and throws if the leaderboard has never been
	/// loaded, because the list is still null.
	/// </summary>
	public static List<ClubStat> getLeaderboardTop(int limit = 10)
	{
		return leaderboardTop.GetRange(0, Math.Min(leaderboardTop.Count, limit));
	}
	
	//***for commendations
	private static List<Commendable> _commendables;
	public static List<Commendable> commendables
	{
		get { return _commendables; }
	}
	
	private static List<Commendation> _commendations;
	public static List<Commendation> commendations
	{
		get { return _commendations; }
	}
	
	/// <summary>
	/// Ids queued by commend, sent with the next sync and cleared after a successful one;
	/// duplicates are not filtered.
	/// </summary>
	private static List<string> _commendedIdsToSync;
	private static List<string> _commendedIdsSent;
	public static List<string> commendedIdsToSync
	{
		get{ return _commendedIdsToSync; }
	}
	
	private static Action<bool> _uiLeaderboardCallback;
	
	/// <summary>
	/// GET on the same club endpoint; it has no pending guard, and each call replaces the stored
	/// callback.
	/// </summary>
	public static void GetLeaderboards(System.Action<bool> uiLeaderboardCallback = null)
	{
		_uiLeaderboardCallback = uiLeaderboardCallback;
		
		Player p = App.Player;
		string method = "/api/clubs/"+p.id;
		
		App.ApiRequester.DoGet(method, onLeaderboardRequestResponse, false, false);
	}
	
	private static void onLeaderboardRequestResponse(string method, Dictionary<string, object> leaderboardData)
	{
		if (leaderboardData == null || !leaderboardData.ContainsKey ("success"))
		{
			if (_uiLeaderboardCallback != null)
				_uiLeaderboardCallback(false);
			
			return;
		}
		
		bool success = (bool) leaderboardData["success"];
		
		if (!success)
		{
			if (_uiLeaderboardCallback != null)
				_uiLeaderboardCallback(false);
			
			return;
		}
		
		_clubRank = (int)leaderboardData["leaderboard_rank"];
		Debug.Log(_clubRank + "!!!!!!!!!!!!!!!!!!!!");
		
		// Rewards by 0-based place: places 1 to 5 get 100000 down to 10000, places 6 to 10 get
		// 5000 each, and later places get 0.
		List<int> rewards = new List<int>();
		
		rewards.Add(100000);
		rewards.Add(50000);
		rewards.Add(25000);
		rewards.Add(15000);
		rewards.Add(10000);
		
		rewards.Add(5000);
		rewards.Add(5000);
		rewards.Add(5000);
		rewards.Add(5000);
		rewards.Add(5000);
		
		List<object> leaderboard = (List<object>) leaderboardData["leaderboard"];
		_leaderboard = new List<ClubStat>();
		
		// The window's first entry is numbered place rank-50: with rank 120 the start is 69, the
		// first entry becomes place 70 and the player is the 51st entry. With rank 30 numbering
		// starts at 1, and the reward index uses the place before it is increased.
		int lb_place = Math.Max(_clubRank - 51, 0);
		foreach(object clubStat in leaderboard)
		{
			int reward = lb_place <= 9 ? rewards[lb_place] : 0;
			lb_place++;
			
			Dictionary<string, object> clubStatDict = (Dictionary<string, object>)clubStat;
			
			ClubStat currClubStat = new ClubStat(lb_place, (string)clubStatDict["name"], (int)clubStatDict["score"], lb_place == _clubRank, reward);
			
			_leaderboard.Add (currClubStat);
		}
		
		List<object> leaderboard_top = (List<object>) leaderboardData["leaderboard_top"];
		_leaderboardTop = new List<ClubStat>();
		
		// The top list is numbered from place 1, and the player's row is the one whose place
		// equals _clubRank.
		lb_place = 0; // actual top 10
		foreach(object clubStat in leaderboard_top)
		{
			int reward = lb_place <= 9 ? rewards[lb_place] : 0;
			lb_place++;
			
			Dictionary<string, object> clubStatDict = (Dictionary<string, object>)clubStat;

			ClubStat currClubStat = new ClubStat(lb_place, (string)clubStatDict["name"], (int)clubStatDict["score"], lb_place == _clubRank, reward);
						
			_leaderboardTop.Add (currClubStat);
		}
		
		if (_uiLeaderboardCallback != null)
			_uiLeaderboardCallback(true);
	}
	
	//for commendations
	public static void commend(Commendable commendable)
	{
		commend(commendable.id);
	}
	
	/// <summary>
	/// Only queues the id locally; the server hears about it on the next sync.
	/// </summary>
	public static void commend(string commendableId)
	{
		Debug.Log("COMMENDING: "+commendableId);
		if (_commendedIdsToSync == null)
		{
			_commendedIdsToSync = new List<string>();
		}

		_commendedIdsToSync.Add(commendableId);
	}
	
	/// <summary>
	/// Linear scan that needs _commendables already created, which the response handler does before
	/// calling it.
	/// </summary>
	private static bool checkDupCommendable(string id)
	{
		for(int i = 0; i < _commendables.Count; i++)
		{
			if(id == _commendables[i].id)
			{
				return true; // went through our commendables and found a dup.
			}
		}
		
		return false; // went through our commendables and didnt find a dup..
	}
	
	//for comparing and sorting commendations by group numbers:
	private class SortByGroupNums : IComparer<Commendation>
	{
		/// <summary>
		/// Ascending group order; List.Sort is not stable, so commendations in the same group may
		/// change order.
		/// </summary>
		public int Compare(Commendation x, Commendation y)
		{
			return x.groupNum.CompareTo(y.groupNum);
		}
	}
}
