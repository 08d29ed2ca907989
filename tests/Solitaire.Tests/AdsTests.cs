/*
 * Runs the ad code through whole frames of the started app. It then checks three things: whether
 * the interstitial window is active, the player's ad count, and the last ad filter that ran. The
 * tests cover the out-of-credits flow closing the store, hand ends under default knobs,
 * server-sent knobs and a no-ads purchase, and an upsell with no rewarded video on offer. Each
 * test ends by checking that no frame threw.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class AdsTests : EngineTest
{
	static GameObject AdWindow(Transform root)
	{
		return Window<DelayedShowAds>(root).gameObject;
	}

	[Fact]
	public void ClosingTheStoreOutOfCreditsAsksForAnInterstitialAndGoesOnWhenNoneIsAvailable()
	{
		StartApp();
		GameObject window = AdWindow(BonusTests.LobbyPopupRoot());
		new GameObject("ooc").AddComponent<OOCFlow>();
		int ads = App.Player.AdsCount;

		OOCFlow.Show();
		NotificationCenter.DefaultCenter.PostNotification(null, "OnStoreClose");
		PlayerLoop.RunFrames(3);
		Assert.True(window.activeSelf);
		Assert.Equal(ads + 1, App.Player.AdsCount);
		Assert.Equal(ads + 1, PlayerPrefs.GetInt("player_ads_count"));
		PlayerLoop.RunSeconds(2f);
		Assert.False(window.activeSelf);
		Assert.False(OOCFlow.Showing);
		Assert.Empty(PlayerLoop.Exceptions);
	}

	// What Solitaire.checkAds does after a hand.
	static void EndOfHand(GameObject window)
	{
		// Each call counts as one finished hand: the window gets the main-loop context and is
		// asked to open, then half a second of frames passes before anything is read.
		window.GetComponent<DelayedShowAds>().SetContext(BelriNia.Enums.InterstitialContext.MAIN_LOOP);
		ConnectionlessPopupManager.EnableWindow<DelayedShowAds>(128, true);
		PlayerLoop.RunSeconds(0.5f);
	}

	[Fact]
	public void HandEndInterstitialsComeEveryNthHandAsTheKnobsSayAndNeverForNoAdsBuyers()
	{
		StartApp();
		GameObject window = AdWindow(BonusTests.LobbyPopupRoot());
		int ads = App.Player.AdsCount;
		// Traced over six hands with default knobs, the extra ads after each hand are 0, 0, 0, 0,
		// 1, 1. The first interstitial comes at the fifth hand, and the sixth hand adds none.
		Assert.Equal(new[] { 0, 0, 0, 0, 1, 1 }, Enumerable.Range(0, 6).Select(i => { EndOfHand(window); return App.Player.AdsCount - ads; }));

		// The knob sets two games between ads, and gamesPlayed is reset so the two hands below
		// start a fresh count. After them the filters all pass, yet the counted total stays at one
		// above the start.
		PlayerPrefs.SetString("ad_display", "{\"kindle_network_weights\":{\"chartboost\":0,\"applovin\":0},\"kindle_games_to_show\":2}");
		App.Instance.OnServerUpdatedData();
		AdsWrapper.gamesPlayed = 0;
		for (int i = 0; i < 2; i++) EndOfHand(window);
		Assert.StartsWith("All filters passed", AdsWrapper.LastFilterRan);
		Assert.Equal(ads + 1, App.Player.AdsCount);

		// Deleting the knob brings back the defaults. With no_ads set, the no-ads filter stops all
		// five hands, so no ad is counted and the window stays shut.
		PlayerPrefs.DeleteKey("ad_display");
		App.Instance.OnServerUpdatedData();
		App.Player.no_ads = 2;
		for (int i = 0; i < 5; i++) EndOfHand(window);
		Assert.Equal("NoAdsPurchasedFilter", AdsWrapper.LastFilterRan);
		Assert.Equal(ads + 1, App.Player.AdsCount);
		Assert.False(window.activeSelf);
		Assert.Empty(PlayerLoop.Exceptions);
	}

	[Fact]
	public void WithNoRewardedVideoTheUpsellOffersPurchasesAndWatchingGivesNoReward()
	{
		StartApp();
		GameObject upsell = Go("upsell", null, false);
		GameObject purchases = Go("purchases", upsell.transform);
		purchases.AddComponent<ScalePurchaseOnShow>();
		Set(upsell.AddComponent<Upsell>(), "EarnMoreVideosPrefab", Go("earn more videos"));
		upsell.SetActive(true);
		Assert.False(AdsWrapper.VideoRewardsAvailable());
		Assert.True(purchases.activeSelf);
		Assert.False(upsell.transform.Find("earn more videos(Clone)").gameObject.activeSelf);

		GameObject popup = Go("watch videos", BonusTests.LobbyPopupRoot());
		popup.AddComponent<WatchVideosPopupStandalone>();
		int rewards = 0;
		// The callback counts rewards. The click closes the popup and starts a video ad within a
		// second, but the callback never runs.
		AdsWrapper.RewardedVideosCallback = () => rewards++;
		Go("watch", popup.transform).AddComponent<WatchVideoButton>().SendMessage("OnClick");
		PlayerLoop.RunSeconds(1);
		Assert.False(popup.activeSelf);
		Assert.True(AdsWrapper.ShowingVideoAd);
		Assert.Equal(0, rewards);
		Assert.Empty(PlayerLoop.Exceptions);
	}
}
