using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Com.QuanoVan.Util.Events.GalviliaEvents;
using UnityEngine;
using Xunit;

public class FrameworkTests : EngineTest
{
	public class NoArgObserver : MonoBehaviour
	{
		public int count;
		void OnDataReady() { count++; }
	}

	public class Listener : MonoBehaviour
	{
		public List<string> log;
		public void Heard(IEventObject e) { log.Add(name + ":" + e.Type + "@" + e.Target.name); }
	}

	// A new launch: PlayerPrefs are read again from their file.
	static void Relaunch()
	{
		typeof(PlayerPrefs).GetField("prefs", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
	}

	static Player LoadedPlayer()
	{
		Relaunch();
		Player player = ScriptableObject.CreateInstance<Player>();
		player.Initialize();
		return player;
	}

	static FeatureLocker.LockedFeature Feature(string name, int level, bool purchase = false)
	{
		return new FeatureLocker.LockedFeature { featureName = name, unlockLevel = level, purchaseRequired = purchase };
	}

	static void Locker(params FeatureLocker.LockedFeature[] features)
	{
		new GameObject("WindowsManager").AddComponent<WindowsManager>();
		new GameObject("FeatureLocker").AddComponent<FeatureLocker>().featureList.AddRange(features);
	}

	// As Solitaire.expGainLevelUpStuff does when experience raises the level.
	static void LevelUp(int level)
	{
		App.Player.level = level;
		NotificationCenter.DefaultCenter.PostNotification(App.Instance, "OnLevelUp");
	}

	[Fact]
	public void NotificationsReachActiveObserversWithOrWithoutTheNotificationUntilRemovedOrDestroyed()
	{
		Observer withArg = new GameObject("withArg").AddComponent<Observer>();
		NoArgObserver noArg = new GameObject("noArg").AddComponent<NoArgObserver>();
		NotificationCenter.DefaultCenter.AddObserver(withArg, "OnDataReady");
		NotificationCenter.DefaultCenter.AddObserver(noArg, "OnDataReady");

		NotificationCenter.DefaultCenter.PostNotification(noArg, "OnDataReady", new Hashtable { { "pID", "pack" } });
		Assert.Equal(1, noArg.count);
		Assert.Equal(1, withArg.count);
		Assert.Same(noArg, withArg.last.sender);
		Assert.Equal("pack", withArg.last.data["pID"]);
		noArg.gameObject.SetActive(false);
		NotificationCenter.DefaultCenter.PostNotification(withArg, "OnDataReady");
		Assert.Equal(1, noArg.count);
		Assert.Equal(2, withArg.count);

		NotificationCenter.DefaultCenter.RemoveObserver(withArg, "OnDataReady");
		Object.Destroy(noArg.gameObject);
		PlayerLoop.RunFrame();
		Observer late = new GameObject("late").AddComponent<Observer>();
		NotificationCenter.DefaultCenter.AddObserver(late, "OnDataReady");
		NotificationCenter.DefaultCenter.PostNotification(late, "OnDataReady");
		Assert.Equal(2, withArg.count);
		Assert.Equal(1, noArg.count);
		Assert.Equal(1, late.count);
		Assert.Null(late.last.data);
		Assert.Empty(PlayerLoop.Exceptions);
	}

	[Fact]
	public void AQueuedWindowDestroyedBeforeItsTurnIsDroppedAndLaterWindowsStillShow()
	{
		PopupRoot();
		OtherWindowsManager queue = OtherWindowsManager.Instance;
		GameObject[] w = new[] { "a", "b", "c" }.Select(n => Go(n, queue.transform, false)).ToArray();
		queue.ShowWindow(w[0]);
		PlayerLoop.RunFrames(3);
		queue.ShowWindow(w[1]);
		Object.Destroy(w[1]);
		PlayerLoop.RunFrames(2);

		w[0].SetActive(false);
		queue.ShowWindow(w[2]);
		PlayerLoop.RunFrames(3);
		Assert.True(w[2].activeSelf);
		Assert.Empty(PlayerLoop.Exceptions);
	}

	[Fact]
	public void AWindowShownJustAfterAnotherClosesKeepsTheBackgroundDimmed()
	{
		PopupRoot();
		OtherWindowsManager queue = OtherWindowsManager.Instance;
		GameObject dim = (GameObject)typeof(OtherWindowsManager).GetField("backgroundFull", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(queue);
		GameObject[] w = new[] { "a", "b" }.Select(n => Go(n, queue.transform, false)).ToArray();
		foreach (GameObject x in w) x.AddComponent<QueuedWindow>().DarkenBackgroundType = WindowDarkenType.Full;
		PlayerLoop.RunSeconds(0.5f);
		queue.ShowWindow(w[0]);
		PlayerLoop.RunSeconds(0.5f);

		w[0].SetActive(false);
		PlayerLoop.RunFrame();
		queue.ShowWindow(w[1]);
		PlayerLoop.RunSeconds(0.5f);
		Assert.True(w[1].activeSelf);
		Assert.True(dim.activeSelf);
		Assert.Empty(PlayerLoop.Exceptions);
	}

	[Fact]
	public void ClickedEventsReachTheButtonsListenersByPriorityOrTheGlobalOnes()
	{
		OnClickDispatchEvent button = new GameObject("button").AddComponent<OnClickDispatchEvent>();
		Set(button, "eventName", "install");
		List<string> log = new List<string>();
		Listener[] l = new[] { "low", "high", "mid", "global" }.Select(n => new GameObject(n).AddComponent<Listener>()).ToArray();
		foreach (Listener x in l) x.log = log;
		l[0].AddEventListener("install", button.gameObject, l[0].Heard, 1);
		l[1].AddEventListener("install", button.gameObject, l[1].Heard, HandlerPriority.IMMEDIATE);
		l[2].AddEventListener("install", button.gameObject, l[2].Heard, 50);
		l[3].AddGlobalEventListener("install", l[3].Heard);

		button.SendMessage("OnClick");
		Assert.Equal(new[] { "high:install@button", "mid:install@button", "low:install@button" }, log);

		log.Clear();
		Set(button, "local", false);
		button.SendMessage("OnClick");
		Assert.Equal(new[] { "global:install@button" }, log);

		log.Clear();
		Set(button, "local", true);
		l[1].RemoveEventListener("install", button.gameObject, l[1].Heard);
		Object.Destroy(l[0]);
		PlayerLoop.RunFrame();
		button.SendMessage("OnClick");
		Assert.Equal(new[] { "mid:install@button" }, log);
		Assert.Empty(PlayerLoop.Exceptions);
	}

	[Fact]
	public void DeckDrawsEachCardOnceUntilResetAndWeightedDrawsFollowTheirWeights()
	{
		RandomSet deck = new RandomSet();
		deck.addIntRange(0, 51);
		List<int> first = new List<int>(), second = new List<int>();
		while (deck.remainingCount() > 0) first.Add(deck.roll());
		deck.reset();
		while (deck.remainingCount() > 0) second.Add(deck.roll());
		Assert.Equal(Enumerable.Range(0, 52), first.OrderBy(c => c));
		Assert.Equal(Enumerable.Range(0, 52), second.OrderBy(c => c));
		Assert.NotEqual(first, second);

		RandomSet weighted = new RandomSet();
		weighted.add(1, 3);
		weighted.add(2, 1);
		int ones = Enumerable.Range(0, 4000).Count(i => weighted.roll(false) == 1);
		Assert.InRange(ones, 2800, 3200);
		weighted.use(1);
		Assert.All(Enumerable.Range(0, 20), i => Assert.Equal(2, weighted.roll(false)));
	}

	[Fact]
	public void RandomPowerupsComeOnlyFromUnlockedKindsAndNeverRunOut()
	{
		StartApp();
		Locker(Feature("X RAY", 2), Feature("SHUFFLE", 2), Feature("ADDITIONAL FLIP", 2));
		Dictionary<string, int> before = new Dictionary<string, int>(App.Player.Properties.powerups);

		for (int i = 0; i < 40; i++) App.Player.Properties.gainRandomPowerup();

		Dictionary<string, int> gained = App.Player.Properties.powerups.ToDictionary(p => p.Key, p => p.Value - before.GetValueOrDefault(p.Key));
		Assert.True(gained["reveal"] > 0 && gained["pluck"] > 0);
		Assert.Equal(40, gained["reveal"] + gained["pluck"]);
		Assert.Empty(PlayerLoop.Exceptions);
	}

	[Fact]
	public void SavedHandComesBackAfterARelaunch()
	{
		SavedGame saved = new SavedGame();
		Assert.False(saved.MustResume);
		saved.SetDecimal("bet", 1234.56m);
		saved.SetInt("flipsLeft", 0);
		saved.SetBool("_usedFreeAce", true);
		saved.SetList("dealtStack", new List<int> { 51, 0, 13 });
		saved.SetList("playStack", new List<List<int>> { new List<int> { 7 }, new List<int>() });
		saved.MustResume = true;
		saved.SaveState();

		Relaunch();
		SavedGame loaded = new SavedGame();
		Assert.True(loaded.MustResume);
		Assert.Equal(1234.56m, loaded.GetDecimal("bet", 55));
		Assert.Equal(55m, loaded.GetDecimal("incentedBet", 55));
		Assert.Equal(0, loaded.GetInt("flipsLeft", 2));
		Assert.Equal(3, loaded.GetInt("gameMode", 3));
		Assert.True(loaded.GetBool("_usedFreeAce", false));
		Assert.True(loaded.GetBool("possibleMoveFound", true));
		Assert.Equal(new[] { 51, 0, 13 }, loaded.GetList("dealtStack").Cast<int>());
		Assert.Equal(new[] { 7 }, ((IList)loaded.GetList("playStack")[0]).Cast<int>());
		Assert.Empty((IList)loaded.GetList("playStack")[1]);
	}

	[Fact]
	public void FeaturesOpenAtTheirLevelAndPurchaseOnesOnlyForPurchasers()
	{
		StartApp();
		Locker(Feature("CLUBS", 5), Feature("BONUS BONUS", 1, true));
		EarnMoreBuyMoreManager manager = new GameObject("EarnMoreBuyMore").AddComponent<EarnMoreBuyMoreManager>();
		GameObject earnMore = new GameObject("EarnMore");
		Set(manager, "BuyMoreButton", new GameObject("BuyMore"));
		Set(manager, "EarnMoreButton", earnMore);
		PlayerLoop.RunFrame();
		Assert.False(UIClub.UserMeetsClubRequirements);
		Assert.False(earnMore.activeSelf);

		LevelUp(5);
		Assert.True(UIClub.UserMeetsClubRequirements);
		Assert.False(earnMore.activeSelf);

		LevelUp(6);
		Assert.True(earnMore.activeSelf);
		Assert.False(MoreGamesBonusManager.CanShowMoreGames);
		App.Player.TotalPurchase = 4.99f;
		Assert.True(MoreGamesBonusManager.CanShowMoreGames);
		Assert.Empty(PlayerLoop.Exceptions);
	}

	[Fact]
	public void PausingOrQuittingSavesThePlayerAndResumingShowsThePrestitial()
	{
		StartApp();
		App.Player.level = 3;
		int ads = App.Player.AdsCount;
		App.Player.AddCredits(1234);
		decimal credits = App.Player.credits;

		PlayerLoop.Pause(true);
		Assert.Equal(ads, App.Player.AdsCount);
		Assert.Equal(credits, LoadedPlayer().credits);

		PlayerLoop.Pause(false);
		Assert.Equal(ads + 1, App.Player.AdsCount);

		App.Player.AddCredits(1);
		PlayerLoop.Quit();
		Assert.Equal(credits + 1, LoadedPlayer().credits);
		Assert.Empty(PlayerLoop.Exceptions);
	}

	[Fact]
	public void TheGameSpeaksThePhonesLanguageUnlessTheSavedOneIsSet()
	{
		StartApp();
		GameObject go = Go("i18n", null, false);
		Localization localization = go.AddComponent<Localization>();
		ConstructorInfo text = typeof(TextAsset).GetConstructors(BindingFlags.NonPublic | BindingFlags.Instance)[0];
		localization.languages = new[] { "en", "fr", "pt-BR" }.Select(n => { TextAsset t = (TextAsset)text.Invoke(new object[] { new byte[0] }); t.name = n; return t; }).ToArray();
		go.AddComponent<SetLanguageFromOS>();
		CultureInfo phone = CultureInfo.CurrentCulture;
		CultureInfo.CurrentCulture = new CultureInfo("fr-FR");
		go.SetActive(true);
		PlayerLoop.RunFrame();
		string first = localization.currentLanguage;

		PlayerPrefs.SetString("i18n", "pt-BR");
		PlayerLoop.Pause(true);
		PlayerLoop.Pause(false);
		CultureInfo.CurrentCulture = phone;
		Assert.Equal("fr", first);
		Assert.Equal("pt-BR", localization.currentLanguage);
		Assert.Empty(PlayerLoop.Exceptions);
	}

	[Fact]
	public void AnInvitesDayCountSurvivesAChangeOfThePhonesLanguage()
	{
		StartApp();
		CultureInfo phone = CultureInfo.CurrentCulture;
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		SocialReceipt.Instance.inviteResult("{\"sms\":3,\"email\":4}");
		CultureInfo.CurrentCulture = new CultureInfo("en-US");
		int days = SocialReceipt.Instance.GetDaysSinceLastViral();
		CultureInfo.CurrentCulture = phone;
		Assert.Equal(0, days);
		Assert.Empty(PlayerLoop.Exceptions);
	}

	// Objects marked for Android (or Kindle) change only where the game runs on Android.
	[Theory]
	[InlineData("IPhonePlayer", true)]
	[InlineData("Android", false)]
	public void PlatformMarksHideObjectsOnlyOnTheirPlatform(string platform, bool shown)
	{
		System.Environment.SetEnvironmentVariable("SOLITAIRE_PLATFORM", platform);
		try
		{
			GameObject listed = Go("listed", null, false), hidden = Go("hidden", null, false);
			listed.AddComponent<DisableObjectOnPlatform>().platformsToDisable = new[] { DisableObjectOnPlatform.Platform.ANDROID };
			hidden.AddComponent<HideByPlatform>().hideOnAndroid = true;
			listed.SetActive(true);
			hidden.SetActive(true);
			PlayerLoop.RunFrame();
			Assert.Equal(shown, listed.activeSelf);
			Assert.Equal(shown, hidden.activeSelf);
		}
		finally { System.Environment.SetEnvironmentVariable("SOLITAIRE_PLATFORM", null); }
	}

	// The QA panel opens only on the company's own test devices; this machine is not one, so both spawners remove themselves.
	[Fact]
	public void TheQaPanelStaysClosedOnADeviceThatIsNotTheCompanys()
	{
		GameObject scripted = new GameObject("ScriptedDebugPanel");
		scripted.AddComponent<ScriptedDebugPanelInstantiator>();
		GameObject tweaks = new GameObject("DebugTweakPanel");
		tweaks.AddComponent<DebugTweakPanelInstantiator>();
		PlayerLoop.RunSeconds(3);
		Assert.False(scripted);
		Assert.False(tweaks);
		Assert.Empty(PlayerLoop.Exceptions);
	}
}
