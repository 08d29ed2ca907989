/*
 * Builds Solitaire table scenes in code and plays them through simulated taps, checking bets,
 * deals, scoring, powerups, pause and resume, undo, auto-completion and the card placement rules.
 * Fill walks a component's public and [SerializeField] fields up to MonoBehaviour and creates
 * child objects for the unset parts Part accepts, filling each array to five, down to a given
 * depth. Build uses Fill together with hand-placed stacks, a card prefab and a tagged camera, then
 * runs two seconds of frames. Tests move cards with Lay, tap them through the main camera with
 * Tap, and compare Layout strings made from getSuspendData.
 */
using System;
using System.Reflection;
using UnityEngine;
using Xunit;

// The table scene, as the table's scene holds it, and the player's taps on it.
public abstract class TableScene : EngineTest
{
	/// <summary>
	/// Set by Build; most helpers below need it.
	/// </summary>
	protected Solitaire table;

	// A scene object for each unset serialized part of c (arrays of five), as the scene's inspector holds them.
	static void Fill(Component c, int depth)
	{
		// Walks from the concrete type up to MonoBehaviour, which is excluded. DeclaredOnly makes
		// each type give only its own fields, so no field is visited twice.
		for (Type t = c.GetType(); t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				// Only fields the engine would serialize count: public ones, or ones marked
				// [SerializeField].
				if (!f.IsPublic && !f.IsDefined(typeof(SerializeField))) continue;
				Type e = f.FieldType.IsArray ? f.FieldType.GetElementType() : null;
				// Value-type arrays only get created with default elements. For part arrays, an
				// existing array keeps its length, even 0, and only its null slots are filled,
				// named after the field plus the index: a field labels gets labels0 to labels4.
				if (e != null && (e.IsValueType || Part(e)))
				{
					Array a = (Array)f.GetValue(c) ?? Array.CreateInstance(e, 5);
					for (int i = 0; i < a.Length && !e.IsValueType; i++) if (a.GetValue(i) == null) a.SetValue(Make(e, f.Name + i, c.transform, depth), i);
					f.SetValue(c, a);
				}
				else if (e != null && f.GetValue(c) == null) f.SetValue(c, Array.CreateInstance(e, 0));
				else if (Part(f.FieldType) && (f.GetValue(c) as UnityEngine.Object) == null) f.SetValue(c, Make(f.FieldType, f.Name, c.transform, depth));
			}
	}

	// A scene object holding a T with its parts, woken once they are in place.
	protected static T Filled<T>() where T : Component
	{
		GameObject go = new GameObject(typeof(T).Name);
		// Inactive during Fill, so T wakes once, after its parts exist.
		go.SetActive(false);
		T c = go.AddComponent<T>();
		Fill(c, 0);
		go.SetActive(true);
		return c;
	}

	// Engine and NGUI parts, and the game's labels and controls the table drives; other game parts stay unset.
	static readonly Type[] GameParts = { typeof(CountUpLabel), typeof(Betting), typeof(PersonalBestManager), typeof(iTweenMoveTo) };
	static bool Part(Type t)
	{
		// && binds tighter than ||: either a GameObject, or a non-abstract component that comes
		// from outside the game's assembly or is listed in GameParts.
		return t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t) && !t.IsAbstract
			&& (t.Assembly != typeof(Solitaire).Assembly || Array.IndexOf(GameParts, t) >= 0);
	}

	static object Make(Type t, string name, Transform parent, int depth)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		if (t == typeof(GameObject)) return go;
		Component k = go.AddComponent(t);
		// Depth counts down, so Fill(x, 1) also fills x's parts but leaves their own parts unset.
		if (depth > 0) Fill(k, depth - 1);
		return k;
	}

	CardStack Stack(GameObject cardTable, CardStack.Type type, float x, float y, CardStack on = null)
	{
		CardStack s = new GameObject(type.ToString()).AddComponent<CardStack>();
		s.type = type;
		// A play stack points at the hidden stack under it.
		s.onStack = on;
		s.transform.parent = cardTable.transform;
		s.transform.localPosition = new Vector3(x, y, 0);
		// A 100×140 box collider, the size Tap's offset assumes, so the stack can be hit.
		s.gameObject.AddComponent<BoxCollider>().size = new Vector3(100, 140, 0.01f);
		return s;
	}

	protected static GameObject CardPrefab()
	{
		GameObject card = new GameObject("card");
		PlayingCard pc = card.AddComponent<PlayingCard>();
		TweenPosition slide = card.AddComponent<TweenPosition>();
		slide.enabled = false;
		// A slide of 0.3 s, shorter than the 0.5 s Tap waits.
		slide.duration = 0.3f;
		pc.slideTween = slide;
		Fill(pc, 0);
		card.AddComponent<BoxCollider>().size = new Vector3(100, 140, 0.01f);
		// The prefab's collider starts disabled.
		card.collider.enabled = false;
		return card;
	}

	// The popup windows' root and queue (see PopupRoot), holding the powerups receipt.
	protected static ConnectionlessPopupManager Popups()
	{
		Transform root = PopupRoot();
		Receipt(root);
		return root.GetComponent<ConnectionlessPopupManager>();
	}

	// A popup window of type T among the popups, closed until the game opens it.
	protected static T Window<T>() where T : Component
	{
		// Needs the popup manager from Popups(), which Build creates; FindObjectOfType returns
		// null without it.
		T c = Window<T>(UnityEngine.Object.FindObjectOfType<ConnectionlessPopupManager>().transform);
		Fill(c, 0);
		return c;
	}

	// The table scene of the given type, loaded once the app runs: the table with its stacks, card prefab,
	// UI controller and labels; then frames until the app's data has reached it.
	protected Solitaire Build(Solitaire.GameType type)
	{
		// gameType is static, so it is set before the app and the table start.
		Solitaire.gameType = type;
		StartApp(0);
		new GameObject("layouts").AddComponent<UISavedLayoutsManager>();
		Filled<GameTypeManager>();
		new GameObject("sound").AddComponent<SoundManager>();
		new GameObject("screen").AddComponent<ScreenRecognizer>();
		Popups();
		Camera cam = new GameObject("camera").AddComponent<Camera>();
		// The tag lets Camera.main find it for Tap. The position and size frame the stacks, which
		// lie between x 0 and 900 and y 0 and 250.
		cam.gameObject.tag = "MainCamera";
		cam.transform.position = new Vector3(450, -100, -100);
		cam.orthographicSize = 600;

		table = new GameObject("Solitaire").AddComponent<Solitaire>();
		GameObject cardTable = new GameObject("cardTable");
		table.cardTable = cardTable;
		table.playingCardPrefab = CardPrefab();
		table.WinningsCollectButton = new GameObject("collect");
		table.WinningsCollectButton.AddComponent<BoxCollider>();
		table.drawStack = Stack(cardTable, CardStack.Type.DRAW_PILE, 0, 250);
		table.dealtStack = Stack(cardTable, CardStack.Type.DEALT_PILE, 150, 250);
		table.playerHandStack = Stack(cardTable, CardStack.Type.PLAYER_HAND, 0, 0);
		// The player's hand gets no taps, so they reach the stacks under it.
		table.playerHandStack.collider.enabled = false;
		table.hiddenStacks = new CardStack[7];
		table.playStacks = new CardStack[7];
		table.foundationStacks = new CardStack[4];
		// Hidden and play stacks of column i share the position (i × 150, 0); the stock and waste
		// are at y 250, and the foundations at x 450 to 900.
		for (int i = 0; i < 7; i++)
		{
			table.hiddenStacks[i] = Stack(cardTable, CardStack.Type.HIDDEN_STACK, i * 150, 0);
			table.playStacks[i] = Stack(cardTable, CardStack.Type.PLAY_STACK, i * 150, 0, table.hiddenStacks[i]);
		}
		for (int i = 0; i < 4; i++) table.foundationStacks[i] = Stack(cardTable, CardStack.Type.FOUNDATION, 450 + i * 150, 250);
		UIController ui = new GameObject("ui").AddComponent<UIController>();
		ui.gameController = table;
		table.uiController = ui;
		Fill(ui, 1);
		// The UI controller is filled before the table, both one level deep.
		Fill(table, 1);
		table.WinningsWindow.SetActive(false);
		table.bigWinWindow.SetActive(false);
		// Only the classic table gets a history popup.
		if (type == Solitaire.GameType.CLASSIC) Filled<ClassicHistoryPopUp>();
		PlayerLoop.RunSeconds(2);
		return table;
	}

	protected PlayingCard Card(int number)
	{
		// Searches inactive cards too; returns null when no card has that number.
		foreach (PlayingCard pc in table.cardTable.GetComponentsInChildren<PlayingCard>(true)) if (pc.card == number) return pc;
		return null;
	}

	// Puts the card of the given number on top of s, from wherever it lies.
	protected PlayingCard Lay(CardStack s, int number)
	{
		PlayingCard pc = Card(number);
		// Takes the card off its current stack, then lays it on s and rearranges s.
		pc.cardStack.removeCard(pc);
		s.addCard(pc);
		s.arrangeStack(true);
		return pc;
	}

	// A tap on the upper left of c (the part a card above it leaves free), as the player's finger would,
	// and time for the cards to slide.
	protected static void Tap(Component c)
	{
		// The card is 100×140, so its edges lie 50 and 70 from its centre; the offset (-35, 45)
		// hits 15 inside the left edge and 25 below the top.
		Input.mousePosition = Camera.main.WorldToScreenPoint(c.transform.position + new Vector3(-35, 45, 0));
		// The button is held for one frame and then released.
		Input.SetMouseButton(0, true);
		PlayerLoop.RunFrame();
		Input.SetMouseButton(0, false);
		// Half a second outlasts the prefab's 0.3 s slide.
		PlayerLoop.RunSeconds(0.5f);
	}

	// Where each card lies: the stock, the waste, then each column's hidden and face-up cards.
	protected string Layout()
	{
		string s = string.Join(",", table.drawStack.getSuspendData()) + "|" + string.Join(",", table.dealtStack.getSuspendData());
		// The format is stock|waste|hidden0/play0|…|hidden6/play6, so Split('|')[i + 2] is column
		// i and Split('/')[1] its face-up cards.
		for (int i = 0; i < 7; i++) s += "|" + string.Join(",", table.hiddenStacks[i].getSuspendData()) + "/" + string.Join(",", table.playStacks[i].getSuspendData());
		return s;
	}

	// Taps the stock until it is empty.
	protected void DrawOut()
	{
		while (table.drawStack.stackSize() > 0) Tap(table.drawStack.topCard());
	}
}

public class TableTests : TableScene
{
	[Fact]
	public void VegasHandTakesTheBetPaysAFoundationCardAndReturnsAnIllegalMove()
	{
		// Vegas table, here the SOLO game type.
		Build(Solitaire.GameType.SOLO);
		decimal credits = App.Player.credits;

		table.startGame();
		PlayerLoop.RunSeconds(2);

		// The 55 bet is taken. The columns hold 0 to 6 hidden cards plus one face-up card each,
		// with 24 left in the stock: 21 + 7 + 24 = 52.
		Assert.Equal(credits - 55, App.Player.credits);
		for (int i = 0; i < 7; i++)
		{
			Assert.Equal(i, table.hiddenStacks[i].stackSize());
			Assert.Equal(1, table.playStacks[i].stackSize());
		}
		Assert.Equal(24, table.drawStack.stackSize());

		// Card 0 is an ace (A♦=0 below) and goes to foundation 0 when tapped. Card 25 has no legal
		// move and stays on top of column 0. The 5 winnings show after the count-up.
		PlayingCard ace = Lay(table.playStacks[1], 0);
		Tap(ace);
		Assert.Same(table.foundationStacks[0], ace.cardStack);
		PlayingCard king = Lay(table.playStacks[0], 25);
		Tap(king);
		Assert.Same(king, table.playStacks[0].topCard());
		PlayerLoop.RunSeconds(4);
		Assert.Equal("5", table.winningsLabel.UiLabel.text);
		Assert.Empty(PlayerLoop.Exceptions);
	}

	[Fact]
	public void TappingTheEmptyStockTurnsTheWasteBackInOrderWhileAFlipIsLeft()
	{
		Build(Solitaire.GameType.SOLO);
		table.toggleGameMode();
		table.startGame();
		PlayerLoop.RunSeconds(2);
		Lay(table.playStacks[1], 0);
		// Recorded after Lay, which may have taken card 0 from the stock.
		var stock = table.drawStack.getSuspendData();

		DrawOut();
		Assert.Equal(stock.Count, table.dealtStack.stackSize());
		// A tap on the empty stock turns the waste back in its original order and uses a flip,
		// leaving 1.
		Tap(table.drawStack);
		Assert.Equal(stock, table.drawStack.getSuspendData());
		Assert.Equal(0, table.dealtStack.stackSize());
		Assert.Equal("1", table.FlipsLabel.text);

		DrawOut();
		Tap(table.drawStack);
		DrawOut();
		Assert.Equal(0, table.flipsLeft);
		// With no flips left the tap does nothing and the hand keeps playing.
		Tap(table.drawStack);
		Assert.Equal(0, table.drawStack.stackSize());
		Assert.Equal(stock.Count, table.dealtStack.stackSize());
		Assert.Equal(Solitaire.PlayState.PLAYING, table.playing);
		Assert.Empty(PlayerLoop.Exceptions);
	}

	[Fact]
	public void ClassicTableDealsWithoutABetScoresACardAPointAndRetriesTheSameDeck()
	{
		Build(Solitaire.GameType.CLASSIC);
		decimal credits = App.Player.credits;

		// Classic starts through bringUpBetting and takes no credits.
		table.bringUpBetting();
		PlayerLoop.RunSeconds(2);
		string deal = Layout();

		Assert.Equal(credits, App.Player.credits);
		Assert.Equal("1000", table.FlipsLabel.text);
		Tap(Lay(table.playStacks[1], 0));
		PlayerLoop.RunSeconds(2);
		Assert.Equal("1", table.winningsLabel.UiLabel.text);

		// After a cash-out, a retry deals the same layout card for card.
		table.cashOut();
		table.retryPreviousDeck();
		Assert.Equal(deal, Layout());
		Assert.Empty(PlayerLoop.Exceptions);
	}

	[Fact]
	public void DuelsTableBetsByLeagueScoresACardAPointAndMarksAQuitDuelAbandoned()
	{
		Build(Solitaire.GameType.DUELS);
		// The bronze bet is 100. One step right gives 10,000 with a silver frame; one step left
		// goes back to bronze before the deal.
		Assert.Equal("100", table.uiController.betMainLabel[0].text);
		table.rightDuelsBetButton();
		Assert.Equal("10,000", table.uiController.betMainLabel[0].text);
		Assert.Equal("frame_league_silver", table.duelsLeagueBetBorder[0].spriteName);
		table.leftDuelsBetButton();
		decimal credits = App.Player.credits;

		table.startGame();
		PlayerLoop.RunSeconds(2);
		// Takes 100 and offers 200 as the prize.
		Assert.Equal(credits - 100, App.Player.credits);
		Assert.Equal("200", table.prizeLabel.text);
		Assert.Equal("icon_league_bronze", table.duelsLeagueGameMedal.spriteName);
		Tap(Lay(table.playStacks[1], 0));
		PlayerLoop.RunSeconds(1);
		Assert.Equal("1", table.winningsDuelLabel.UiLabel.text);

		// Quitting mid-duel stores suspendDuels = 1.
		PlayerLoop.Quit();
		Assert.Equal(1, PlayerPrefs.GetInt("suspendDuels"));
		Assert.Empty(PlayerLoop.Exceptions);
	}

	// A Vegas hand dealt with the given powerups in hand.
	void DealWith(string powerup, int count)
	{
		Build(Solitaire.GameType.SOLO);
		// The count is set before the deal.
		App.Player.Properties.powerups[powerup] = count;
		table.startGame();
		PlayerLoop.RunSeconds(2);
	}

	[Fact]
	public void XRayPowerupCostsOneAndShowsAHiddenColumnForFiveSeconds()
	{
		DealWith("xray", 2);

		table.powerupXRay();
		// Uses one of two; counter 2 shows what is left.
		Assert.Equal(1, App.Player.Properties.getPowerupQuantity("xray"));
		Assert.Equal("1", table.PowerupCounts[2].text);
		// Exactly which column gets x-rayed is left open; the test finds it by its x-rayed top
		// card, with the back hidden, and after 5.5 s the back shows again.
		CardStack shown = Array.Find(table.hiddenStacks, s => s.stackSize() > 0 && s.topCard().getXRayed());
		Assert.NotNull(shown);
		Assert.False(shown.topCard().cardBackSprite.gameObject.activeSelf);
		PlayerLoop.RunSeconds(5.5f);
		Assert.True(shown.topCard().cardBackSprite.gameObject.activeSelf);
		Assert.Empty(PlayerLoop.Exceptions);
	}

	[Fact]
	public void FreeAcePowerupPaysAnAceOnAFoundationOnceAVegasHand()
	{
		DealWith("reveal", 2);

		table.powerupFreeAce();
		// An ace, face value 0, lands on foundation 0, and powerup button 0 is disabled after one
		// use.
		Assert.Equal(0, table.foundationStacks[0].topCard().faceValue);
		Assert.Equal(1, App.Player.Properties.getPowerupQuantity("reveal"));
		Assert.False(table.PowerupUIButtons[0].isEnabled);
		PlayerLoop.RunSeconds(4);
		Assert.Equal("5", table.winningsLabel.UiLabel.text);
	}

	[Fact]
	public void RevealAndPluckPowerupsActOnTheHiddenCardTappedNext()
	{
		DealWith("reveal", 1);
		App.Player.Properties.powerups["pluck"] = 1;
		// Card is used as the converter, turning the hidden card numbers of columns 6 and 5 into
		// their cards.
		PlayingCard revealed = table.hiddenStacks[6].getSuspendData().ConvertAll(Card)[0];
		PlayingCard plucked = table.hiddenStacks[5].getSuspendData().ConvertAll(Card)[0];

		table.powerupReveal();
		PlayerLoop.RunSeconds(0.5f);
		Tap(revealed);
		// Reveal turns the tapped hidden card face up and leaves it in place; pluck moves its
		// tapped card to the top of the waste. Both counts end at 0.
		Assert.True(revealed.getRevealed());
		Assert.Same(table.hiddenStacks[6], revealed.cardStack);
		table.powerupPluck();
		PlayerLoop.RunSeconds(0.5f);
		Tap(plucked);
		Assert.Same(plucked, table.dealtStack.topCard());
		Assert.Equal(0, App.Player.Properties.getPowerupQuantity("reveal") + App.Player.Properties.getPowerupQuantity("pluck"));
		Assert.Empty(PlayerLoop.Exceptions);
	}

	[Fact]
	public void ShufflePowerupDealsTheFaceDownCardsAnewAndLeavesTheFaceUpOnes()
	{
		DealWith("shuffle", 1);
		string before = Layout();

		table.powerupShuffle();
		string after = Layout();
		// The layout changes but holds the same cards, each column's face-up part is unchanged,
		// and the stock keeps 24.
		Assert.NotEqual(before, after);
		Assert.Equal(Sorted(before), Sorted(after));
		for (int i = 0; i < 7; i++) Assert.Equal(before.Split('|')[i + 2].Split('/')[1], after.Split('|')[i + 2].Split('/')[1]);
		Assert.Equal(24, table.drawStack.stackSize());
		Assert.Equal(0, App.Player.Properties.getPowerupQuantity("shuffle"));
	}

	static string Sorted(string layout)
	{
		// Splits on all three separators; empty stacks leave empty entries, which are dropped.
		string[] cards = layout.Split(new[] { ',', '|', '/' }, StringSplitOptions.RemoveEmptyEntries);
		Array.Sort(cards);
		return string.Join(",", cards);
	}

	[Fact]
	public void OneMoreFlipPowerupAddsAFlipOnceAHand()
	{
		DealWith("onemoreflip", 2);
		// This Vegas hand starts with no flips; two uses add only one, and one powerup is left.
		Assert.Equal(0, table.flipsLeft);

		table.powerupAddAFlip();
		table.powerupAddAFlip();
		Assert.Equal("1", table.FlipsLabel.text);
		Assert.Equal(1, App.Player.Properties.getPowerupQuantity("onemoreflip"));
	}

	[Fact]
	public void APowerupWithNoneLeftOffersMoreAndChangesNothing()
	{
		DealWith("xray", 0);
		string before = Layout();

		table.powerupXRay();
		// The buy-more offer shows and hides itself within 2.5 s; nothing is x-rayed or moved, and
		// the count stays 0.
		Assert.True(table.powerupsBuyMore.gameObject.activeSelf);
		Assert.DoesNotContain(table.hiddenStacks, s => s.stackSize() > 0 && s.topCard().getXRayed());
		Assert.Equal(0, App.Player.Properties.getPowerupQuantity("xray"));
		PlayerLoop.RunSeconds(2.5f);
		Assert.False(table.powerupsBuyMore.gameObject.activeSelf);
		Assert.Equal(before, Layout());
	}

	[Fact]
	public void AFreeCardPlaysTheNextCardOfTheShortestFoundation()
	{
		DealWith("reveal", 0);
		// Aces 0, 13, 26 and 39 go on foundations 0 to 3, and card 1 on foundation 0. Foundations
		// 1 to 3 each hold one card, and the free card plays 14 on foundation 1, the first of
		// them.
		for (int suit = 0; suit < 4; suit++) Lay(table.foundationStacks[suit], suit * 13);
		Lay(table.foundationStacks[0], 1);

		table.SendMessage("usedFreeCard");
		Assert.Equal(14, table.foundationStacks[1].topCard().card);
		Assert.Equal("9", table.freeCardsLabel.text);
		PlayerLoop.RunSeconds(4);
		Assert.Equal("30", table.winningsLabel.UiLabel.text);
	}

	[Fact]
	public void PausingAVegasHandSavesItAndComingBackResumesItFromTheSave()
	{
		Build(Solitaire.GameType.SOLO);
		table.toggleGameMode();
		table.startGame();
		PlayerLoop.RunSeconds(2);
		Tap(Lay(table.playStacks[1], 0));
		Tap(table.drawStack.topCard());
		// Foundation 0 is added because Layout leaves the foundations out.
		string layout = Layout() + "|" + string.Join(",", table.foundationStacks[0].getSuspendData());

		PlayerLoop.Pause(true);
		Assert.True(App.SavedGame.MustResume);
		Assert.Equal(Solitaire.PlayState.NOT, table.playing);
		// Emptying every stack shows that the resume rebuilds the table from the save and not from
		// what remains on screen.
		foreach (CardStack s in table.cardTable.GetComponentsInChildren<CardStack>(true)) s.clearStack();
		PlayerLoop.Pause(false);
		PlayerLoop.RunSeconds(4);

		Assert.Equal(layout, Layout() + "|" + string.Join(",", table.foundationStacks[0].getSuspendData()));
		Assert.Equal(Solitaire.PlayState.PLAYING, table.playing);
		// Mode 3, two flips and winnings of 5 all come back from the save, and the save is then no
		// longer pending.
		Assert.Equal(3, table.gameMode);
		Assert.Equal("2", table.FlipsLabel.text);
		Assert.Equal("5", table.winningsLabel.UiLabel.text);
		Assert.False(App.SavedGame.MustResume);
		Assert.Empty(PlayerLoop.Exceptions);
	}

	[Fact]
	public void UndoTakesBackTheLastMoveAndItsWinnings()
	{
		Build(Solitaire.GameType.SOLO);
		table.startGame();
		PlayerLoop.RunSeconds(2);
		PlayingCard ace = Lay(table.playStacks[1], 0);
		Tap(ace);
		Assert.True(table.undoButton.isEnabled);

		// Undo returns the ace to column 1, takes back its winnings to 0 and disables the button
		// again.
		table.undoLastMove();
		PlayerLoop.RunSeconds(4);
		Assert.Same(ace, table.playStacks[1].topCard());
		Assert.Equal(0, table.foundationStacks[0].stackSize());
		Assert.Equal(0m, decimal.Parse(table.winningsLabel.UiLabel.text));
		Assert.False(table.undoButton.isEnabled);
	}

	[Fact]
	public void BetStepsUpToTheLevelsLockAndNoFurtherThanTheCredits()
	{
		Build(Solitaire.GameType.SOLO);
		UILabel bet = table.uiController.betMainLabel[0];
		// At the starting level the bet runs from 55 to 220. Minus stays at the bottom, flyout 6
		// changes nothing, and plus stops at 220.
		Assert.Equal("55", bet.text);
		table.minusBetButton();
		Assert.Equal("55", bet.text);
		table.plusBetButton();
		Assert.Equal("220", bet.text);

		table.betFlyout6Selected();
		Assert.Equal("220", bet.text);
		table.plusBetButton();
		Assert.Equal("220", bet.text);
		table.minusBetButton();
		Assert.Equal("55", bet.text);

		// At level 7 flyout 5 gives 55, and two steps up give 341 with 31 shown in the details.
		App.Player.level = 7;
		table.betFlyout5Selected();
		Assert.Equal("55", bet.text);
		table.plusBetButton();
		table.plusBetButton();
		Assert.Equal("341", bet.text);
		Assert.Equal("31", table.uiController.betDetailsLabel.text);
	}

	// The last card on the foundations auto-completes the hand to a big win, the drum loop playing in between.
	[Fact]
	public void TheDrumLoopOfEachAutoCompletedHandStopsAtItsBigWin()
	{
		Build(Solitaire.GameType.SOLO);
		// The progress postcards and the level-up window are placed so the big win can go through
		// them.
		table.playerProgressWindow = ProgressTests.Postcards();
		Window<LevelUpWindow>();
		for (int hand = 0; hand < 2; hand++)
		{
			table.startGame();
			PlayerLoop.RunSeconds(2);
			// Card n goes to foundation n / 13: 0–12, 13–25, 26–38 and 39–49. Card 51 goes on
			// column 0, and tapping 50 on column 1 leaves only 51, which the hand auto-completes.
			for (int n = 0; n < 50; n++) Lay(table.foundationStacks[n / 13], n);
			Lay(table.playStacks[0], 51);
			Tap(Lay(table.playStacks[1], 50));
			PlayerLoop.RunSeconds(1);
			Assert.True(table.bigWinWindow.activeSelf);
			table.cashOutSolo();
			PlayerLoop.RunSeconds(3);
		}
		// After two hands no AudioSource is left.
		Assert.Empty(UnityEngine.Object.FindObjectsOfType(typeof(AudioSource)));
		Assert.Empty(PlayerLoop.Exceptions);
	}

	// The table scene holds no out-of-credits flow (OOCFlow), so none is shown.
	[Fact]
	public void AHandStartedWithTooFewCreditsForTheBetDealsNothingAndTakesNothing()
	{
		Build(Solitaire.GameType.SOLO);
		// Ten credits, below the 55 bet.
		App.Player.SetCredits(10);

		table.startGame();
		PlayerLoop.RunSeconds(2);
		Assert.Equal(10m, App.Player.credits);
		Assert.All(table.playStacks, s => Assert.Equal(0, s.stackSize()));
		Assert.Empty(PlayerLoop.Exceptions);
	}

	[Fact]
	public void TheTablesBonusButtonOpensOnceTheWaitTheHalfTimeKnobHalvesIsOver()
	{
		Build(Solitaire.GameType.SOLO);
		PlayerPrefs.SetInt("player_half_bonus_time", 1);
		// The last collect was half the interval plus 90 s ago; with the half-time setting on, the
		// bonus label reads BONUS.
		App.Player.last_daily_credits = System.DateTime.UtcNow.AddSeconds(-Economy.periodicIntervalSeconds / 2 - 90);

		table.uiController.OnDataReady();
		Assert.Equal(Localization.Localize("BONUS"), table.uiController.collectBonusLabel.text);
		Assert.Empty(PlayerLoop.Exceptions);
	}

	[Fact]
	public void CardsGoOnFoundationsUpBySuitFromTheAceAndOnColumnsDownByAlternatingColour()
	{
		GameObject prefab = CardPrefab();
		// Each call makes a fresh copy of the prefab with the given card number.
		Func<int, PlayingCard> card = n => { PlayingCard c = UnityEngine.Object.Instantiate(prefab).GetComponent<PlayingCard>(); c.card = n; return c; };
		Func<CardStack.Type, int[], CardStack> stack = (type, cards) =>
		{
			CardStack s = new GameObject().AddComponent<CardStack>();
			s.type = type;
			foreach (int n in cards) s.addCard(card(n));
			return s;
		};
		CardStack hidden = stack(CardStack.Type.HIDDEN_STACK, new[] { 30 });
		CardStack foundation = stack(CardStack.Type.FOUNDATION, new int[0]), onAce = stack(CardStack.Type.FOUNDATION, new[] { 0 });
		CardStack column = stack(CardStack.Type.PLAY_STACK, new[] { 19 }), empty = stack(CardStack.Type.PLAY_STACK, new int[0]), covering = stack(CardStack.Type.PLAY_STACK, new int[0]);
		// An empty column over an empty hidden stack takes a king (12) but not a queen (11); a
		// column over a hidden card takes no king.
		empty.onStack = stack(CardStack.Type.HIDDEN_STACK, new int[0]);
		covering.onStack = hidden;
		// (stack, card, allowed): A♦=0 2♦=1 3♦=2 2♥=27 7♣=19 6♦=5 6♠=44 5♦=4 K♦=12 Q♦=11
		var cases = new (CardStack, int, bool)[] {
			(foundation, 0, true), (foundation, 1, false), (onAce, 1, true), (onAce, 27, false), (onAce, 2, false),
			(column, 5, true), (column, 44, false), (column, 4, false),
			(empty, 12, true), (empty, 11, false), (covering, 12, false) };
		foreach (var (s, n, allowed) in cases)
		{
			Assert.Equal(allowed, s.canUserPlayCard(card(n)));
			Assert.Equal(allowed, s.canUserPlayStack(stack(CardStack.Type.PLAYER_HAND, new[] { n })));
		}
		// Even an ace with a 2 on it is not played onto a foundation as a two-card stack.
		Assert.False(foundation.canUserPlayStack(stack(CardStack.Type.PLAYER_HAND, new[] { 0, 1 })));
		// A run starting with 6♦ goes onto 7♣; an empty hand is never playable.
		Assert.True(column.canUserPlayStack(stack(CardStack.Type.PLAYER_HAND, new[] { 5, 43 })));
		Assert.False(column.canUserPlayStack(stack(CardStack.Type.PLAYER_HAND, new int[0])));
	}
}
