/*
 * Runs the store's purchase flow in the engine. StartStore builds the store scene by hand: it
 * keeps the objects inactive while serialized fields are set through Set, then activates them so
 * the components wake with their references in place, and records the store events. Buy clicks a
 * BuyPackage button for a sku and gets no successful answer, so the test expects the failed
 * window. BuyPaid takes over the purchase listeners and answers each with a successful receipt.
 * The tests check credits, VIP points and the VIP window, the special handlers for free cards and
 * ad removal, the upsell list, package data, award receipts, sku types and VIP rules.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using com.amazon.device.iap.cpt;
using UnityEngine;
using Xunit;

public class StoreTests : EngineTest
{
	/// <summary>
	/// Filled in by StartStore and read by the assertions.
	/// </summary>
	GameObject failedWindow, storeWindow;
	Observer observer;
	UILabel vipLevel, vipPoints;
	/// <summary>
	/// The receipt queue; the award receipt test attaches its display to it.
	/// </summary>
	StoreReceiptQueue receipts;

	void StartStore()
	{
		StartApp();

		// The scene: the main scene's ScreenRecognizer and the store prefab StoreRootOnDemand has instanced, opened.
		new GameObject("ScreenRecognizer").AddComponent<ScreenRecognizer>();
		// Stays inactive, so the component does not wake; its static _Instance is assigned by
		// hand.
		GameObject onDemand = new GameObject("StoreRootOnDemand");
		onDemand.SetActive(false);
		StoreRootOnDemand._Instance = onDemand.AddComponent<StoreRootOnDemand>();
		GameObject store = new GameObject("Store");
		// Inactive until every reference below is set; activating it at the end wakes all its
		// components at once.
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
		receipts = Go("Receipts", store.transform, false).AddComponent<StoreReceiptQueue>();
		// The queue starts as an empty list.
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
		// Five empty prize slots.
		card.prizeGroup = new GameObject[5];
		GameColorTheme theme = ScriptableObject.CreateInstance<GameColorTheme>();
		theme.ScratchLayerTexture = new Texture2D(2, 2);
		// Writes GameColorTheme's private static current theme through reflection, so the scratch
		// card finds a 2×2 scratch texture.
		typeof(GameColorTheme).GetField("_currentGameColorTheme", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, theme);
		store.SetActive(true);

		// Records, in observer.names, which of the two events fire from here on.
		observer = Observer.Of("OnStoreOpened", "OnPurchaseCompleted");
	}

	static void Buy(string sku)
	{
		BuyPackage button = new GameObject("BuyButton").AddComponent<BuyPackage>();
		button.packageToBuy = sku;
		// The click runs the button's OnClick as a tap would.
		button.SendMessage("OnClick");
	}

	// The store answers paid: the test, not the stand-in, answers the purchase listeners with a receipt for the sku.
	static void BuyPaid(string sku)
	{
		// Listeners registered before the click are copied and removed, so whatever the purchase
		// call answers on its own reaches none of them.
		System.Action<PurchaseResponse>[] listeners = AmazonIapV2Impl.Instance.purchaseListeners.ToArray();
		AmazonIapV2Impl.Instance.purchaseListeners.Clear();
		Buy(sku);
		// Each saved listener then gets a successful receipt whose id is built from the sku, for
		// example receipt-vegas_solitaire_credits1.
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

		// The failed window opens in place of the store window, and nothing is credited or counted
		// toward total purchases.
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

		// 1000 package credits plus 2000 first-purchase bonus. The 1.99 price is recorded, and 180
		// VIP points show as "+180" at VIP level 1.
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
		// An earlier buyer: 10 spent and 2000 VIP points.
		App.Player.TotalPurchase = 10f;
		App.Player.VipPonts = 2000;
		decimal credits = App.Player.credits;

		BuyPaid("vegas_solitaire_credits2");

		// The expected numbers: 2500 credits plus 250, a tenth of them; 455 points plus 22, which
		// is 5% of 455 rounded down. 2477 points show as level 3.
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

		// The free card package adds 15 free cards and no credits, yet still records its 9.99
		// price and earns 915 VIP points.
		Assert.Equal(freeCards + 15, App.Player.Properties.freeCards);
		Assert.Equal(credits, App.Player.credits);
		Assert.Equal(9.99f, App.Player.TotalPurchase);
		Assert.Equal(915, App.Player.VipPonts);
		Assert.Contains("OnPurchaseCompleted", observer.names);
		Assert.Empty(PlayerLoop.Exceptions);
	}

	[Fact]
	public void TheUpsellShowsThreePackagesNearestTheLastPurchaseEvenAtTheTopOfTheList()
	{
		StartStore();
		// Starts inactive; shown() activates it to build the list.
		GameObject upsell = Go("ScaledUpsell", null, false);
		// The button template sits under an inactive object outside the upsell, so only the copies
		// the upsell makes are counted.
		StoreItemButton item = Go("StoreItemButton", Go("Prefabs", null, false).transform).AddComponent<StoreItemButton>();
		item.itemDisplay = Go("ItemDisplay", item.transform).AddComponent<ItemDisplay>();
		Set(item.itemDisplay, "itemValue", Go("Value", item.itemDisplay.transform).AddComponent<UILabel>());
		Set(item.itemDisplay, "itemSprites", new VariableGameBasedSprite[0]);
		Set(item.itemDisplay, "textures", new UITexture[0]);
		item.regPriceLabel = Go("RegPrice", item.transform).AddComponent<UILabel>();
		item.salePriceLabel = Go("SalePrice", item.transform).AddComponent<UILabel>();
		item.saleDisplayRoot = Go("Sale", item.transform).transform;
		item.bundleItemRoot = Go("Bundle", item.transform).transform;
		ScaledUpsell scaled = upsell.AddComponent<ScaledUpsell>();
		Set(scaled, "buttonPrefab", item);
		Set(scaled, "displayNode", Go("Grid", upsell.transform).AddComponent<UIGrid>());
		// Activates the upsell, reads the sale price of each button it made, then deactivates it
		// again so the next call builds the list anew.
		System.Func<string[]> shown = () =>
		{
			upsell.SetActive(true);
			string[] prices = upsell.GetComponentsInChildren<StoreItemButton>().Select(b => b.salePriceLabel.text).ToArray();
			upsell.SetActive(false);
			return prices;
		};

		// With no purchase yet the three offers start at 9.99. After credits6 they move up one
		// step, to 19.99, 49.99 and 99.99, and there are still three of them.
		Assert.Equal(new[] { "$9.99", "$19.99", "$49.99" }, shown());
		BuyPaid("vegas_solitaire_credits6");
		Assert.Equal(new[] { "$19.99", "$49.99", "$99.99" }, shown());
		Assert.Empty(PlayerLoop.Exceptions);
	}

	[Fact]
	public void PackageWindowsShowTheAmountsAndPricesThePackagesHold()
	{
		StartApp();
		OOCWhaleRewardWindow whale = Window<OOCWhaleRewardWindow>(null);
		UILabel whaleCredits = Go("Credits", whale.transform).AddComponent<UILabel>();
		Set(whale, "creditsLabel", whaleCredits);
		FacebookLoginPopup login = Window<FacebookLoginPopup>(null);
		UILabel loginCredits = Go("Credits", login.transform).AddComponent<UILabel>();
		Set(login, "creditsAmountLabel", loginCredits);
		whale.gameObject.SetActive(true);
		login.gameObject.SetActive(true);

		// The whale window shows +1000 and the login popup +500. Package index 1 of credits holds
		// 2500 credits, a sale price of 4.99 and a regular price of 6.99.
		Assert.Equal("+1000", whaleCredits.text);
		Assert.Equal("+500", loginCredits.text);
		Assert.Equal(2500, PackagesManager.GetCreditsAmountByIndex("credits", 1));
		Assert.Equal(4.99f, PackagesManager.GetSalePriceByIndex("credits", 1));
		Assert.Equal(6.99f, PackagesManager.GetPriceByIndex("credits", 1));
	}

	[Fact]
	public void TheRemoveAdsButtonShowsUntilAPaidNoAdsPurchaseThenHidesAndAdsStayOff()
	{
		StartStore();
		GameObject specials = new GameObject("SpecialPurchaseManager");
		specials.AddComponent<RemoveAdsPurchasedHandler>();
		specials.AddComponent<SpecialPurchaseManager>();
		// The message popup is hung on StoreViewUI.Instance, so the thank-you text lands in a
		// label the test can read.
		GeneralStoreMessagePopup message = Go("Message", storeWindow.transform.parent, false).AddComponent<GeneralStoreMessagePopup>();
		UILabel text = Go("Text", message.transform).AddComponent<UILabel>();
		Set(message, "messageLabel", text);
		Set(message, "buttonOk", Go("Ok", message.transform));
		Set(message, "buttonClose", Go("Close", message.transform));
		Set(StoreViewUI.Instance, "MessagePopup", message);
		GameObject button = new GameObject("NoAdsButton");
		button.AddComponent<NoAdsButton>();

		// Clicking before any purchase leaves the button shown and interstitial ads on.
		button.SendMessage("OnClick");
		PlayerLoop.RunFrames(5);
		Assert.True(button.activeSelf);
		Assert.True(AdsWrapper.InterstitialAdsEnabled());

		// The sku comes from the config key noAdsUpgrade rather than a literal.
		BuyPaid(App.Config.Key("noAdsUpgrade"));
		Assert.False(button.activeSelf);
		Assert.False(AdsWrapper.InterstitialAdsEnabled());
		Assert.Equal("remove_ads_thank_you", text.text);
		Assert.Empty(PlayerLoop.Exceptions);
	}

	[Fact]
	public void APlainStartShowsTheCreditsKeysAndPowerupsCountersAndAServerAwardsReceipt()
	{
		StartStore();
		new GameObject("UISavedLayoutsManager").AddComponent<UISavedLayoutsManager>();
		// The HUD's counters, one for each currency.
		List<GameObject> counters = new List<GameObject>();
		// One counter for each of three currencies, each built inactive, given its UI parts, then
		// activated; each must still be active after the frames below.
		foreach (VariableGameBasedSprite.VariableSpriteType currency in new[] { VariableGameBasedSprite.VariableSpriteType.credits, VariableGameBasedSprite.VariableSpriteType.keys, VariableGameBasedSprite.VariableSpriteType.powerups })
		{
			CurrencyStatView view = Go(currency.ToString(), null, false).AddComponent<CurrencyStatView>();
			view.currency = currency;
			view.showMoreButton = false;
			// Trough sprite, tick-up label and currency icon, set as one UISetup value.
			Set(view, "UI", new CurrencyStatView.UISetup { trough = Go("Trough", view.transform).AddComponent<UISprite>(), tickLabel = Go("Label", view.transform).AddComponent<TickUpLabel>(), currencySprite = Go("Icon", view.transform).AddComponent<VariableGameBasedSprite>() });
			view.gameObject.SetActive(true);
			counters.Add(view.gameObject);
		}

		// The store's receipt display, and the award receipt window among the popups.
		StoreReceiptDisplay display = Go("ReceiptDisplay", receipts.transform.parent, false).AddComponent<StoreReceiptDisplay>();
		ItemDisplay item = Go("Item", display.transform).AddComponent<ItemDisplay>();
		UISprite icon = Go("Icon", item.transform).AddComponent<UISprite>();
		Set(item, "itemValue", Go("Value", item.transform).AddComponent<UILabel>());
		Set(item, "itemSprites", new[] { icon.gameObject.AddComponent<VariableGameBasedSprite>() });
		Set(item, "textures", new UITexture[0]);
		Set(display, "itemDisplay", item);
		Set(display, "collectButton", Go("Collect", display.transform).AddComponent<UIButton>());
		Set(display, "receiptTitle", Go("Title", display.transform).AddComponent<UILabel>());
		Set(receipts, "storeReceiptDisplay", display);
		// Puts the award receipt window among the popups.
		Window<StoreReceiptTrigger>(PopupRoot());
		ServerHandler.Awards.Add(new Award { id = "store-award", kind = "credits", amount = 500 });
		// Queues the awards list from index 0.
		StoreReceiptTrigger.QueueStoreReceipt(ServerHandler.Awards, 0); // as AwardController does with the server's awards
		PlayerLoop.RunFrames(5);

		Assert.All(counters, counter => Assert.True(counter.activeSelf));
		Assert.True(display.gameObject.activeSelf);
		// The icon takes the sprite name credits_4 for this 500-credit award.
		Assert.Equal("credits_4", icon.spriteName);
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
		// Cases: a free card sku maps to special, and a slots_bogo_coupon sku maps to coupons.
		Assert.Equal(type, PurchasesHandler.DeterminePackageType(sku));
	}

	[Fact]
	public void BundlesGetNoFirstPurchaseBonusAndOtherKindsNoVip()
	{
		StartApp();
		// 750 VIP points before both purchases.
		App.Player.VipPonts = 750;
		PurchaseModel bundle = new PurchaseModel { PurchaseType = Consumable.bundles, Credits = 1000, SalePrice = 1.99f };
		PurchaseModel coupon = new PurchaseModel { PurchaseType = Consumable.coupons, Credits = 1000, SalePrice = 1.99f };

		VipHandler.Instance.ProcessPurchase(ref bundle);
		VipHandler.Instance.ProcessPurchase(ref coupon);

		// The bundle gets 100 bonus credits, a tenth of its 1000, and contributes 180 + 9 points.
		// The coupon gets nothing and is not marked VIP-applied, so the player's points rise by
		// the bundle's 189 only.
		Assert.Equal(100, bundle.VipAddedCredits);
		Assert.Equal(180 + 9, bundle.VipContribution);
		Assert.Equal(0, coupon.VipAddedCredits);
		Assert.False(coupon.VipApplied);
		Assert.Equal(750 + 189, App.Player.VipPonts);
	}
}
