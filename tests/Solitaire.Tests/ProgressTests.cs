/*
 * Plays table scenes through the player loop to check how experience, level-ups, coin stacks,
 * postcard maps and level-locked powerups change the player's credits, level, experience and
 * powerups. Tests build a table or start the app, add the windows they need, lay and tap cards,
 * then run frames with PlayerLoop.RunSeconds so tweens finish before asserting. Each test ends by
 * checking that the loop raised no exceptions.
 */
using UnityEngine;
using Xunit;

public class ProgressTests : TableScene
{
	// The scene object a coin stack tells when its first coin arrives.
	public class CoinReceiver : MonoBehaviour
	{
		public int told;
		/// <summary>
		/// Private and called nowhere here, so the coin stack reaches it by name. The count lets
		/// the test check that it comes exactly once.
		/// </summary>
		void FirstCoinHasReachedDestination() { told++; }
	}

	// The postcards popup: two maps of twenty steps, the last one holding the present; the walker's
	// tween moves it on a step at a time.
	internal static PlayerProgressPopup Postcards()
	{
		PlayerProgressPopup popup = Window<PlayerProgressPopup>();
		TweenPosition walk = popup.characterNode.AddComponent<TweenPosition>();
		walk.eventReceiver = popup.gameObject;
		walk.callWhenFinished = "StartProgress";
		popup.avatarAtlas.spriteList.Add(new UIAtlas.Sprite());
		popup.presentTP = popup.presentGroup.AddComponent<TweenPosition>();
		popup.presentGroup.SetActive(false);
		for (int m = 0; m < 2; m++)
		{
			PlayerProgressMap map = new GameObject("map" + m).AddComponent<PlayerProgressMap>();
			for (int n = 0; n < 20; n++)
			{
				PlayerProgressNode node = Filled<PlayerProgressNode>();
				node.transform.parent = map.transform;
				map.mapNodes.Add(node);
			}
			map.mapNodes[19].nodeState = PlayerProgressNode.NodeState.PRESENT;
			popup.progressMapList.Add(map);
		}
		return popup;
	}

	[Fact]
	public void ExperienceFromACollectedHandRaisesTheLevelRestartsTheBarAndPaysTheRewardOnce()
	{
		Build(Solitaire.GameType.SOLO);
		LevelUpWindow window = Window<LevelUpWindow>();
		Observer levelUps = Observer.Of("OnLevelUp");
		new GameObject("duels").AddComponent<DuelsResultsManager>().enabled = false;
		LevelGroupUpdater bar = Filled<LevelGroupUpdater>();
		// Set so that the hand's experience crosses into level 2 with 45 left over, the number the
		// bar then shows as a share of Economy.xpNeeded.
		App.Player.experience = 190;
		table.startGame();
		PlayerLoop.RunSeconds(2);
		Tap(Lay(table.playStacks[1], 0));
		// Read after the tap, so the later + 5 counts only what cash-out and the level-up pay.
		decimal credits = App.Player.credits;

		table.cashOutSolo();
		PlayerLoop.RunSeconds(1);
		Assert.True(table.WinningsWindow.activeSelf);
		table.applyAfterWinnings();
		PlayerLoop.RunSeconds(2);
		Assert.Equal(2, App.Player.level);
		Assert.Equal(45m, App.Player.experience);
		Assert.Equal(credits + 5, App.Player.credits);
		Assert.Equal(1, levelUps.count);
		Assert.True(window.gameObject.activeSelf);
		Assert.Equal("2", window.levelLabel.text);
		Assert.Equal("2", table.uiController.levelLabel.text);
		Assert.Equal(string.Format("{0:F2}%", 45f / Economy.xpNeeded * 100), bar.playerExp.text);

		// The window's coin stack cashes out: the reward is paid; each coin reaches the target and is removed, the first
		// telling the receiver.
		int powerups = App.Player.Properties.getPowerupTotalQuantity();
		GeneralCoinStackManager coins = Go("coins", window.transform).AddComponent<GeneralCoinStackManager>();
		GeneralCoinStack stack = Go("stack", coins.transform).AddComponent<GeneralCoinStack>();
		stack.coinPrefab = new GameObject("coin").AddComponent<UISprite>().gameObject;
		stack.cashOutTarget = Go("target", window.transform).transform;
		coins.coinStacks = new[] { stack };
		CoinReceiver receiver = new GameObject("receiver").AddComponent<CoinReceiver>();
		coins.SendCoinReachedEventTo = receiver.gameObject;
		// Plays 50 coins: the 50 credits and 3 powerups land once the animation ends within the
		// four seconds run, and no coin sprite is left under the stack.
		coins.PlayStackAnimation(50);
		PlayerLoop.RunSeconds(4);
		Assert.Equal(credits + 5 + 50, App.Player.credits);
		Assert.Equal(powerups + 3, App.Player.Properties.getPowerupTotalQuantity());
		Assert.Empty(stack.GetComponentsInChildren<UISprite>());
		Assert.Equal(1, receiver.told);

		// Closed, the window takes no part when a store receipt's coins are collected.
		window.gameObject.SetActive(false);
		ItemViewCoins receipt = new GameObject("receipt").AddComponent<ItemViewCoins>();
		receipt.GetComponent<GeneralCoinStackManager>().coinStacks = new GeneralCoinStack[0];
		// A receipt with no stacks; with the window inactive, credits and powerups stay where the
		// coin stack left them.
		receipt.PlayerCollected();
		Assert.Equal(credits + 5 + 50, App.Player.credits);
		Assert.Equal(powerups + 3, App.Player.Properties.getPowerupTotalQuantity());
		Assert.Empty(PlayerLoop.Exceptions);
	}

	[Fact]
	public void ABigWinPaysTheDeckOnceAndMovesThePostcardOn()
	{
		Build(Solitaire.GameType.SOLO);
		table.playerProgressWindow = Postcards();
		table.startGame();
		PlayerLoop.RunSeconds(2);
		decimal credits = App.Player.credits;
		// Cards 0 to 12, 13 to 25, 26 to 38 and 39 to 49 go to the four foundations, 50 cards in
		// all, because the n < 50 bound cuts the last stack short. Card 51 waits on a play stack.
		for (int s = 0; s < 4; s++)
			for (int n = s * 13; n < s * 13 + 13 && n < 50; n++) Lay(table.foundationStacks[s], n);
		Lay(table.playStacks[0], 51);

		Tap(Lay(table.playStacks[1], 50));
		// Tapping card 50 finishes the deck, and all 52 cards at 5 each, 260 in total, are paid at
		// once. Cash-out must add nothing more.
		Assert.Equal(credits + 52 * 5, App.Player.credits);
		PlayerLoop.RunSeconds(1);
		Assert.True(table.bigWinWindow.activeSelf);
		table.cashOutSolo();
		PlayerLoop.RunSeconds(3);
		Assert.Equal(credits + 52 * 5, App.Player.credits);
		Assert.Equal(165m, App.Player.experience);
		Assert.Equal(1, PlayerProgress.getLocationProgress("standard").locationRewards[0].progress);
		Assert.Contains("\"p\":1,", PlayerPrefs.GetString("PlayerProgress"));
		Assert.Empty(PlayerLoop.Exceptions);
	}

	[Fact]
	public void AFinishedPostcardShowsItsPresentNextTimeAndCollectingPaysIt()
	{
		StartApp();
		Popups();
		LocationProgress standard = PlayerProgress.getLocationProgress("standard");
		standard.setForLevelUp();
		PlayerProgressPopup postcards = Postcards();

		// Progress reaches 15 after three seconds; the reward is ready, but its present stays
		// hidden while the popup remains open.
		postcards.addProgress(1, 150);
		PlayerLoop.RunSeconds(3);
		Assert.Equal(15, standard.locationRewards[0].progress);
		Assert.Same(standard.locationRewards[0], standard.getReadyReward());
		Assert.False(postcards.presentGroup.activeSelf);

		postcards.gameObject.SetActive(false);
		// Closing and reopening the popup is what shows the present and clears the ready reward.
		postcards.gameObject.SetActive(true);
		PlayerLoop.RunSeconds(1);
		Assert.True(postcards.presentGroup.activeSelf);
		Assert.Null(standard.getReadyReward());
		int freeCards = App.Player.Properties.freeCards, powerups = App.Player.Properties.getPowerupTotalQuantity();
		postcards.SendMessage("CollectPresent");
		// == binds tighter than ^, so this holds when exactly one of the two grows: either 10 free
		// cards or 25 powerups, not both.
		Assert.True(App.Player.Properties.freeCards == freeCards + 10 ^ App.Player.Properties.getPowerupTotalQuantity() == powerups + 25);
		Assert.False(postcards.presentGroup.activeSelf);
		Assert.Empty(PlayerLoop.Exceptions);
	}

	[Fact]
	public void APowerupLockedBelowItsLevelIsNeverDrawnAndIsDrawnOnceTheLevelIsReached()
	{
		Build(Solitaire.GameType.SOLO);
		Window<LevelUpWindow>();
		FeatureLocker locker = Filled<FeatureLocker>();
		// Names 1 to 4 are locked until level 2 and name 0 is left open. With powerups cleared,
		// all 20 of the first grant land on reveal.
		for (int i = 1; i < 5; i++) locker.featureList.Add(new FeatureLocker.LockedFeature { featureName = Solitaire.POWERUPS_FEATURE_NAMES[i], unlockLevel = 2 });
		App.Player.Properties.powerups.Clear();

		Solitaire.AddPowerups(20, false, 128, false);
		Assert.Equal(20, App.Player.Properties.getPowerupQuantity("reveal"));
		table.expGainLevelUpStuff(200);
		Assert.Equal(2, App.Player.level);
		Solitaire.AddPowerups(40, false, 128, false);
		// At level 2 the others are open, so the 40 more no longer all go to reveal.
		Assert.NotEqual(60, App.Player.Properties.getPowerupQuantity("reveal"));
		Assert.Empty(PlayerLoop.Exceptions);
	}
}
