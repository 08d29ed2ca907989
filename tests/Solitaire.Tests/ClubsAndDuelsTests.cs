/*
 * Runs the app against the server started by StartServer and checks club contributions,
 * milestones, leaderboards, the daily report and duels end to end. Most tests sync the app, seed
 * club or duel records through Call, then poll with PlayerLoop.RunUntil for up to five seconds
 * until the reply lands in ClubManager or a component. Components are built by hand with their
 * labels and sprites. Plate supplies the club row that the board and report fill in.
 */
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;
using pririto.storage;
using UnityEngine;
using Xunit;

public class ClubsAndDuelsTests : ServerAreaTest
{
	[Fact]
	public void ContributionsReachTheClubRecordAndItsReplyIsRead()
	{
		StartServer();
		StartSyncedApp();
		App.Player.level = 12;

		// The score climbs from 0 to 100 for the big win, then from 100 to 150 for the level-up.
		// Each RunUntil waits for one reply before the next contribution is sent.
		ClubManager.contribute(ClubManager.ClubPointsEarned_BigWin, ContributionCondition.BIG_WIN);
		Assert.True(PlayerLoop.RunUntil(() => ClubManager.clubScore == 100, 5f));
		ClubManager.contribute(ClubManager.ClubPointsEarned_LevelUp, ContributionCondition.LEVEL_UP);
		Assert.True(PlayerLoop.RunUntil(() => ClubManager.clubScore == 150, 5f));

		// The club total equals the player's own contribution, so both the player's rank and the
		// club's rank are 1.
		Assert.Equal(150, ClubManager.clubUserContribution);
		Assert.Equal(1, ClubManager.clubUserRank);
		Assert.Equal(1, ClubManager.clubRank);
		// The server's club record, keyed by the player's id, shows the same 150 at the top of its
		// leaderboard.
		JsonObject club = Call("GET", "/api/clubs/" + App.Player.id, null);
		Assert.Equal(150, (int)club["leaderboard_top"][0]["score"]);
		Assert.Empty(PlayerLoop.Exceptions);
	}

	[Fact]
	public void TheMilestonesReachedSinceTheFirstSyncArePaidOnce()
	{
		StartServer();
		StartSyncedApp();
		App.Player.level = 12;
		// Two big wins total 1200 points, for which SetBonus then offers a milestone reward of 40.
		ClubManager.contribute(400, ContributionCondition.BIG_WIN);
		Assert.True(PlayerLoop.RunUntil(() => ClubManager.clubScore == 400, 5f));
		ClubManager.contribute(800, ContributionCondition.BIG_WIN);
		Assert.True(PlayerLoop.RunUntil(() => ClubManager.clubScore == 1200, 5f));

		UIClub club = Go("club", null, false).AddComponent<UIClub>();
		club.clubReward = Go("reward").AddComponent<ClubBonusPlate>();
		club.clubReward.nameLabel = Go("name").AddComponent<UILabel>();
		club.clubReward.amountLabel = Go("amount").AddComponent<UILabel>();
		club.SetBonus();
		Assert.Equal("+40", club.clubReward.amountLabel.text);
		decimal credits = App.Player.credits;
		// Collecting pays the 40 after a second of frames, and handling the same milestone again
		// pays nothing more.
		club.clubReward.CollectBonus();
		PlayerLoop.RunSeconds(1f);
		Assert.Equal(credits + 40, App.Player.credits);
		club.HandleClubBonusCollect(ClubRewardType.MILESTONE);
		Assert.Equal(credits + 40, App.Player.credits);
		Assert.Empty(PlayerLoop.Exceptions);
	}

	// The leaderboards' weeks count from LeaderboardLogic.DAWN_OF_TIME; the board counts down to the midnight ending the week.
	[Fact]
	public void TheClubsBoardCountsDownTheDaysLeftInTheLeaderboardsWeek()
	{
		StartServer();
		StartSyncedApp();
		App.Player.level = 12;
		// Null until the sync callback runs, so RunUntil can wait on it whatever the result.
		bool? synced = null;
		ClubManager.sync(ok => synced = ok);
		Assert.True(PlayerLoop.RunUntil(() => synced != null, 5f));
		// The day of the leaderboards' week is the number of whole days since DAWN_OF_TIME, modulo
		// 7. For example, 15 days gives day 1.
		int day = (DateTime.UtcNow - LeaderboardLogic.DAWN_OF_TIME).Days % 7;
		Assert.Equal(day, (int)LeaderboardLogic.currentDay);

		GameObject avatars = Go("avatars", null, false);
		avatars.AddComponent<AvatarManager>().avatarAtlas = Go("atlas").AddComponent<UIAtlas>();
		avatars.SetActive(true);
		UIClubsBoard board = Go("board", null, false).AddComponent<UIClubsBoard>();
		board.Grid = Go("grid").AddComponent<UIGrid>();
		board.clubPlate = Plate();
		board.timeLeft = Go("time left").AddComponent<UILabel>();
		// Each overlay sits under its own tab object, which also holds a label.
		foreach (string f in new[] { "dailyOverlay", "hourlyOverlay", "weeklyOverlay" })
		{
			GameObject tab = Go(f + " tab");
			Go("label", tab.transform).AddComponent<UILabel>();
			Set(board, f, Go(f, tab.transform));
		}
		Set(board, "playerRank", Go("rank").AddComponent<UILabel>());
		Set(board, "playerAvatarSprite", Go("avatar").AddComponent<UISprite>());
		board.gameObject.SetActive(true);
		PlayerLoop.RunFrame();

		board.PressWeekly();
		// The weekly countdown starts with the whole days left after today: on day 1 it begins
		// "5:".
		Assert.StartsWith(6 - day + ":", board.timeLeft.text);
		Assert.Empty(PlayerLoop.Exceptions);
	}

	// The knobs' leaderboards: when the hour turns while the game runs, the hourly board awards its leader once.
	[Fact]
	public void TheHourlyBoardAwardsItsLeaderOnceWhenTheHourTurns()
	{
		DataStoring storing = new DataStoring();
		storing.CreateBaseDirectory();
		// Each board gets 20 positions and thresholds of 100 and 200, saved as knobs before the
		// app starts. The finally block deletes the storage directory so later tests start without
		// them.
		Dictionary<string, object> config = new Dictionary<string, object> { { "enabled", true } };
		foreach (string board in new[] { "hourly", "daily", "weekly" })
		{
			config[board + "_positions"] = 20;
			config[board + "_threshold"] = new List<object> { 100, 200 };
		}
		storing.SaveData(new Dictionary<string, object> { { "leaderboard", config } }, StorageManager.KNOBS);
		try
		{
			StartServer();
			StartSyncedApp();
			Assert.True(LeaderboardLogic.initialized);
			// A million points puts the player above every threshold.
			LeaderboardLogic.PlayerWin(1000000);
			Observer wins = Observer.Of("OnLeaderboardWin");
			// The static hour counter is stepped back one and stored as the player's hourly index.
			// The clock is then an hour past both, as if the hour had just turned.
			App.Player.PLAYER_STATS["hourly_leaderboard_index"] = --LeaderboardLogic.hoursSinceDawn;

			// Update reports the change and posts exactly one win, with the player ranked 1.
			Assert.True(LeaderboardLogic.Update(true));
			Assert.Equal(1, wins.count);
			Assert.Equal(1, wins.last.data["UserRank"]);
			Assert.Empty(PlayerLoop.Exceptions);
		}
		finally { storing.DeleteBaseDirectory(); }
	}

	[Fact]
	public void TheDailyReportShowsTheClubWithItsOrdinalRank()
	{
		StartServer();
		StartSyncedApp();
		App.Player.level = 12;
		PlayerPrefs.SetInt("first_time_in_clubs", 1);
		// Adds a rival club with 500 points on the server. After a flush, the test waits until
		// lastClubRankedOn has been stored.
		Call("PUT", "/api/clubs/rival", "{\"name\":\"Rivals\",\"contribution\":500}");
		new GameObject("clubs").AddComponent<ClubDailyReportManager>();
		ServerHandler.Instance.RequestDataFlush();
		Assert.True(PlayerLoop.RunUntil(() => PlayerPrefs.HasKey("lastClubRankedOn"), 5f));

		// Built inactive and activated only after every field is set, so whatever runs on
		// activation finds them all.
		GameObject popup = new GameObject("report");
		popup.SetActive(false);
		UIClubsDailyReport report = popup.AddComponent<UIClubsDailyReport>();
		report.Grid = new GameObject("grid").AddComponent<UIGrid>();
		report.clubPlate = Plate();
		report.clubName = new GameObject("name").AddComponent<UILabel>();
		report.clubRank = new GameObject("rank").AddComponent<UILabel>();
		report.clubPoints = new GameObject("points").AddComponent<UILabel>();
		report.avatarAtlas = new GameObject("atlas").AddComponent<UIAtlas>();
		report.avatarAtlas.spriteList = new List<UIAtlas.Sprite> { new UIAtlas.Sprite { name = "avatar0" } };
		report.mainScreen = new GameObject("main");
		report.clubsReportPopup = popup;
		popup.SetActive(true);

		// The rival's 500 points outrank the player's club, whose rank is shown as the ordinal
		// "2nd". The grid's first plate shows "1." with the atlas's only avatar.
		Assert.Equal("2nd", report.clubRank.text);
		Assert.Equal("Player", report.clubName.text);
		UIClubPlate plate = report.Grid.GetComponentInChildren<UIClubPlate>();
		Assert.Equal("1.", plate.clubRank.text);
		Assert.Equal("avatar0", plate.avatarSprite.spriteName);
		Assert.Empty(PlayerLoop.Exceptions);
	}

	[Fact]
	public void TheLeaderboardsRankTheClubsWithTheirPrizes()
	{
		StartServer();
		StartSyncedApp();
		// Rival 500 against Mine 100 gives ranks 1 and 2 with prizes of 100000 and 50000, and only
		// the second club is flagged as the player's.
		Call("PUT", "/api/clubs/rival", "{\"name\":\"Rivals\",\"contribution\":500}");
		Call("PUT", "/api/clubs/" + App.Player.id, "{\"name\":\"Mine\",\"contribution\":100}");
		bool? loaded = null;

		ClubManager.GetLeaderboards(ok => loaded = ok);
		Assert.True(PlayerLoop.RunUntil(() => loaded != null, 5f));

		Assert.True(loaded);
		Assert.Equal(2, ClubManager.clubRank);
		// The full list and the top three must agree. With only two clubs, the top three holds
		// both.
		foreach (List<ClubStat> board in new[] { ClubManager.leaderboard, ClubManager.getLeaderboardTop(3) })
		{
			Assert.Equal(new[] { "Rivals", "Mine" }, board.ConvertAll(c => c.name));
			Assert.Equal(new[] { 1, 2 }, board.ConvertAll(c => c.rank));
			Assert.Equal(new[] { 100000, 50000 }, board.ConvertAll(c => c.prizePoints));
			Assert.Equal(new[] { false, true }, board.ConvertAll(c => c.myClub));
		}
	}

	[Fact]
	public void ADuelMeetsTheLastResultAnotherPlayerSentAtThatBet()
	{
		StartServer();
		StartSyncedApp();
		// The _method field makes this POST a PUT. It records the rival's result at bet 100: a
		// score of 30 in 95 seconds.
		Call("POST", "/api/duels/100", "{\"_method\":\"PUT\",\"user_id\":\"rival\",\"score\":30,\"game_time\":95}");
		new GameObject("layouts").AddComponent<UISavedLayoutsManager>().enabled = false;
		new GameObject("table").AddComponent<Solitaire>().enabled = false;
		DuelsResultsManager duels = new GameObject("duels").AddComponent<DuelsResultsManager>();
		foreach (string f in new[] { "opponentScoreGroup", "opponentInfoGroup" }) Set(duels, f, new GameObject(f));
		foreach (string f in new[] { "opponentAvatar", "playerAvatar" }) Set(duels, f, new GameObject(f).AddComponent<UISprite>());
		UILabel score = new GameObject("score").AddComponent<UILabel>();
		Set(duels, "opponentScoreLabel", score);
		UIAtlas atlas = new GameObject("atlas").AddComponent<UIAtlas>();
		atlas.spriteList = new List<UIAtlas.Sprite> { new UIAtlas.Sprite { name = "avatar0" } };
		Set(duels, "avatarAtlas", atlas);

		duels.checkPendingDataNow = false;
		duels.startNewDuel(100);
		// Waits until the opponent's time has arrived, after which the duel shows the rival's 30
		// points and 95 seconds.
		Assert.True(PlayerLoop.RunUntil(() => duels.opponentTime.TotalSeconds > 0, 5f));
		Assert.Equal(30, duels.opponentScore);
		Assert.Equal(95, duels.opponentTime.TotalSeconds);
		Assert.Equal("30", score.text);

		DuelsResultsPopup popup = Window<DuelsResultsPopup>(PopupRoot(queueRuns: false));
		popup.opponentLabel = new GameObject("opponent").AddComponent<UILabel>();
		popup.opponentAvatarSprite = new GameObject("avatar").AddComponent<UISprite>();
		popup.avatarAtlas = atlas;

		// Ending the duel with 42 points in 80 seconds at bet 100 names the rival in the popup and
		// sends the player's result. The rival's duel record shows that result once its GET
		// reports success.
		duels.DuelsEnd(42, TimeSpan.FromSeconds(80), 100);
		Assert.Equal("rival", popup.opponentLabel.text);
		Assert.True(PlayerLoop.RunUntil(() => Call("GET", "/api/duels/100?user_id=rival", null)["success"].GetValue<bool>(), 5f));
		JsonObject seen = Call("GET", "/api/duels/100?user_id=rival", null);
		Assert.Equal(App.Player.id, (string)seen["dueler"]);
		Assert.Equal(42, (int)seen["dueler_score"]);
		Assert.Equal(80, (int)seen["dueler_game_time"]);
		Assert.Empty(PlayerLoop.Exceptions);
	}

	/// <summary>
	/// Makes the rank, name, contribution and avatar parts children of the plate, so lookups among
	/// the plate's children find them. The board and the report each receive the plate as their
	/// clubPlate.
	/// </summary>
	static GameObject Plate()
	{
		UIClubPlate plate = new GameObject("plate").AddComponent<UIClubPlate>();
		plate.clubRank = new GameObject("r").AddComponent<UILabel>();
		plate.clubName = new GameObject("n").AddComponent<UILabel>();
		plate.clubContribution = new GameObject("c").AddComponent<UILabel>();
		plate.avatarSprite = new GameObject("a").AddComponent<UISprite>();
		foreach (Component c in new Component[] { plate.clubRank, plate.clubName, plate.clubContribution, plate.avatarSprite })
			c.transform.parent = plate.transform;
		return plate.gameObject;
	}
}
