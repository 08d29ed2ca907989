using System.Collections.Generic;
using System.Reflection;
using com.amazon.device.iap.cpt;
using UnityEngine;
using Xunit;

public class StoreTests : EngineTest
{
	GameObject failedWindow, storeWindow;
	Observer observer;
	UILabel vipLevel, vipPoints;

	void StartStore()
	{
		StartApp();

		// The scene: the main scene's ScreenRecognizer and the store prefab StoreRootOnDemand has instanced, opened.
		new GameObject("ScreenRecognizer").AddComponent<ScreenRecognizer>();
		GameObject onDemand = new GameObject("StoreRootOnDemand");
		onDemand.SetActive(false);
		StoreRootOnDemand._Instance = onDemand.AddComponent<StoreRootOnDemand>();
		GameObject store = new GameObject("Store");
		store.SetActive(false);
		StoreViewUI ui = store.AddComponent<StoreViewUI>();
		Set(ui, "statViewReplicator", store.AddComponent<StatViewReplicator>());
		Set(ui, "StoreCamera", Go("StoreCamera", store.transform).AddComponent<Camera>());
		storeWindow = Go("StoreWindow", store.transform);
		storeWindow.AddComponent<StoreWindow>();
		Set(ui, "storeWindow", storeWindow);
		failedWindow = Go("PurchaseFailed", store.transform, false);
		Set(ui, "purchaseFailedMessage", failedWindow);
		store.AddComponent<StoreWindowManager>();
		store.AddComponent<StoreController>();
		StoreTabs tabs = Go("Tabs", store.transform, false).AddComponent<StoreTabs>();
		tabs.tabContentsRoot = tabs.transform;
		Set(ui, "storeTabs", tabs);
		StoreReceiptQueue receipts = Go("Receipts", store.transform, false).AddComponent<StoreReceiptQueue>();
		Set(receipts, "queue", new List<ConsumableAmountPair>());
		Set(ui, "storeReceiptQueue", receipts);
		VipStatusWindow vip = Go("VipStatus", store.transform, false).AddComponent<VipStatusWindow>();
		Set(vip, "vipLevelLabel", vipLevel = Go("Level", vip.transform).AddComponent<UILabel>());
		Set(vip, "vipPointsLabel", vipPoints = Go("Points", vip.transform).AddComponent<UILabel>());
		Set(ui, "vipStatusWindow", vip);
		ScratchCard card = ui.scratchCard = Go("ScratchCard", store.transform, false).AddComponent<ScratchCard>();
		card.currencyEmitter = Go("Currency", card.transform).AddComponent<ParticleSystem>();
		card.confettiEmitter = Go("Confetti", card.transform).AddComponent<ParticleSystem>();
		card.cardBG = Go("Card", card.transform).AddComponent<UITexture>();
		card.uiTexture = Go("Scratch", card.transform).AddComponent<UITexture>();
		card.instantUpsellButton = Go("Upsell", card.transform);
		card.closeButtonLabel = Go("Close", card.transform).AddComponent<UILabel>();
		card.rewardLabel = Go("Reward", card.transform).AddComponent<UILabel>();
		card.prizeGroup = new GameObject[5];
		GameColorTheme theme = ScriptableObject.CreateInstance<GameColorTheme>();
		theme.ScratchLayerTexture = new Texture2D(2, 2);
		typeof(GameColorTheme).GetField("_currentGameColorTheme", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, theme);
		store.SetActive(true);

		observer = Observer.Of("OnStoreOpened", "OnPurchaseCompleted");
	}

	static void Buy(string sku)
	{
		BuyPackage button = new GameObject("BuyButton").AddComponent<BuyPackage>();
		button.packageToBuy = sku;
		button.SendMessage("OnClick");
	}

	// The store answers paid: the test, not the stand-in, answers the purchase listeners with a receipt for the sku.
	static void BuyPaid(string sku)
	{
		System.Action<PurchaseResponse>[] listeners = AmazonIapV2Impl.Instance.purchaseListeners.ToArray();
		AmazonIapV2Impl.Instance.purchaseListeners.Clear();
		Buy(sku);
		foreach (System.Action<PurchaseResponse> l in listeners)
			l(new PurchaseResponse { Status = "SUCCESSFUL", PurchaseReceipt = new com.amazon.device.iap.cpt.PurchaseReceipt { Sku = sku, ReceiptId = "receipt-" + sku } });
	}

	[Fact]
	public void AnUnpaidPurchaseShowsThePurchaseFailedWindowAndGivesNothing()
	{
		StartStore();
		decimal credits = App.Player.credits;

		Buy("vegas_solitaire_credits1");
		PlayerLoop.RunFrames(5);

		Assert.True(failedWindow.activeSelf);
		Assert.False(storeWindow.activeSelf);
		Assert.Contains("OnStoreOpened", observer.names);
		Assert.DoesNotContain("OnPurchaseCompleted", observer.names);
		Assert.Equal(credits, App.Player.credits);
		Assert.Equal(0f, App.Player.TotalPurchase);
		Assert.Empty(PlayerLoop.Exceptions);
	}

	[Fact]
	public void APaidCreditsPackageAddsItsCreditsAndTheFirstPurchaseVipBonus()
	{
		StartStore();
		decimal credits = App.Player.credits;

		BuyPaid("vegas_solitaire_credits1");

		Assert.Equal(credits + 1000 + 2000, App.Player.credits);
		Assert.Equal(1.99f, App.Player.TotalPurchase);
		Assert.Equal(180, App.Player.VipPonts);
		Assert.Contains("OnPurchaseCompleted", observer.names);
		Assert.Equal("1", vipLevel.text);
		Assert.Equal("+180", vipPoints.text);
		Assert.Empty(PlayerLoop.Exceptions);
	}

	[Fact]
	public void ALaterPurchaseEarnsVipPointsWithTheLevelBonusAndRaisesTheLevelShown()
	{
		StartStore();
		App.Player.TotalPurchase = 10f;
		App.Player.VipPonts = 2000;
		decimal credits = App.Player.credits;

		BuyPaid("vegas_solitaire_credits2");

		Assert.Equal(credits + 2500 + 250, App.Player.credits);
		Assert.Equal(2000 + 455 + 22, App.Player.VipPonts);
		Assert.Equal("3", vipLevel.text);
		Assert.Equal("+477", vipPoints.text);
		Assert.Empty(PlayerLoop.Exceptions);
	}

	[Fact]
	public void APaidFreeCardsPackageGoesToItsSpecialHandlerAndEarnsVipPointsOnly()
	{
		StartStore();
		GameObject specials = new GameObject("SpecialPurchaseManager");
		specials.AddComponent<BuyFreeCardsPurchaseHandler>();
		specials.AddComponent<SpecialPurchaseManager>();
		int freeCards = App.Player.Properties.freeCards;
		decimal credits = App.Player.credits;

		BuyPaid("vegas_solitaire_free_card2");

		Assert.Equal(freeCards + 15, App.Player.Properties.freeCards);
		Assert.Equal(credits, App.Player.credits);
		Assert.Equal(9.99f, App.Player.TotalPurchase);
		Assert.Equal(915, App.Player.VipPonts);
		Assert.Contains("OnPurchaseCompleted", observer.names);
		Assert.Empty(PlayerLoop.Exceptions);
	}

	[Theory]
	[InlineData("vegas_solitaire_credits3", Consumable.credits)]
	[InlineData("vegas_solitaire_keys1", Consumable.keys)]
	[InlineData("vegas_solitaire_powerups2", Consumable.powerups)]
	[InlineData("vegas_solitaire_powerspin4", Consumable.powerspins)]
	[InlineData("vegas_solitaire_eggs2", Consumable.eggs)]
	[InlineData("vegas_solitaire_bundle6", Consumable.bundles)]
	[InlineData("slots_bogo_coupon2", Consumable.coupons)]
	[InlineData("vegas_solitaire_chest1", Consumable.chest)]
	[InlineData("vegas_solitaire_free_card1", Consumable.special)]
	public void ThePackageTypeComesFromTheSku(string sku, Consumable type)
	{
		Assert.Equal(type, PurchasesHandler.DeterminePackageType(sku));
	}

	[Fact]
	public void BundlesGetNoFirstPurchaseBonusAndOtherKindsNoVip()
	{
		StartApp();
		App.Player.VipPonts = 750;
		PurchaseModel bundle = new PurchaseModel { PurchaseType = Consumable.bundles, Credits = 1000, SalePrice = 1.99f };
		PurchaseModel coupon = new PurchaseModel { PurchaseType = Consumable.coupons, Credits = 1000, SalePrice = 1.99f };

		VipHandler.Instance.ProcessPurchase(ref bundle);
		VipHandler.Instance.ProcessPurchase(ref coupon);

		Assert.Equal(100, bundle.VipAddedCredits);
		Assert.Equal(180 + 9, bundle.VipContribution);
		Assert.Equal(0, coupon.VipAddedCredits);
		Assert.False(coupon.VipApplied);
		Assert.Equal(750 + 189, App.Player.VipPonts);
	}
}
