/*
 * Checks the timed credit bonuses and the local notifications. Each window is built by hand under
 * a popup root, frames are run, and the notification requests are read back out of the console
 * log. Log captures what an action writes, and Posted pulls out the times of one call and
 * notification type. Near then allows two seconds between an expected time and a posted one.
 * Expected times are measured from DateTime.UtcNow taken just before the action they follow.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using pririto.plugins;
using UnityEngine;
using Xunit;

public class BonusTests : EngineTest
{
	// What a call writes to the log: the device stand-in logs each of LocalNotificationsPlugin's requests there.
	internal static string Log(Action act)
	{
		// The console writer is swapped for a StringWriter and restored in finally. That way
		// output after the call, even after a call that throws, goes back to the real console.
		TextWriter old = Console.Out;
		StringWriter w = new StringWriter();
		Console.SetOut(w);
		try { act(); } finally { Console.SetOut(old); }
		return w.ToString();
	}

	internal static List<DateTime> Posted(string log, string call, NotificationType type)
	{
		// For postNotification and BONUS_CREDITS, the pattern matches the call name, an opening
		// bracket, the type and a comma, then captures the next field up to a comma as the time.
		// Matches are parsed in log order, and a zone or offset in the text is converted to UTC.
		return Regex.Matches(log, call + @"\(" + type + @", ([^,]+),").Cast<Match>()
			.Select(m => DateTime.Parse(m.Groups[1].Value, null, System.Globalization.DateTimeStyles.AdjustToUniversal)).ToList();
	}

	/// <summary>
	/// Passes when the actual time lies within two seconds either side of the expected one. For
	/// example, with expected an hour ahead, 3601.5 seconds ahead passes and 3603 fails.
	/// </summary>
	static void Near(DateTime expected, DateTime actual) { Assert.InRange((actual - expected).TotalSeconds, -2, 2); }

	// The lobby's popup root and window queue (see PopupRoot), holding the powerups receipt, with the lobby's sounds and more-games bonus.
	internal static Transform LobbyPopupRoot()
	{
		new GameObject("sounds").AddComponent<SoundManager>();
		new GameObject("more games").AddComponent<MoreGamesBonusManager>();
		Transform root = PopupRoot();
		Receipt(root);
		return root;
	}

	/// <summary>
	/// Sets every label, group and stat view field that the collect path reads, so that none is
	/// null when the popup fills in its amounts.
	/// </summary>
	static PostLoadCollectBonus WelcomeBackPopup(Transform root)
	{
		PostLoadCollectBonus popup = Window<PostLoadCollectBonus>(root);
		foreach (string f in new[] { "loginBonusAmountLabel", "VIPBonusAmountLabel", "VIPBonusLevelLabel", "moreGamesBonusAmountLabel", "moreGamesInstallLabel", "totalBonusAmountLabel", "PowerupAmtLabel" })
			Set(popup, f, Go(f).AddComponent<UILabel>());
		foreach (string f in new[] { "VIPGroup", "moreGamesGroup", "tapBonusGroup" }) Set(popup, f, Go(f));
		Set(popup, "statViewReplicator", Go("stat view").AddComponent<StatViewReplicator>());
		return popup;
	}

	[Fact]
	public void WelcomeBackPopupCollectsTheReadyBonusRestartsTheTimerAndSchedulesTheNextNotification()
	{
		StartApp();
		PostLoadCollectBonus popup = WelcomeBackPopup(LobbyPopupRoot());
		new GameObject("login").AddComponent<LoginManager>();
		PlayerLoop.RunSeconds(1);
		Assert.True(popup.gameObject.activeSelf);
		// With no network games reported, the total shown is the periodic credit bonus alone.
		Assert.Equal(Economy.periodicCreditBonus.ToString(), popup.totalBonusAmountLabel.text);

		decimal credits = App.Player.credits;
		int powerups = App.Player.Properties.powerups.Values.Sum();
		// Taken before the collect, so the reset time and both posted times are measured from it.
		// Near's two seconds cover the gap.
		DateTime now = DateTime.UtcNow;
		string log = Log(() => popup.SendMessage("CollectBonus"));

		Assert.Equal(credits + Economy.periodicCreditBonus, App.Player.credits);
		Assert.Equal(powerups + Economy.periodicPowerupBonus, App.Player.Properties.powerups.Values.Sum());
		Assert.False(LoginBonus.GetCollectState());
		Assert.InRange((App.Player.last_daily_credits - now).TotalSeconds, 0, 2);
		Assert.False(popup.gameObject.activeSelf);
		// Collecting kills the pending BONUS_CREDITS notification, then posts two in log order.
		// The first is due at the periodic interval plus five seconds, the second at the reminder
		// interval plus five seconds.
		Assert.Contains("killNotification(BONUS_CREDITS)", log);
		List<DateTime> posted = Posted(log, "postNotification", NotificationType.BONUS_CREDITS);
		Assert.Equal(2, posted.Count);
		Near(now.AddSeconds(Economy.periodicIntervalSeconds + 5), posted[0]);
		Near(now.AddSeconds(Economy.reminderIntervalSeconds + 5), posted[1]);
		Assert.Empty(PlayerLoop.Exceptions);
	}

	[Fact]
	public void InstalledNetworkGamesAddTheirBonusToTheWelcomeBackTotalOncePerDay()
	{
		StartApp();
		App.Player.level = 7;
		// Three network games are reported and the first two are installed. The welcome-back total
		// is then the periodic bonus plus 2 × amountPerInstall, and the install label ends "2 /
		// 3".
		new GameObject("installed apps").AddComponent<InstalledAppsPlugin>().gameObject.SendMessage("OnInstalledApps",
			"{\"games\":[" + string.Join(",", new[] { true, true, false }.Select((on, i) => "{\"name\":\"g" + i + "\",\"package_name\":\"p" + i + "\",\"asset\":\"a\",\"installed\":" + (on ? "true" : "false") + "}")) + "]}", SendMessageOptions.RequireReceiver);
		PostLoadCollectBonus popup = WelcomeBackPopup(LobbyPopupRoot());
		new GameObject("login").AddComponent<LoginManager>();
		PlayerLoop.RunSeconds(1);
		int bonus = Economy.periodicCreditBonus + 2 * MoreGamesBonusManager.amountPerInstall;
		Assert.Equal(bonus.ToString(), popup.totalBonusAmountLabel.text);
		Assert.EndsWith("2 / 3", popup.moreGamesInstallLabel.text);

		decimal credits = App.Player.credits;
		popup.SendMessage("CollectBonus");
		Assert.Equal(credits + bonus, App.Player.credits);
		// Once collected, the more-games bonus cannot be collected again.
		Assert.False(MoreGamesBonusManager.CanCollect);
		Assert.Empty(PlayerLoop.Exceptions);
	}

	[Fact]
	public void AServerUpdateWhileTheMoreGamesPopupIsOpenWithNoNetworkGamesListedHidesAllItsItems()
	{
		StartApp();
		MoreGamesPopup popup = Window<MoreGamesPopup>(LobbyPopupRoot());
		Set(popup, "moreGamesGrid", Go("grid", popup.transform).AddComponent<UIGrid>());
		Set(popup, "moreGamesItemPrefab", Go("item", null, false).AddComponent<MoreGamesItem>().gameObject);
		new GameObject("more games button").AddComponent<MoreGamesButton>().SendMessage("OnClick");
		PlayerLoop.RunSeconds(1);
		Assert.True(popup.gameObject.activeSelf);

		// A server update rebuilds the list: ten items exist when inactive ones are counted, but
		// with no network games listed none of them is active.
		App.Instance.OnServerUpdatedData();
		Assert.Equal(10, popup.GetComponentsInChildren<MoreGamesItem>(true).Length);
		Assert.Empty(popup.GetComponentsInChildren<MoreGamesItem>());
		Assert.Empty(PlayerLoop.Exceptions);
	}

	[Fact]
	public void StartSchedulesTheDailyRemindersOnceADayFromTheSecondDayOn()
	{
		DateTime now = DateTime.UtcNow;
		string log = Log(() => StartApp());

		// All notifications are cleared before the daily reminders are killed and posted again.
		Assert.True(log.IndexOf("LocalNotificationsPlugin.clear()") < log.IndexOf("killNotification(DAILY_REMINDER)"));
		List<DateTime> reminders = Posted(log, "postRandomizedNotification", NotificationType.DAILY_REMINDER);
		Assert.Equal(6, reminders.Count);
		// Six reminders, with reminder i due at now plus 2 + i days, so days 2 through 7.
		for (int i = 0; i < reminders.Count; i++) Near(now.AddDays(2 + i), reminders[i]);

		AppComponent notifications = App.GetComponent(typeof(LocalNotificationsComponent));
		// A second initialization on the same day posts no reminders. Once the stored
		// last-schedule time is a day old, all six are posted again.
		Assert.Empty(Posted(Log(notifications.initializeOnMainThread), "postRandomizedNotification", NotificationType.DAILY_REMINDER));
		PlayerPrefs.SetString("notifications_lastschedule", DateTime.UtcNow.AddDays(-1).ToString());
		Assert.Equal(6, Posted(Log(notifications.initializeOnMainThread), "postRandomizedNotification", NotificationType.DAILY_REMINDER).Count);
	}

	[Fact]
	public void TheClubReminderIsNeverDrawnBelowTheClubsLevel()
	{
		StartApp();
		string log = Log(() =>
		{
			for (int i = 0; i < 10; i++)
			{
				// Deleting the last-schedule key lets every call schedule afresh. Ten calls give
				// 10 × 6 = 60 draws, none of them the club reminder at the level StartApp leaves.
				PlayerPrefs.DeleteKey("notifications_lastschedule");
				ScheduleNotificationManager.scheduleLocalNotifications(NotificationType.DAILY_REMINDER);
			}
		});
		Assert.Equal(60, Posted(log, "postRandomizedNotification", NotificationType.DAILY_REMINDER).Count);
		Assert.DoesNotContain("HELP YOUR CLUB", log);
	}

	// A settings toggle as the scene wires it: each of its two buttons raises its click event and tells the PushNotifier.
	static GameObject[] NotificationToggle(NotificationType type)
	{
		GameObject toggle = Go(type + " toggle", null, false);
		ToggleableButton button = toggle.AddComponent<ToggleableButton>();
		toggle.AddComponent<PushNotifier>().PushType = type;
		GameObject[] buttons = new GameObject[2];
		for (int i = 0; i < 2; i++)
		{
			buttons[i] = Go(i == 0 ? "on" : "off", toggle.transform);
			buttons[i].AddComponent<UIButtonMessage>().functionName = "RaiseClicked";
			UIButtonMessage notify = buttons[i].AddComponent<UIButtonMessage>();
			notify.target = toggle;
			// Each button sends the opposite state: clicking the button shown while the type is on
			// sends NotifyOff, and the other sends NotifyOn.
			notify.functionName = i == 0 ? "NotifyOff" : "NotifyOn";
			Set(button, i == 0 ? "OnButton" : "OffButton", buttons[i].AddComponent<ButtonClickedEvent>());
		}
		Set(button, "followers", new ToggleableButton[0]);
		toggle.SetActive(true);
		PlayerLoop.RunFrame();
		// Returned as on, off. The tests read which of the two is active to learn the stored
		// state.
		return buttons;
	}

	[Fact]
	public void SettingsTogglesTurnANotificationTypeOffAndOnAndAnOffTypeIsNotScheduled()
	{
		StartApp();
		GameObject[] bonus = NotificationToggle(NotificationType.BONUS_CREDITS);
		Assert.True(bonus[0].activeSelf);
		Assert.False(bonus[1].activeSelf);

		// Clicking "on" stores 0 for the type and swaps which button is shown. From then on a
		// collected bonus posts no BONUS_CREDITS notification.
		bonus[0].SendMessage("OnClick");
		Assert.Equal(0, PlayerPrefs.GetInt("notifications_BONUS_CREDITS"));
		Assert.False(bonus[0].activeSelf);
		Assert.True(bonus[1].activeSelf);
		Assert.Empty(Posted(Log(LoginBonus.BonusCollected), "postNotification", NotificationType.BONUS_CREDITS));

		// NotificationType.None acts on every type. Its off button shows here because one type is
		// off, and clicking it turns all types on, so the bonus again posts its two notifications.
		GameObject[] all = NotificationToggle(NotificationType.None);
		Assert.True(all[1].activeSelf);
		all[1].SendMessage("OnClick");
		Assert.True(LocalNotificationsPlugin.AllOn());
		Assert.Equal(1, PlayerPrefs.GetInt("notifications_BONUS_CREDITS"));
		Assert.Equal(2, Posted(Log(LoginBonus.BonusCollected), "postNotification", NotificationType.BONUS_CREDITS).Count);

		// Its on button turns every type off: HAPPY_HOUR is stored as 0 too, and queuing all
		// notifications posts no daily reminder.
		all[0].SendMessage("OnClick");
		Assert.Equal(0, PlayerPrefs.GetInt("notifications_HAPPY_HOUR"));
		Assert.Empty(Posted(Log(() => ScheduleNotificationManager.QueueAllNotifications()), "postRandomizedNotification", NotificationType.DAILY_REMINDER));
		Assert.Empty(PlayerLoop.Exceptions);
	}

	[Fact]
	public void TheOutOfCreditsCountdownRunsUntilTheFullIntervalHasPassed()
	{
		StartApp();
		// Places the last collect so that last + interval − now is 3630 seconds, one hour and
		// thirty seconds. The timer therefore reads 1:00: and the out-of-credits group shows.
		App.Player.last_daily_credits = DateTime.UtcNow.AddSeconds(3630 - Economy.periodicIntervalSeconds);
		GameObject countdown = Go("countdown", null, false);
		BonusCollectCountdown timer = countdown.AddComponent<BonusCollectCountdown>();
		GameObject lobby = Go("return to lobby"), outOfCredits = Go("out of credits");
		UILabel label = Go("timer").AddComponent<UILabel>();
		Set(timer, "ReturnToLobbyGroup", lobby);
		Set(timer, "OOCGroup", outOfCredits);
		Set(timer, "timerLabel", label);
		countdown.SetActive(true);

		Assert.StartsWith("1:00:", label.text);
		Assert.True(outOfCredits.activeSelf);
		Assert.False(lobby.activeSelf);
		Assert.False(LoginBonus.GetCollectState());

		// Moved one second past the full interval, the bonus is ready. Within twenty frames the
		// groups swap and the collect state turns true.
		App.Player.last_daily_credits = DateTime.UtcNow.AddSeconds(-1 - Economy.periodicIntervalSeconds);
		PlayerLoop.RunFrames(20);
		Assert.True(lobby.activeSelf);
		Assert.False(outOfCredits.activeSelf);
		Assert.True(LoginBonus.GetCollectState());
	}

	[Fact]
	public void BonusWindowPaysTripleOnEveryFifthCollectAndTheHalfTimeKnobHalvesTheWait()
	{
		StartApp();
		// Four collects so far light four of the five pips. The last collect is half the interval
		// plus 90 seconds ago, which leaves interval/2 − 90 seconds, shown on the counter as
		// 1:58:.
		App.Player.bonuses_collected = 4;
		App.Player.last_daily_credits = DateTime.UtcNow.AddSeconds(-Economy.periodicIntervalSeconds / 2 - 90);
		GameObject go = Go("bonus window", null, false);
		GeneralBonusCollectWindow window = go.AddComponent<GeneralBonusCollectWindow>();
		GameObject[] pips = Enumerable.Range(0, 5).Select(i => Go("pip" + i)).ToArray();
		UILabel counter = Go("counter").AddComponent<UILabel>(), amount = Go("amount").AddComponent<UILabel>();
		Set(window, "pips", pips);
		Set(window, "counterLabel", counter);
		Set(window, "creditsAmountLabel", amount);
		Set(window, "megaBonusAmountLabel", Go("mega").AddComponent<UILabel>());
		go.SetActive(true);

		decimal credits = App.Player.credits;
		Assert.StartsWith("1:58:", counter.text);
		Assert.Equal(4, pips.Count(p => p.activeSelf));
		// Collecting before the wait is over pays nothing.
		window.CollectCredits();
		Assert.Equal(credits, App.Player.credits);

		// The half-time knob halves the wait, which has already passed, so the fifth collect is
		// ready. The window then shows five pips and three times the periodic bonus.
		PlayerPrefs.SetInt("player_half_bonus_time", 1);
		PlayerLoop.RunFrames(30);
		Assert.Equal((3 * Economy.periodicCreditBonus).ToString(), amount.text);
		Assert.Equal(5, pips.Count(p => p.activeSelf));
		DateTime now = DateTime.UtcNow;
		string log = Log(window.CollectCredits);
		Assert.Equal(credits + 3 * Economy.periodicCreditBonus, App.Player.credits);
		Assert.Equal(5, App.Player.bonuses_collected);
		// With the wait halved, the next BONUS_CREDITS notification is due at half the interval
		// plus five seconds.
		Near(now.AddSeconds(Economy.periodicIntervalSeconds / 2 + 5), Posted(log, "postNotification", NotificationType.BONUS_CREDITS)[0]);
		// A second collect right after pays nothing.
		window.CollectCredits();
		Assert.Equal(credits + 3 * Economy.periodicCreditBonus, App.Player.credits);
		DynamicCountdownLabel countdown = Go("countdown", null, false).AddComponent<DynamicCountdownLabel>();
		// timeToLookUp is set by reflection to value 0 of the private BindToDateTime enum.
		// Enum.ToObject builds the boxed enum value that the field needs.
		Set(countdown, "timeToLookUp", Enum.ToObject(typeof(DynamicCountdownLabel).GetNestedType("BindToDateTime", System.Reflection.BindingFlags.NonPublic), 0));
		Set(countdown, "timePrefix", "");
		UILabel timer = Go("timer").AddComponent<UILabel>();
		Set(countdown, "timerLabel", timer);
		countdown.gameObject.SetActive(true);
		PlayerLoop.RunFrame();
		Assert.StartsWith("1:59:", timer.text);

		PlayerLoop.RunFrames(30);
		// After the fifth collect the pips are cleared, and an immediate collect still pays
		// nothing.
		Assert.Equal(0, pips.Count(p => p.activeSelf));
		window.CollectCredits();
		Assert.Equal(credits + 3 * Economy.periodicCreditBonus, App.Player.credits);
		Assert.Empty(PlayerLoop.Exceptions);
	}

	[Fact]
	public void TheVipFridayGiftDueTodayShowsOnceTheDataIsReady()
	{
		// The gift's target date is the local time now, so it is due today.
		PlayerPrefs.SetString("player_scheduled_friday_gift", "{\"target_date\":\"" + DateTime.Now + "\",\"type\":\"NonBuyer\"}");
		StartApp(0);
		VIPGiftPopup popup = Window<VIPGiftPopup>(LobbyPopupRoot());
		foreach (string f in new[] { "giftAmountLabel", "vipAmountLabel", "totalAmountLabel", "vipDescLabel" }) Set(popup, f, Go(f).AddComponent<UILabel>());
		new GameObject("vip friday").AddComponent<VipRecognitionFriday>();

		PlayerLoop.RunSeconds(1);
		Assert.True(popup.gameObject.activeSelf);
		Assert.Empty(PlayerLoop.Exceptions);
	}
}
