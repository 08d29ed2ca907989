/*
 * Drives the daily-goals manager through its static sendEvent entry point and checks goal
 * progress, completion, reward payout, saving and the drawing of new goals. Each test starts the
 * app, then calls Init, which hands the shared manager Instance a GoalSet built from a fixed list
 * plus hooks that switch the feature on. Progress is stored in PlayerPrefs, so calling Init again
 * after the manager's game object is destroyed rebuilds the manager with its saved progress.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class GoalsTests : EngineTest
{
	// The game's part of daily goals: its goal definitions and its hooks (the feature on, "game" read from the table).
	class Goals : GoalSet
	{
		/// <summary>
		/// Kept in the order given, which is the order LoadDefinition adds them in.
		/// </summary>
		GoalInfo[] goals;
		public Goals(params GoalInfo[] goals) { this.goals = goals; }
		public override void LoadDefinition() { foreach (GoalInfo g in goals) AddGoal(g); }
	}

	class Hooks : DailyGoalHelper
	{
		public override bool isDailyGoalsAvailable() { return true; }
		/// <summary>
		/// Answers "vegas" whatever parameter is asked for, so a goal naming "game" counts only
		/// events whose "game" is "vegas"; the first test shows an event with "classic" being
		/// ignored.
		/// </summary>
		public override object getParameter(string parameter) { return "vegas"; }
	}

	static DailyGoalsManager Init(params GoalInfo[] goals)
	{
		DailyGoalsManager manager = DailyGoalsManager.Instance;
		manager.InitDailyGoals(new Goals(goals), new Hooks());
		return manager;
	}

	/// <summary>
	/// One goal per slot, 1 to 3. The number after the type in sendEvent picks which goal an event
	/// reaches. The range is the target: play needs 3 in all, and big win needs a single Get of at
	/// least 500. The rewards add up to 600.
	/// </summary>
	static GoalInfo[] Definitions()
	{
		return new[] {
			new GoalInfo("play", GoalType.Play, 1, 1, item: 1, reward: 100, range: "3"),
			new GoalInfo("win vegas", GoalType.Collect, 2, 1, item: 2, reward: 200, range: "2", parameters: new[] { "game" }),
			new GoalInfo("big win", GoalType.Get, 3, 1, item: 3, reward: 300, range: "500") };
	}

	[Fact]
	public void GoalsProgressOnTheirEventsAndTheCompletedSetPaysItsReward()
	{
		StartApp();
		DailyGoalsManager goals = Init(Definitions());
		decimal credits = App.Player.credits;

		DailyGoalsManager.sendEvent(GoalType.Play, 1, 2);
		Assert.Equal(2, goals.getCurrentGoalInfo(0).currentValue);
		Assert.False(goals.getCurrentGoalInfo(0).completed);
		DailyGoalsManager.sendEvent(GoalType.Play, 1, 1);
		Assert.True(goals.getCurrentGoalInfo(0).completed);
		Assert.True(goals.PendingShowCompleted);
		DailyGoalsManager.sendEvent(GoalType.Collect, 2, 2, parameters: new Dictionary<string, object> { { "game", "classic" } });
		// Two Gets of 300 leave big win open even though they add to 600, because a Get is
		// compared alone against 500 and not summed. So only play is complete, and collecting at
		// this point pays nothing.
		DailyGoalsManager.sendEvent(GoalType.Get, 3, 300);
		DailyGoalsManager.sendEvent(GoalType.Get, 3, 300);
		Assert.Equal(1, goals.completedGoals);
		goals.collectReward();
		Assert.Equal(credits, App.Player.credits);

		DailyGoalsManager.sendEvent(GoalType.Collect, 2, 2, parameters: new Dictionary<string, object> { { "game", "vegas" } });
		DailyGoalsManager.sendEvent(GoalType.Get, 3, 500);
		// Collect with "vegas" reaches its 2 and a single 500 meets the Get range, so all three
		// goals are done and the payout is 100 + 200 + 300.
		Assert.Equal(3, goals.completedGoals);
		goals.collectReward();
		Assert.Equal(credits + 600, App.Player.credits);
		Assert.True(goals.RewardCollected);
		Assert.Empty(PlayerLoop.Exceptions);
	}

	[Fact]
	public void ASavedSetComesBackWithItsProgressUntilItIsADayOld()
	{
		StartApp();
		DailyGoalsManager goals = Init(Definitions());
		DailyGoalsManager.sendEvent(GoalType.Play, 1, 2);
		DailyGoalsManager.sendEvent(GoalType.Get, 3, 900);
		UnityEngine.Object.DestroyImmediate(goals.gameObject);

		goals = Init(Definitions());
		Assert.Equal(2, goals.getCurrentGoalInfo(0).currentValue);
		Assert.True(goals.getCurrentGoalInfo(2).completed);
		DailyGoalsManager.sendEvent(GoalType.Collect, 2, 2, parameters: new Dictionary<string, object> { { "game", "vegas" } });
		Assert.True(goals.getCurrentGoalInfo(1).completed);
		UnityEngine.Object.DestroyImmediate(goals.gameObject);

		string saved = PlayerPrefs.GetString("dg_dailyGoals_data");
		Dictionary<string, object> data = MiniJSON.Json.Deserialize(saved) as Dictionary<string, object>;
		// Backdating the creation time by a day and a minute makes the next Init discard the set.
		// It comes back with no progress and a fresh day remaining, within five seconds of 86400.
		data["dg_timecreated"] = DateTime.UtcNow.AddSeconds(-24 * 3600 - 60).ToString();
		PlayerPrefs.SetString("dg_dailyGoals_data", MiniJSON.Json.Serialize(data));
		goals = Init(Definitions());
		Assert.Equal(0, goals.completedGoals);
		Assert.Equal(0, goals.getCurrentGoalInfo(0).currentValue);
		Assert.InRange(goals.remainTime().TotalSeconds, 24 * 3600 - 5, 24 * 3600);
		Assert.Empty(PlayerLoop.Exceptions);
	}

	[Fact]
	public void TheFirstSetComesFirstThenGoalsAreDrawnByWeightAmongThoseThePlayersLevelAllows()
	{
		StartApp();
		DailyGoalsManager goals = Init(
			new GoalInfo("first", GoalType.Play, 1, 1, item: 1, firstGoal: true),
			new GoalInfo("often", GoalType.Play, 1, 3, item: 1),
			new GoalInfo("rare", GoalType.Play, 1, 1, item: 1),
			new GoalInfo("later", GoalType.Play, 1, 100, item: 1, levelReq: 50),
			new GoalInfo("tier 2", GoalType.Use, 2, 1, item: 2),
			new GoalInfo("tier 3", GoalType.Use, 3, 1, item: 3));
		Assert.Equal("first", goals.getCurrentGoalInfo(0).identifier);
		DailyGoalsManager.sendEvent(GoalType.Play, 1, 1);
		DailyGoalsManager.sendEvent(GoalType.Use, 2, 1);
		DailyGoalsManager.sendEvent(GoalType.Use, 3, 1);
		goals.collectReward();

		Dictionary<string, int> drawn = new Dictionary<string, int>();
		// Once the first set is collected, each reset draws slot 0 again. Over 400 draws only
		// often and rare appear: later needs level 50 and first is not drawn again. Often's 3
		// against rare's 1 should give about 300 often draws, with a margin of 45 either way.
		for (int i = 0; i < 400; i++)
		{
			goals.QAHACKResetRandomDailyGoals();
			string id = goals.getCurrentGoalInfo(0).identifier;
			drawn[id] = drawn.GetValueOrDefault(id) + 1;
		}
		Assert.Equal(new[] { "often", "rare" }, drawn.Keys.OrderBy(k => k));
		Assert.InRange(drawn["often"], 255, 345);
		Assert.Empty(PlayerLoop.Exceptions);
	}
}
