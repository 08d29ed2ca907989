/*
 * Runs a Klondike-style solitaire table in Unity for three game types: SOLO, with credit bets and
 * a payout per foundation card; DUELS, where a bet is settled against an opponent's score and
 * time; and CLASSIC, with no bet, a replayable saved deck and timed play. Start registers
 * notification observers, builds the 52 card objects once and parks them in the draw stack.
 * startGame charges the bet, deals (sometimes from a fixed deck) and sets playing to PLAYING.
 * Update then routes mouse and touch input through interactionBegan, interactionMove and
 * interactionEnd, and each of these ends by recomputing winnings in calculateWinnings.
 * calculateWinnings also drives auto-complete and the big-win path, after which cashOut,
 * collectWinnings and applyAfterWinnings pay out and grant experience, and clearGame puts every
 * card back in the draw stack. A SOLO game in progress is written to App.SavedGame on pause or
 * quit and rebuilt by resumeGame.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Com.QuanoVan.Util.Events.GalviliaEvents;
using com.pririto.advagame;
using BelriNia.Models;
using MiniJSON;
using UnityEngine;
using pririto.plugins;
using BelriNia.Rest;
using com.pririto.api;
using pririto.Connections.CustomSerializer;
using pririto.Connections;

/// <summary>
/// MonoBehaviour that owns all table state; other code reaches the scene copy through the static
/// Instance property, and several static members (gameType, the force-win counters, the powerup
/// tables) outlive any single instance.
/// </summary>
public class Solitaire : MonoBehaviour
{
	#region Variables
	public GameObject cardTable;
	public GameObject playingCardPrefab;
	public CardStack drawStack;
	public CardStack dealtStack;
	public CardStack[] hiddenStacks;
	public CardStack[] playStacks;
	public CardStack[] foundationStacks;
	public CardStack playerHandStack;
	public GameObject foundationStacksVFX;
	
	/// <summary>
	/// Index order here is shared by every POWERUPS_* and POWERUP_* array below and by
	/// powerupsUsed, so a new entry must be added at the same position in all of them.
	/// </summary>
	public enum POWERUPS {FREEACE, PLUCK, XRAY, SHUFFLE, ONEMOREFLIP}
	public static string[] POWERUPS_FEATURE_NAMES = new string[]{"FREE ACE", "PLUCK A CARD", "X RAY", "SHUFFLE", "ADDITIONAL FLIP"};
	public static string[] POWERUPS_SPRITES_NAMES = new string[]{"icon_reveal01", "icon_pluck01", "icon_xray01", "icon_shuffle01", "icon_flip01"};
	public static string[] POWERUPS_LOCALIZE = new string[]{"Free_Ace", "Pluck", "X-ray", "Shuffle", "one_more_flip"};
	/// <summary>
	/// Inventory keys in App.Player.Properties.powerups; index 0 is "reveal", the stock used both
	/// by powerupReveal and by powerupFreeAce.
	/// </summary>
	public static string[] POWERUP_NAMES = new string[]{"reveal","pluck","xray","shuffle","onemoreflip"};
	/// <summary>
	/// Relative weights for the gachapon and AddPowerups rolls; with all five unlocked, each gets
	/// 20 of 100, so each is equally likely.
	/// </summary>
	public static int[] POWERUP_WEIGHTS = new int[]{20,20,20,20,20};
	/// <summary>
	/// Per-game use caps checked against powerupsUsed; the FREEACE cap of 4 is shared by reveal and
	/// free ace, because both count into powerupsUsed[0].
	/// </summary>
	public static int[] POWERUP_USE_LIMITS = new int[]{4,100,100,100,1};
	/// <summary>
	/// Fractions of the clamped credit base used for SOLO bet setpoints 1 to 6 in calcBetAmounts;
	/// setpoint 0 is fixed at 55.
	/// </summary>
	public static decimal[] BET_PERCENTAGES = new decimal[]{0.02m, 0.05m, 0.15m, 0.35m, 0.60m, 1.00m};
	public UIButton undoButton;

	public GameObject flipsRemainingIndicator;
	public GameObject powerupFlipGlow;
	public GameObject outOfFlipsIndicator;

	/// <summary>
	/// Store package id that oneMoreFlipPurchased compares against before granting a flip.
	/// </summary>
	public static string FLIP_PACKAGE_KEY = "vegas_solitaire_moreflip1";
	/// <summary>
	/// PlayerPrefs key holding the CLASSIC deal order as a JSON list of card numbers, so
	/// retryPreviousDeck can redeal the same game.
	/// </summary>
	public static string CLASSIC_DECK_KEY = "classic_deck_saved";
	public static float WHALE_AMOUNT = 90f;
	
	public UIButton dealButton;
	public UIController uiController;
	public CountUpLabel winningsLabel;
	public CountUpLabel bigWinLabel;
	public CountUpLabel bigWinXPLabel;
	public UILabel bigWinClassicTimeLabel;
	public UILabel bigWinClassicExpLabel;
	public UILabel flipRemainingLabel;
	public UILabel betLabel;
	
	public GameObject[] gameModeThreeCard;
	public GameObject[] gameModeOneCard;
	
	public GameObject bigWinWindow;
	
	public PlayerProgressPopup playerProgressWindow;
	
	public GameObject[] foundationPoints;
	public UILabel[] foundationPointLabels;
	
	public GameObject betTip;
	public GameObject doubleBetTip;
	
	public GameObject BottomTimer;
	public UILabel gameTimerLabelBottomBar;
	
	public GameObject BuyMoreFlipPackageButton;
	public UILabel FlipsLabel;
	
	public DropDownButtonList optionsButtonDropDown;
	
	public GameObject WinningsWindow;
	public GameObject WinningsCollectButton;
	public CountUpLabel WinningsAmountLabel;
	public CountUpLabel WinningsExpLabel;
	
	public iTweenMoveTo chipMoveTo;
	public iTweenMoveTo starMoveTo;
	public GameObject starGlowEffect;

	[SerializeField]
	private GameObject goalReachedGroup;
	[SerializeField]
	private GameObject noGoalReachedGroup;
	[SerializeField]
	private CountUpLabel goalReachedBonusExpLabel;
	[SerializeField]
	private iTweenMoveTo goalReachedBonusExpStar;
	private int goalReachedExpBonus;
	[SerializeField]
	private GameObject goalReachedBigWinGroup;
	
	public GameObject DropdownBackground;
	public GameObject QuitButton;
	
	public GameObject GiftMessage;
	
	public GameObject BottomBarWinnings;
	public GameObject BottomBarBetting;
	
	public GameObject PowerupGroup;
	public UILabel[] PowerupCounts;
	public GameObject[] PowerupActiveSprites;
	public GameObject[] PowerupInactiveSprites;
	public UIButton[] PowerupUIButtons;
	public GameObject[] PowerupBG;
	
	public GameObject BetGroup;
	public GameObject BetGroupSolo;
	public GameObject DealButton;
	public UIButton BetButton;
	public GameObject GameModeButton;
	public UIRoot uiRoot;
	public SolitaireTreasureScript TreasureScript;
	
	public GameObject OneMoreFlipMessage;
	public GameObject FreeAceMessage;
	public GameObject XrayMessage;
	public GameObject ShuffleMessage;
	public GameObject PluckMessage;
	public GameObject RevealMessage;
	
	public GameObject OneMoreFlipEffect;


	public UILabel powerupsRemainingLabel;
	public UIButton powerupsHelpButton;
	public UIButton powerupsBuyMore;
	

	public GameObject PowerupUnlockWindow;
	
	public GameObject[] PowerupButtons;
	[SerializeField]
	private GameObject[] PowerupStoreButtons;


	public GameObject personalBestScoresPlate;
	public PersonalBestManager personalBestManager;
	
	/// <summary>
	/// NOT is betting or idle, PLAYING accepts input, and AUTO_COMPLETE means calculateWinnings is
	/// feeding the remaining cards to the foundations through getFreeCard.
	/// </summary>
	public enum PlayState {NOT, PLAYING, AUTO_COMPLETE}

	/// <summary>
	/// Extra experience fraction applied in experienceFromSpent; within this class it is only set
	/// when restoring a suspended game.
	/// </summary>
	private decimal betBonusMulti;

	[SerializeField]private GameObject xpMultiplierGroup;
	[SerializeField]private UILabel xpMultiplierLabel;

	#endregion
	
	/// <summary>
	/// Order in which a tapped card is offered to stacks: foundations first, then play stacks from
	/// right to left; built in setupAutoPlayOrder.
	/// </summary>
	private CardStack[] autoPlayStacks;
	public TweenPosition topBar;
 	public GameObject topBarInGame;
	private bool bigwin = false;
	public PlayState playing = PlayState.NOT;
	/// <summary>
	/// Pool of the card numbers 0 to 51 that random deals roll from; reset before each deal.
	/// </summary>
	private RandomSet deck = new RandomSet();
	/// <summary>
	/// The 52 card objects, created in createDeck so that cards[n].card == n; deals index this list
	/// by card number.
	/// </summary>
	private List<PlayingCard> cards = new List<PlayingCard>();
	
	/// <summary>
	/// Current stake in credits; SOLO setpoints are multiples of 11, so bet/11 is the whole-credit
	/// value of one foundation card.
	/// </summary>
	private decimal bet;
	/// <summary>
	/// Running score: the foundation card count, multiplied by bet/11 in SOLO; lastWinnings holds
	/// the value the labels last counted up to.
	/// </summary>
	private decimal winnings;
	private decimal lastWinnings;
	
	private float lastGameStartTime;
	private float xrayPowerupTime = -1;
	private int gameTimeRecorded = 0;
	/// <summary>
	/// Remaining times the dealt pile can be turned back into the draw pile; dealGame sets it to
	/// gameMode-1 (2 for three-card draw, 0 for one-card) or 1000 in CLASSIC.
	/// </summary>
	public int flipsLeft = 2;
	/// <summary>
	/// Cards drawn per tap, either 3 or 1; toggleGameMode switches between them.
	/// </summary>
	public int gameMode = 3;
	
	/// <summary>
	/// Seconds before updateDisplay runs after a move, giving the coin animation time; OnDataReady
	/// sets it to 0 outside SOLO.
	/// </summary>
	float countUpCashPayoutDelay = 2.5f;
	
	[HideInInspector]
	public League.Type duelsLeagueType;

	private decimal incentedBet;
	private bool showBigWinIncentive;
	private decimal incentedWin;
	
	/// <summary>
	/// Undo works in two stages: makeUndoSnapshot records state at every press, and setUndoBuffer
	/// commits that snapshot only when a move really happens; snapshotFlipsLeft and undoFlipsLeft
	/// follow the same two stages for flips.
	/// </summary>
	private bool canUndo = false;
	private int snapshotFlipsLeft;
	private int undoFlipsLeft;
	
	/// <summary>
	/// Position of bet in betSetpoints (SOLO) or betSetpointsDuels (DUELS); the bet buttons keep
	/// the two in step.
	/// </summary>
	private int betIndex;
	decimal[] betSetpoints = new decimal[7];
	List<decimal> betSetpointsDuels = new List<decimal>();
	/// <summary>
	/// Score needed to reach the current rank goal, always rank_goal * 2; set in updateRankDisplay.
	/// </summary>
	private decimal rankGoalThreshold;
	decimal[] bigBetXPMultiplier = { (decimal)0f, (decimal)0.05f, (decimal)0.15f, (decimal)0.25f, (decimal).5f, (decimal).75f, (decimal)1f };	

	/// <summary>
	/// Fixed deal orders used by dealForceWin; fixedDeckRoll hands out entries from the front in
	/// sequence.
	/// </summary>
	private int[] fixedDeck = new int[] {  0, 33, 15, 20, 18, 13, 50, 46, 29,  4, 45,  8, 51, 48, 21, // 1 - 15
											47,  7, 31, 26, 44, 17, 40, 35,  5, 22, 25, 36, 38, 34, 32, // 16 - 30
											23, 10, 43, 16, 37, 42, 27, 28, 14,  1, 12, 30,  2, 39,  9, // 31 - 45
											49, 11, 41,  3,  6, 24, 19  // 46 - 52
											};

	private int[] fixedDeck2 = new int[]{24, 49, 3, 39, 22, 48, 31, 11, 41, 21, 23, 5, 35, 17, 27, 29, 4, 34, 43, 30, 8, 32, 46, 2, 7, 33, 44, 36, 18, 12, 50, 16, 10, 15, 26, 6, 14, 9, 38, 37, 20, 28, 45, 42, 51, 1, 13, 40, 47, 0, 25, 19};
											
											
	private int[] fixedDeck3 = new int[]{39, 45, 9, 41, 22, 31, 32, 14, 12, 46, 43, 1, 36, 37, 50, 18, 47, 21, 20, 23, 34, 7, 10, 40, 5, 51, 15, 27, 26, 25, 28, 16, 48, 35, 3, 44, 4, 6, 8, 29, 11, 19, 24, 17, 33, 38, 49, 13, 0, 42, 2, 30  };
	/// <summary>
	/// Count of entries already taken from the chosen fixed deck; 52 means the deck is used up.
	/// </summary>
	private int fixedDeckPos;
	
	private bool dealtForceWin = false;
	
	private bool usedPowerupsThisGame = false;
	/// <summary>
	/// Per-game use counts indexed like POWERUPS, compared with POWERUP_USE_LIMITS and cleared in
	/// resetPowerups.
	/// </summary>
	private int[] powerupsUsed = new int[5];
	private bool possibleMoveFound = false;
	
	public GameObject outOfFlipTip;
	public UILabel outOfFlipCountLabel;
	public GameObject freeAceTip;
	public UILabel freeAceCountLabel;
	
	public UILabel freeCardsLabel;
	
	public UILabel prizeLabel;

	public CountUpLabel winningsDuelLabel;
	
	public UILabel gameTimerDuelLabel;
	public UILabel gameTimerClassicLabel;
	public UILabel bestTimeClassicLabel;
	
	public GameObject retryButton;
	
	public GameObject finishGameSolo;
	public GameObject finishGameDuels;
	bool tipPlayed = false;
	public bool playerWentToHelpshift = false;
	private int gamesPlayed = 0;
	bool showingStore = false;
	public bool init;
	private bool isBetting;
	public enum GameType {SOLO, DUELS, CLASSIC}
	
	/// <summary>
	/// Static so the choice made before the scene loads is still there when Start passes it to
	/// GameTypeManager.
	/// </summary>
	public static GameType gameType = GameType.SOLO;
	public static bool allowDuelsReturn = false;

	public static bool hasShownUpdateProfile = false;
	
	public UISprite[] duelsLeagueBetBorder;
	public UILabel duelsLeagueBetLabel;
	public UnityEngine.Color[] duelsLeagueBetLabelColor;
	public UISprite duelsLeagueGameMedal;
	
	private bool _allowForceWin = false;
	private bool _usedFreeAce = false;

	private bool revealPowerupMode = false;
	private bool pluckPowerupMode = false;
	
	/// <summary>
	/// Toggled by HackConsolationAward; when set, drawCards ends the game with a bet refund as soon
	/// as the draw pile empties outside CLASSIC.
	/// </summary>
	private static bool hackedConsolationAward = false;
	
	private static bool giftPlayed = false;

	public static bool HackedConsolation
	{
		get
		{
			return hackedConsolationAward;
		}
	}

	private static bool hasShownAdsPopup = false;
	public static bool hasWatchedAd = false;
	public static int initialPlayerLevel = 0;
	private bool goalWindowOpen;

	private static Solitaire instance;

	/// <summary>
	/// Lazily looks up the scene's Solitaire the first time it is read and caches it; returns null
	/// when none exists, which the static helpers check for.
	/// </summary>
	public static Solitaire Instance
	{
		get
		{
			if(instance == null)
			{
				instance = FindObjectOfType(typeof(Solitaire)) as Solitaire;
			}
			return instance;
		}
	}

	/// <summary>
	/// Observers are added by name, so each notification name must match a method on this class,
	/// such as OnServerUpdate or OnStoreOpened.
	/// </summary>
	void Awake()
	{
		NotificationCenter.DefaultCenter.AddObserver(this, SolitaireApp.EVENT_ON_DATA_LOADED);
		NotificationCenter.DefaultCenter.AddObserver(this, "OnServerUpdate");
		NotificationCenter.DefaultCenter.AddObserver(this, "UpdatePlayerStats");
		NotificationCenter.DefaultCenter.AddObserver(this, "OnStoreOpened");
		NotificationCenter.DefaultCenter.AddObserver(this, "OnStoreClose");
		NotificationCenter.DefaultCenter.AddObserver(this, "OnPurchaseComplete");
		NotificationCenter.DefaultCenter.AddObserver(this, "OnPurchaseFailed");
		this.AddEventListener("RaiseOnLayoutChanged", UISavedLayoutsManager.Instance.gameObject, new Action<IEventObject>(DelayedRearrage), 1);
	}

	private void OnDestroy()
	{
		this.RemoveEventListener("RaiseOnLayoutChanged", UISavedLayoutsManager.Instance.gameObject, new Action<EventObject>(DelayedRearrage));
	}

	void DelayedRearrage(IEventObject obj)
	{
		// Delayed due to being unsure when orientation will force scaling.
		Invoke("rearrangeStacks", .1f);
	}

	// Use this for initialization
	void Start()
	{
		// force dropdown window into position if it isnt
		Vector3 scale = new Vector3(DropdownBackground.transform.localScale.x,287,DropdownBackground.transform.localScale.z);
		// Only the y scale is forced to 287; x and z keep their values.
		DropdownBackground.transform.localScale = scale;
		QuitButton.SetActive(false);
		
		// Configures the scene for the static gameType before the coroutine deals, because
		// initialize and later calls read the layout this sets up.
		MonoSingleton<GameTypeManager>.Instance.initBasedOnGameType(gameType);
		StartCoroutine("initialize");
	}
	
	/// <summary>
	/// Coroutine that waits a few frames between steps so the layout and card objects exist before
	/// stacks are positioned and filled.
	/// </summary>
	IEnumerator initialize()
	{		
		tipPlayed = false;

		toggleGameMode();

		// Yield for layout and add decks
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		// createDeck must run before setupAutoPlayOrder and clearGame, because clearGame fills the
		// draw stack from the cards list.
		createDeck();
		setupAutoPlayOrder();
		clearGame();
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		
		updateGameTimer(true);
		
		LoadingDialogPlugin.hide();
		
		PlayerProgress.init();
		// A saved CLASSIC deal from an earlier session enables the retry button at once.
		if ((gameType == GameType.CLASSIC)&&(hasSavedClassicDeck()))
		{
			NGUITools.SetActive(retryButton, true);
		}

		if ((gameType == GameType.SOLO) && !App.Player.Properties.HasEnteredVegas)
		{
			App.Player.Properties.HasEnteredVegas = true;
			App.Player.Properties.Save();
			uiController.showVegasWelome();
		}
		MonoSingleton<ScreenRecognizer>.Instance.SetPreferredOrientation();

		// Shows the bet button unless the welcome screen takes over.
		backFromBetting();
	}

	/// <summary>
	/// Handles the data-loaded notification; the first time, bet is still 0, so SOLO picks a bet
	/// near 10% of credits and other types drop the payout delay to 0.
	/// </summary>
	private void OnDataReady()
	{		
		if(bet == 0)
		{
			if (gameType == GameType.SOLO){
				countUpCashPayoutDelay = 2.5f;
				calcBetAmounts();
				SetTenPercentBet();
			}else{
				countUpCashPayoutDelay = 0;
			}
		}
		// Runs again even after the first-time branch so the setpoints match the current credits.
		calcBetAmounts();
		updateDisplay();

		initialPlayerLevel = App.Player.level;

		Invoke("UpdateFromServer", 0.1f);
		if(App.Player.level < 7 && !giftPlayed) 
		{
			ConnectionlessPopupManager.EnableWindow<SecretGiftTeaser>(128, true);
			giftPlayed = true;
		}
		if(!init)
		{
			// Runs once per instance, because the init flag is set right after.
			updateRankDisplay();
			init = true;
		}
		// A SOLO game left suspended is resumed after a short delay; DUELS instead reports an
		// abandoned game and clears the flag that suspendGame set.
		if (App.SavedGame.MustResume && (gameType == GameType.SOLO))
		{
			Invoke("resumeGame", 0.1f);
		}
		else if (PlayerPrefs.HasKey("suspendDuels") && (gameType == GameType.DUELS))
		{
			ConnectionlessPopupManager.GetWindow<ErrorPopup>().showErrorPopup(ErrorPopup.Duels_Error.ABANDON_LAST_GAME);
			PlayerPrefs.DeleteKey("suspendDuels");
		}	
	}

	private void UpdatePlayerStats()
	{
		updateDisplay();
	}
	
	private void UpdateFromServer()
	{
	}
	
	private void OnServerUpdate()
	{
		Debug.Log("Solitaire.cs :: OnServerUpdate. Updated from the server, decide what to do." );
		updateDisplay();
	}

	void OnStoreOpened()
	{
		showingStore = true;
	}

	void OnStoreClose()
	{
		showingStore = false;
	}
	
	void OnPurchaseComplete()
	{
		// don't return to duels if you go buy stuff when bankrupt.
		allowDuelsReturn = false;
	}
	
	void OnPurchaseFailed()
	{
		allowDuelsReturn = false;
	}

	/// <summary>
	/// Gives the goal reward as experience for spending recommendBet, cut to 22.7% when that would
	/// exceed one level's need; for example 1000 against xpNeeded 500 becomes (int)(1000 * 0.227) =
	/// 227.
	/// </summary>
	int GetExpFromRecommendedBet(decimal recommendBet)
	{
		int r = experienceFromSpent(recommendBet);
		if (r > Economy.xpNeeded)
		{
			r = (int)((float)r * 0.227f);
		}
		return r;
	}

	/// <summary>
	/// Raises rank_goal to the bet recommended for the best score, but never lowers it.
	/// </summary>
	void UpdateRankGoal()
	{
		decimal reccomendBet = GetRecomendedBet(App.Player.Properties.highScores[0]);
		if (reccomendBet >= App.Player.Properties.rank_goal)
		{
			App.Player.Properties.rank_goal = reccomendBet;
			App.Player.SaveState();
		}
	}

	/// <summary>
	/// Returns the first setpoint whose double is above highScore; for example, with setpoints 55
	/// and 396 and a high score of 500, 110 is not above 500 but 792 is, so 396. Past the top
	/// setpoint the goal grows with the score: half the score plus the top setpoint.
	/// </summary>
	private decimal GetRecomendedBet(decimal highScore)
	{
		decimal reccomendBet = betSetpoints[0];
		for (int i = 0; i < betSetpoints.Length; i++)
		{
			if (betSetpoints[i] * 2 > highScore)
			{
				reccomendBet = betSetpoints[i];
				return reccomendBet;
			}
		}
		// With positive setpoints, falling out of the loop means highScore is at least twice the
		// last setpoint, so this branch always applies there.
		if (highScore >= betSetpoints[betSetpoints.Length - 1])
		{
			reccomendBet = (highScore / 2) + betSetpoints[betSetpoints.Length - 1];
		}
		Debug.Log("recommendBet for new rank_goal is " + reccomendBet);
		return reccomendBet;
	}

	/// <summary>
	/// Keeps rank_goal usable (a value of 1 or less becomes the first setpoint), raises it once the
	/// best score has reached twice the goal, caps it, and shows the threshold.
	/// </summary>
	void updateRankDisplay()
	{
		if (App.Player.Properties.rank_goal <= 1)
		{
			App.Player.Properties.rank_goal = betSetpoints[0];
		}
		if (App.Player.Properties.highScores.Length > 0)
		{
			if (App.Player.Properties.rank_goal * 2 <= App.Player.Properties.highScores[0])
			{
				UpdateRankGoal();
			}
		}
		// Cap equals 26 foundation cards at the highest bet, since one card is worth bet/11, so
		// the threshold of twice the goal is at most a full 52-card board at max bet.
		App.Player.Properties.rank_goal = Math.Min(App.Player.Properties.rank_goal, (Economy.hardMaxBet / 11) * 26);
		rankGoalThreshold = App.Player.Properties.rank_goal * 2;
		personalBestManager.newGoalLabel.text = rankGoalThreshold.ToString("###,##0");
	}

	/// <summary>
	/// A score at or above the threshold pays the goal reward, raises the goal, and disables the
	/// bet button until yieldCloseWindow re-enables it.
	/// </summary>
	void checkForRankUp(decimal score, int timeFinished)
	{
		if (score >= rankGoalThreshold)
		{	// hit a target!!
			// time to try the next goal.
			personalBestManager.SetRankUpReward(GetExpFromRecommendedBet(App.Player.Properties.rank_goal));
			personalBestManager.setGoalReached(true);
			personalBestManager.HandleNewScore(score, timeFinished);
			
			UpdateRankGoal();
			updateRankDisplay();
			BetButton.isEnabled = false;
		}
		else
		{
			personalBestManager.setGoalReached(false);
			personalBestManager.HandleNewScore(score, timeFinished);
		}
	}

	/// <summary>
	/// Called every frame, but only refreshes the labels on every 30th call and only while PLAYING;
	/// newGame restarts the clock and clears the stored pause times.
	/// </summary>
	void updateGameTimer(bool newGame = false) 
	{
		frameSkip = (frameSkip + 1) % 30;

		if (newGame) 
		{
			lastGameStartTime = Time.time;
			frameSkip = 0;
			pauseDuration = savedTimeAtPause = new TimeSpan (0, 0, 0);
		}
		if (frameSkip % 30 != 0 || playing != PlayState.PLAYING)
		{
			return;			// Don't check this every frame.
		}
		
		gameTimer = TimeSpan.FromSeconds(Time.time - lastGameStartTime);
		// After a pause, savedTimeAtPause minus the current elapsed time becomes an offset that
		// pins the clock to its value at pause; for example, 2:00 saved and 2:30 measured gives
		// -30 s. pauseDuration then adds the wall-clock time away, which only the DUELS pause
		// branch sets.
		if (isPaused)		// Get the time when we come back from pause.
		{
			pauseDiffTime = savedTimeAtPause.Subtract(gameTimer);
			isPaused = false;
		}
		gameTimer = gameTimer + pauseDuration + pauseDiffTime;
		// Whole seconds kept for CLASSIC best times, rank goals and the suspended game.
		gameTimeRecorded = (int)gameTimer.TotalSeconds;
		UILabel gameTimerLabel = gameTimerLabelBottomBar;
		gameTimerClassicLabel.text = gameTimerLabel.text = gameTimer.Minutes.ToString("D2") + ":" + gameTimer.Seconds.ToString("D2");
		gameTimerDuelLabel.text = gameTimerLabel.text = gameTimer.Minutes.ToString("D2") + ":" + gameTimer.Seconds.ToString("D2");
	}

	
	/// <summary>
	/// Creates the 52 card objects under cardTable and numbers them 0 to 51 in list order;
	/// getCardByNumber and the deal code rely on that numbering.
	/// </summary>
	private void createDeck() {
		for(int i=0; i<52; i++) {
			PlayingCard cardInShuffle = NGUITools.AddChild(cardTable, playingCardPrefab).GetComponent<PlayingCard>() as PlayingCard;
			cardInShuffle.card = i;
			cards.Add(cardInShuffle);
			cardInShuffle.transform.localScale = new Vector3(1.05f,1.05f,1.05f);
		}
		deck.addIntRange(0, 51);
	}
	
	/// <summary>
	/// Foundations come first so that a tapped card goes up to the foundation when it can before
	/// any tableau move is tried.
	/// </summary>
	private void setupAutoPlayOrder() {
		autoPlayStacks = new CardStack[] {foundationStacks[0],foundationStacks[1],foundationStacks[2],foundationStacks[3],
										  playStacks[6],   playStacks[5],   playStacks[4],   playStacks[3],   playStacks[2],
										  playStacks[1],   playStacks[0]
		};
	}
	
	/// <summary>
	/// Clears every stack and deals a new game: stack i gets i face-down cards plus one face-up
	/// card (28 cards in the tableau), and the remaining 24 go to the draw pile.
	/// </summary>
	void dealGame() {
		if(gameType == GameType.CLASSIC)
		{
			setFlipsLeft(1000);
		}else
		{
			setFlipsLeft(gameMode-1);
		}
		setCanUndo(false);
		
		drawStack.clearStack();
		dealtStack.clearStack();
		foreach(CardStack cs in hiddenStacks) {
			cs.clearStack();
		}
		foreach(CardStack cs in playStacks) {
			cs.clearStack();
		}
		foreach(CardStack cs in foundationStacks) {
			cs.clearStack();
		}
		playerHandStack.clearStack();
		
		deck.reset();
		
		Queue<int> deckStream = new Queue<int>();
		// CLASSIC reuses the saved order so a retry replays the same deal.
		if ((gameType == GameType.CLASSIC)&&(PlayerPrefs.HasKey(CLASSIC_DECK_KEY)))
		{
			IList listFromClassicDeckKey = Json.Deserialize(PlayerPrefs.GetString(CLASSIC_DECK_KEY)) as IList;
			foreach (int playingCardIndex in listFromClassicDeckKey) 
			{
				deckStream.Enqueue(playingCardIndex);
			}
		}
		// A saved order of the wrong length, or none at all, is replaced by a full random roll
		// from deck.
		if (deckStream.Count != deck.count())
		{
			deckStream.Clear();
			while (deck.remainingCount()>0)
				deckStream.Enqueue(deck.roll());
		}
		// Every CLASSIC deal, new or reused, is stored again so the retry button can replay it.
		if (gameType == GameType.CLASSIC)
		{
			List<int> deckStreamInAList = new List<int>(deckStream);
			PlayerPrefs.SetString(CLASSIC_DECK_KEY, MiniJSON.Json.Serialize(deckStreamInAList));
			PlayerPrefs.Save();
		}
		// Resets the shared animation stagger so the dealing slide animations start together and
		// cascade at a fixed step.
		CardStack.animStagger = 0f;
		CardStack.animStaggerGap = 0.016f;
		for(int i=0; i<playStacks.Length; i++) {
			while(hiddenStacks[i].stackSize() < i) {
				hiddenStacks[i].addCard(cards[deckStream.Dequeue()]);
			}
			hiddenStacks[i].arrangeStack();
			hiddenStacks[i].playSlideAnim(true);

			// The face-up card starts a play stack positioned just after the top of the face-down
			// cards under it.
			playStacks[i].addCard(cards[deckStream.Dequeue()]);
			playStacks[i].setStackPosition(hiddenStacks[i].getNextCardPosition());
			playStacks[i].playSlideAnim(true);
		}
		while(deckStream.Count>0) {
			drawStack.addCard(cards[deckStream.Dequeue()]);
		}
		drawStack.arrangeStack(true);

		dealtForceWin = false;
	}

	public bool hasSavedClassicDeck()
	{
		return PlayerPrefs.HasKey(CLASSIC_DECK_KEY);
	}

	public void deleteSavedClassicDeck()
	{
		if (hasSavedClassicDeck()) {
			PlayerPrefs.DeleteKey(CLASSIC_DECK_KEY);
			PlayerPrefs.Save();
		}
	}

	/// <summary>
	/// Choosing index 0 to 8 gives fixedDeck2 on the five even values and fixedDeck on the four odd
	/// ones. Adding a multiple of 13 modulo 52 maps 0 to 51 onto itself one-to-one, so the shifted
	/// array still holds each card number once. The shift is written back into the array, so it
	/// adds up across calls.
	/// </summary>
	private int fixedDeckReset()
	{	// shifts one of the fixed decks by a random multiple of 13 (looped)
		// returns the index chosen
		
		int mod = RandomSet.singleInRange(0,3)*13;
		
		fixedDeckPos = 0;
		
		int index = UnityEngine.Random.Range(0,9);
		
		if (index % 2 == 0)
		{
			for (int i=0;i<fixedDeck2.Length;i++)
			{
				fixedDeck2[i] = (fixedDeck2[i] + mod)%52;
			}
			return 1;
		}
		else
		{
			for (int i=0;i<fixedDeck.Length;i++)
			{
				fixedDeck[i] = (fixedDeck[i] + mod)%52;
			}	
			return 0;
		}
	}
	
	/// <summary>
	/// Advances fixedDeckPos before reading, so the first call returns entry 0; once the end is
	/// reached the position stops at 52 and the last entry repeats. An unknown index logs an error
	/// and returns card 0.
	/// </summary>
	private int fixedDeckRoll(int index)
	{

		switch (index)
		{
			case 0: 
				if (fixedDeckPos<fixedDeck.Length)
					fixedDeckPos++;
				return fixedDeck[fixedDeckPos-1];
			case 1: 
				if (fixedDeckPos<fixedDeck2.Length)
					fixedDeckPos++;
				return fixedDeck2[fixedDeckPos-1];
			default :
				Debug.LogError("FIXED ROLL INDEX ERROR");
			break;
		}

	return 0;
	}
	
	/// <summary>
	/// Same clearing and dealing pattern as dealGame, but the order comes from fixedDeckRoll and is
	/// never saved.
	/// </summary>
	private void dealForceWin() 
	{
		if(gameType == GameType.CLASSIC)
		{
			setFlipsLeft(1000);
		}else
		{
			setFlipsLeft(gameMode-1);
		}
		setCanUndo(false);
		drawStack.clearStack();
		dealtStack.clearStack();
		foreach(CardStack cs in hiddenStacks) 
		{
			cs.clearStack();
		}
		foreach(CardStack cs in playStacks) 
		{
			cs.clearStack();
		}
		foreach(CardStack cs in foundationStacks) 
		{
			cs.clearStack();
		}
		playerHandStack.clearStack();
		
		int index = fixedDeckReset();

		CardStack.animStagger = 0f;
		CardStack.animStaggerGap = 0.016f;
		
		for(int i=0; i<playStacks.Length; i++) 
		{
			while(hiddenStacks[i].stackSize() < i) 
			{
				hiddenStacks[i].addCard(cards[fixedDeckRoll(index)]);
			}
			hiddenStacks[i].arrangeStack();
			hiddenStacks[i].playSlideAnim(true);

			playStacks[i].addCard(cards[fixedDeckRoll(index)]);
			playStacks[i].setStackPosition(hiddenStacks[i].getNextCardPosition());
			playStacks[i].playSlideAnim(true);
		}
		// Loops until all 52 entries are used, so the draw pile gets whatever the tableau did not
		// take.
		while(fixedDeckPos < fixedDeck.Length) 
		{
			drawStack.addCard(cards[fixedDeckRoll(index)]);
		}
		drawStack.arrangeStack(true);
		
		dealtForceWin = true;
	}
	
	/// <summary>
	/// Returns the table to its idle state: all 52 cards go into the draw stack in random order and
	/// powerups are reset. Setting playing to NOT first stops calculateWinnings from running on the
	/// rebuilt stacks.
	/// </summary>
	private void clearGame() {
		playing = PlayState.NOT;

		topBar.Play(true);

		topBarInGame.SetActive(false);

		resetPowerups();
		
		deck.reset();
		
		drawStack.clearStack();
		
		while(deck.remainingCount() > 0) 
		{
			drawStack.addCard(cards[deck.roll()]);
		}
		drawStack.arrangeStack(true);

		setCanUndo(false);
		possibleMoveFound = false;

		BottomTimer.SetActive(false);
		// CLASSIC keeps the card table visible between games.
		if(gameType != Solitaire.GameType.CLASSIC)
		{
			cardTable.SetActive(false);
			PowerupGroup.SetActive(false);
		}
	}
	
	private void PrintDeck() {
		deck.printBuckets();
	}
	private void SaveDeck() {
		string cs = deck.getUsed();
	}

	/// <summary>
	/// Clears the per-game powerup counts and any reveal or x-ray marks on cards, and leaves select
	/// mode so the stacks lay out normally again.
	/// </summary>
	private void resetPowerups() {
		powerupsUsed = new int[5];
		foreach(PlayingCard c in cards) {
			c.setRevealed(false);
			c.setXRayed(false);
		}
		revealPowerupMode = false;
		pluckPowerupMode = false;
		xrayPowerupTime = -1f;
		selectMode(false);
	}
	public void setGoalWindowOpen(bool b)
	{
		goalWindowOpen = b;
	}

	/// <summary>
	/// Entry point from the deal or bet flow. SOLO opens the bet picker; DUELS starts matchmaking
	/// only when credits cover the bet and the network is reachable; CLASSIC drops the saved deck
	/// and deals a fresh game right away.
	/// </summary>
	public void bringUpBetting()
	{
		if(DuelsResultsManager.Instance == null)
		{
			if(Application.isEditor)
			{
					Debug.LogError("TRYING TO GET DUELS MGR AND FAILING.");
			}
		}
		else
		{
			DuelsResultsManager.Instance.checkPendingDataNow = false;
		}
		if(gameType == GameType.SOLO)
		{
			isBetting = true;
			BetGroupSolo.SetActive(true);
			DealButton.SetActive(true);
			calcBetAmounts();
			uiController.ShowBetInfo();
		}
		else if (gameType == GameType.DUELS)
		{
			if (App.Player.credits < bet)
			{
				OOCFlow.Show();
			}
			else if(!App.ApiRequester.Reachable() || Application.internetReachability == NetworkReachability.NotReachable)
			{
				ConnectionlessPopupManager.GetWindow<ErrorPopup>().showErrorPopup(ErrorPopup.Duels_Error.NO_INTERNET);
			}
			else
			{
				DuelsResultsManager.Instance.startNewDuel(bet);
				ConnectionlessPopupManager.EnableWindow<FindingOpponentPopup>(128, true);
			}
		}
		else if (gameType == GameType.CLASSIC)
		{
			deleteSavedClassicDeck();
			startGame();
		}
	}
	
	/// <summary>
	/// Starts a game without deleting the saved CLASSIC deck, so dealGame reads it back.
	/// </summary>
	public void retryPreviousDeck()
	{
		if (hasSavedClassicDeck())
		{
			startGame();			
		}
	}

	/// <summary>
	/// Ignored unless idle. A bet above credits ends in the out-of-credits flow; otherwise SOLO and
	/// DUELS charge the bet before dealing, and CLASSIC deals for free.
	/// </summary>
	public void startGame() {
		
		if (playing != PlayState.NOT) {
			return;
		}
		isBetting = false;

		if (SolitaireApp.Data == null)
		{
			Debug.LogError("DATA IS NULL IN START GAME, INITIALIZED: " + init);
		}
		
		if (App.Player.credits < bet) 
		{
			// For DUELS, lowers bet to the highest setpoint below the credits, found as the one
			// just before the first setpoint above them, before the out-of-credits flow opens.
			if(gameType == GameType.DUELS)
			{
				for (int a = 0; a < betSetpointsDuels.Count; a++)
				{
					if (betSetpointsDuels[a] > App.Player.credits)
					{
						if (a > 0)
						{
							bet = betSetpointsDuels[--a];
						}
						else
						{
							bet = betSetpointsDuels[0];
						}
						NotificationCenter.DefaultCenter.PostNotification(this, "UpdatePlayerStats");
						break;
					}
				}
			}
			SoundManager.Instance.PlayOutOfCredit();
			OOCFlow.Show();
			return;
		}

		SoundManager.Instance.PlayShuffle();
		cardTable.SetActive(true);
		PowerupGroup.SetActive(true);
		showPowerups(true);

		NGUITools.SetActive(personalBestScoresPlate, false);

		topBar.Play(false);
		topBarInGame.SetActive(true);

		BetGroupSolo.SetActive(false);
		BetGroup.SetActive(false);
		BottomTimer.SetActive(true);

		BottomBarBetting.SetActive(false);
		BottomBarWinnings.SetActive(true);

		foundationStacksVFX.SetActive(true);

		freeCardsLabel.text = App.Player.Properties.freeCards.ToString();

		showBigWinIncentive = false;

		if (gameType == GameType.SOLO || gameType == GameType.DUELS)
		{
			incentedBet = getIncentedBet();
			// Credits are taken here, and SaveState follows, before any card is dealt.
			App.Player.AddCredits(-bet);
			CurrencyMode.makeCreditBet(bet);
			Economy.addBetToSecretBonus(bet);
		}

		App.Player.SaveState();

		if (gameType == GameType.DUELS)
		{
			prizeLabel.text = (bet*2).ToString();

			duelsLeagueGameMedal.spriteName = "icon_league_" + duelsLeagueType.ToString().ToLower();
			duelsLeagueGameMedal.MakePixelPerfect();
		}
	
		Dictionary<string, object> eventData = new Dictionary<string, object>(){
			{"Amount", bet.ToString()},
		};
		
		App.Tracker.track(Events.HAND_SPEND, eventData);

		App.Player.LifetimePlays += 1;
		if (UISavedLayoutsManager.currentLayoutType == UISavedLayoutType.Landscape)
		{
			App.Tracker.track(Events.PLAY_LANDSCAPE, "Amount", 1);
		}
		else
		{
			App.Tracker.track(Events.PLAY_PORTRAIT, "Amount", 1);
		}
		
		winnings = 0;
		lastWinnings = 0;
		bigwin = false;
		possibleMoveFound = false;
		updateDisplay();

		if (gameType == GameType.CLASSIC)
		{
			if (UISavedLayoutsManager.Instance) // Usually functional, for builder purposes
			{
				UISavedLayoutsManager.Instance.SetLayout(UISavedLayoutsManager.currentLayoutType);
			}
			dealGame();
			bestTimeClassicLabel.text = MonoSingleton<ClassicHistoryPopUp>.Instance.GetBestTime();
		}
		else
		{
			// Example: a level 2 player with forceWinCounter at 3 and a bet of 396 gets a fixed
			// deal; the same player betting 1100 does not, unless the debug toggle is on, because
			// the bet check is ANDed before that toggle is ORed in.
			bool doForceWin = App.Player.level == 1 && App.Player.experience == 0; // force win on 1st game after registration.
			doForceWin |= ( App.Player.level < 3 && forceWinCounter > 2 );  // force win for new players that keep losing
			doForceWin |= ( lessThanBetCounter > 6 && App.Player.level < 7); 
			doForceWin &= (bet < 1000);
			doForceWin |= _allowForceWin; // debug menu force win
			
			// A fixed deal resets both streak counters; a random deal counts one more toward the
			// next forced win.
			if (doForceWin)
			{
				dealForceWin();

				forceWinCounter = 0;
				lessThanBetCounter = 0;
			}
			else
			{
				dealGame();
				forceWinCounter++;
			}
		}


		

		// Set only after dealing, so calculateWinnings and input stay idle while the deal
		// animates.
		playing = PlayState.PLAYING;
		setCanUndo(false);

		GiftMessage.SetActive(false);

		uiController.showNewPowerup();
		updateGameTimer(true);
		updatePowerupsDisplay();

	}

	/// <summary>
	/// DUELS pays out at once only when the player is not slower than the opponent and has a full
	/// board or beats the opponent's score; every other case shows the confirmation window.
	/// </summary>
	public void finishGame()
	{
		if (gameType == GameType.SOLO)
		{
			finishGameSolo.SetActive(true);
		}
		else if (gameType == GameType.DUELS)
		{
			if (DuelsResultsManager.Instance.opponentTime.TotalSeconds > playerTimeSpan().TotalSeconds)
			{
				finishGameDuels.SetActive(true);
			}
			else if (DuelsResultsManager.Instance.opponentScore >= 52 || winnings > (decimal)DuelsResultsManager.Instance.opponentScore)
			{
				cashOut();
			}
			else
			{
				finishGameDuels.SetActive(true);
			}
		}
		else if (gameType == GameType.CLASSIC)
		{
			finishGameSolo.SetActive(true);
		}
	}

	public void allowForceWin()
	{
		if (!_allowForceWin)
		{
			_allowForceWin = true;
		}
		else
		{
			_allowForceWin = false;
		}
	}

	/// <summary>
	/// SOLO shows the winnings window with base experience plus any goal bonus, except after a big
	/// win, which goes straight to applyAfterWinnings. DUELS reports the result to
	/// DuelsResultsManager. CLASSIC shows experience only.
	/// </summary>
	public void collectWinnings(decimal amount, int experience, bool hasBigWin = false)
	{
		if (gameType == GameType.SOLO)
		{
			if (!hasBigWin)
			{
				goalReachedExpBonus = 0;
				if (null != goalReachedGroup)
				{
					// The goal banner and bonus use the same test as checkForRankUp below:
					// winnings at or above rankGoalThreshold.
					NGUITools.SetActive(goalReachedGroup, (winnings >= rankGoalThreshold));
				} 
				
				if (winnings >= rankGoalThreshold)
				{
					goalReachedExpBonus = GetExpFromRecommendedBet(App.Player.Properties.rank_goal);
					if (null != goalReachedBonusExpLabel)
					{
						goalReachedBonusExpLabel.startValue = 0;
						goalReachedBonusExpLabel.targetValue = goalReachedExpBonus;
					}
				}

				WinningsAmountLabel.targetValue = amount;
				WinningsExpLabel.targetValue = experience + goalReachedExpBonus;
				WinningsCollectButton.collider.enabled = true;
				AbstractWindowsManager.Instance.AddToQueue(WinningsWindow, 50);
			}
			else
			{
				applyAfterWinnings();
			}
			checkForRankUp(winnings, gameTimeRecorded);
		}
		else if (gameType == GameType.DUELS)
		{
			DuelsResultsManager.Instance.DuelsEnd(winnings, playerTimeSpan(), bet);

			if (winnings == 52)
			{
				ClubManager.contribute(ClubManager.ClubPointsEarned_BigWin, ContributionCondition.BIG_WIN, true, true, 145, 1);
			}

			expGainLevelUpStuff(experienceFromSpent(bet));
		}
		else if (gameType == GameType.CLASSIC)
		{
			WinningsExpLabel.startValue = 0;
			WinningsExpLabel.targetValue = experience;
			WinningsCollectButton.collider.enabled = true;
			AbstractWindowsManager.Instance.AddToQueue(WinningsWindow, 50);
		}
	}

	public void cashOutSolo()
	{
		cashOut(true);
	}
	
	/// <summary>
	/// Ends the current game and returns to betting. winningsCounted false, used for the no-moves
	/// refund, skips experience, tracking and payout. playing is set to NOT first, so the clearGame
	/// call below cannot recompute winnings.
	/// </summary>
	public void cashOut(bool winningsCounted = true)
	{
		DealButton.SetActive(false);
		BetButton.gameObject.SetActive(true);
		GameModeButton.SetActive(true);
		_usedFreeAce = false;
		playing = PlayState.NOT;
		// Together with applyAfterWinnings, this gives a SOLO big win the experienceFromSpent(bet)
		// * 2 + goalReachedExpBonus total shown on the big-win window.
		if (bigwin && winningsCounted)
		{
			// only apply if this is a show big win dialog
			if (gameType == GameType.SOLO || gameType == GameType.DUELS)
			{
				if(playerProgressWindow.checkIfAnyMoreProgress())
				{
					playerProgressWindow.addProgress(1, 150);
				}
				
				expGainLevelUpStuff(experienceFromSpent(bet));
			}
		}
		if ((gameType == GameType.SOLO && winnings > 0) || gameType == GameType.DUELS)
		{
			if (winningsCounted)
			{
				Dictionary<string, object> eventData = new Dictionary<string, object>(){
					{"Amount", winnings.ToString()},
				};
				App.Tracker.track(Events.HAND_WIN, eventData);
				collectWinnings(winnings, experienceFromSpent(bet), bigwin);
			}
		}
		if (gameType == GameType.CLASSIC && !bigwin)
		{
			// CLASSIC winnings are the plain foundation count, so experience is based on cards
			// placed, with no credits.
			collectWinnings(0, experienceFromSpent(1 * winnings), bigwin);
			NGUITools.SetActive(retryButton, true);
		}
		else if (gameType == GameType.CLASSIC && bigwin)
		{
			expGainLevelUpStuff(experienceFromSpent(1 * winnings));
		}
		clearGame();

		AchievementsManager.UnlockAchievement(AchievementsManager.SOLITAIRE_COMPLETE_1_GAME);

		updateFlipIndicator();

		App.Player.SaveState();
		updateDisplay();
		
		BottomBarBetting.SetActive(true);
		BottomBarWinnings.SetActive(false);
		
		BetGroup.SetActive(true);

		NGUITools.SetActive(personalBestScoresPlate, true);

		for (int c = 0; c < foundationPoints.Length; c++)
		{
			foundationPoints[c].SetActive(false);
		}
		foundationStacksVFX.SetActive(false);

		if (RatingsFlow.CanShowRatingPrompt || RatingsFlow.CanShowInviterPrompt)
		{
			ConnectionlessPopupManager.EnableWindow<RatingsFlow>(71, true);
		}
		NotificationCenter.DefaultCenter.PostNotification(this, "UpdatePlayerStats");
	}

	/// <summary>
	/// Pays out and grants experience when the winnings window is collected; the collect button is
	/// disabled first so a second tap cannot pay twice.
	/// </summary>
	public void applyAfterWinnings()
	{
		WinningsCollectButton.collider.enabled = false;

		// A SOLO big win was already credited in calculateWinnings, so it is skipped here to avoid
		// paying it again.
		if (gameType != GameType.SOLO || !bigwin) // Solo big wins were already credited.
		{
			App.Player.AddCredits(winnings);
		}
		// Lifetime winnings are kept as a decimal string in PlayerPrefs and parsed with
		// NumberStyles.Any, then posted to the leaderboard.
		decimal total_wins = decimal.Parse(PlayerPrefs.GetString("total_wins","0"), System.Globalization.NumberStyles.Any);
		total_wins += winnings;
		PlayerPrefs.SetString("total_wins", total_wins.ToString());
		GameServicesPlugin.PostLeaderboardScore(total_wins, "LEADERBOARD_ID_PLACEHOLDER");

		expGainLevelUpStuff(experienceFromSpent(bet));
		chipMoveTo.MoveTo();
		starMoveTo.MoveTo();
		goalReachedBonusExpStar.MoveTo();

		if (gameType == GameType.SOLO || gameType == GameType.DUELS)
		{
			expGainLevelUpStuff(goalReachedExpBonus);
		}
		else
		{
			expGainLevelUpStuff(experienceFromSpent(1 * winnings));
		}

		// Counts losing games in a row (winnings below bet); startGame forces a win after more
		// than 6 for players under level 7.
		if (bet > winnings)
		{
			lessThanBetCounter++;
		}
		else
		{
			lessThanBetCounter = 0;	
		}

		if (App.Player.level < 3 && !bigwin)
		{
			forceWinCounter++; // inc # of non big wins
		}
		
		updateDisplay();
		NotificationCenter.DefaultCenter.PostNotification(this, "UpdatePlayerStats");
		StartCoroutine(yieldCloseWindow());
	}

	/// <summary>
	/// Waits 1.2 seconds for the chip and star fly animations, then tears them down and closes the
	/// window.
	/// </summary>
	IEnumerator yieldCloseWindow()
	{
		yield return new WaitForSeconds(1.2f);
		starMoveTo.OnDisable();
		chipMoveTo.OnDisable();
		goalReachedBonusExpStar.OnDisable();
		Solitaire.Instance.BetButton.isEnabled = true;
		NGUITools.SetActive(starGlowEffect, true);
		NGUITools.SetActive(WinningsWindow, false);
		ConnectionlessPopupManager.EnableWindow<FancyHighScoreHighlighter>(151, true);
		// The rewarded-ad offer only starts counting games for players with no purchases, and
		// shows from the third counted game; otherwise the interstitial path is tried when
		// unlocked.
		if (!hasShownAdsPopup && FeatureLocker.IsFeatureUnlocked("WATCH VIDEOS", 6)
			&& App.Player.TotalPurchase == 0.0f && App.Player.no_ads > 1)
		{
			gamesPlayed += 1;
			if (gamesPlayed > 2)
			{
				ShowIncentiveAd();
			}
		}
		else if(FeatureLocker.IsFeatureUnlocked("ADS", 3))
		{
			ConnectionlessPopupManager.EnableWindow<DelayedShowAds>(128, true);
		}
		NotificationCenter.DefaultCenter.PostNotification(this, "UpdatePlayerStats");
	}
	
	/// <summary>
	/// Registers givePowerup as the reward callback before the popup opens, so a finished video
	/// grants one random powerup.
	/// </summary>
	public void ShowIncentiveAd()
	{
		hasShownAdsPopup = true;
		AdsWrapper.RewardedVideosCallback = givePowerup;
		ConnectionlessPopupManager.EnableWindow<WatchVideosPopupStandalone>(128, true);
		hasWatchedAd = false;
		if (AdsWrapper.HackVideoAds)
		{
			AppLovinWrapper.LoadNextVideo();
			AdsWrapper.RestoreVideoAdsLogic();
		}
	}
	
	public void givePowerup()
	{
		AddPowerups(1);
	}

	public void playTip()
	{
		if (!tipPlayed)
		{
			tipPlayed = true;
			if(UnityEngine.Random.Range(0,2) == 0)
			{
				AbstractWindowsManager.Instance.AddToQueue(betTip);
			}
			else
			{
				AbstractWindowsManager.Instance.AddToQueue(doubleBetTip);
			}
		}
	}

	public void checkAds()
	{
		DelayedShowAds d = ConnectionlessPopupManager.GetWindow<DelayedShowAds>();
		d.SetContext(BelriNia.Enums.InterstitialContext.MAIN_LOOP);
		ConnectionlessPopupManager.EnableWindow<DelayedShowAds>(128, true);
	}
	
	/// <summary>
	/// Flips between three-card and one-card draw and switches the matching UI groups; any other
	/// gameMode value is left unchanged.
	/// </summary>
	public void toggleGameMode() {
		if (gameMode == 3) {
			toggleGameMode1();
		}
		else if(gameMode == 1) {
			toggleGameMode3();
		}
	}
	
	public void toggleGameMode1() {
		gameMode = 1;
		for (int i = 0; i < gameModeThreeCard.Length; i++)
		{
			gameModeThreeCard[i].SetActive(false);
		}
		for (int i = 0; i < gameModeOneCard.Length; i++)
		{
			gameModeOneCard[i].SetActive(true);
		}
		/// refresh classic counters
		if (gameType == GameType.CLASSIC)
		{
			MonoSingleton<ClassicHistoryPopUp>.Instance.UpdateLabels();
		}
	}
	
	public void toggleGameMode3() {
		gameMode = 3;
		for (int i = 0; i < gameModeThreeCard.Length; i++)
		{
			gameModeThreeCard[i].SetActive(true);
		}
		for (int i = 0; i < gameModeOneCard.Length; i++)
		{
			gameModeOneCard[i].SetActive(false);
		}
		if (gameType == GameType.CLASSIC)
		{
			MonoSingleton<ClassicHistoryPopUp>.Instance.UpdateLabels();
		}
	}
	
	/// <summary>
	/// Ignored during a drag, because the dragged cards are in playerHandStack and not in any
	/// restored stack.
	/// </summary>
	public void undoLastMove() {
		if (currentlyInteracting) {
			return;
		}
		restoreUndoBuffer();
	}
	
	/// <summary>
	/// Refreshes each powerup button: it is active only when the player owns some, is under the
	/// per-game cap and, for free ace, has an empty foundation and has not already used a free ace
	/// in SOLO.
	/// </summary>
	public void updatePowerupsDisplay()
	{
		for(int power=0;power<POWERUP_NAMES.Length;power++)
		{
			int amt = App.Player.Properties.getPowerupQuantity(POWERUP_NAMES[power]);

			bool avail = amt > 0;

			avail &= powerupsUsed[power] < POWERUP_USE_LIMITS[power];
			
			if ((power == 0 && !acesAvail()) || (power == 0 && _usedFreeAce &&  gameType == GameType.SOLO))
				avail = false;

			PowerupActiveSprites[power].SetActive(avail);
			PowerupInactiveSprites[power].SetActive(!avail);
			
			PowerupUIButtons[power].isEnabled = avail;

			// The store shortcut appears for any powerup the player owns none of.
			PowerupStoreButtons[power].SetActive(
				!UserOwnsAtLeastOne(POWERUP_NAMES[power]));

			PowerupBG[power].SetActive(amt <= 0);
			PowerupCounts[power].gameObject.SetActive(amt > 0);
			PowerupCounts[power].text = amt.ToString();
			
		}
	}

	/// <summary>
	/// True while any face-down tableau card remains; reveal, pluck and x-ray need one.
	/// </summary>
	private bool cardsInHiddenStacks() {
		foreach (CardStack hcs in hiddenStacks) {
			if (hcs.stackSize() > 0) {
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// True while some foundation is empty, meaning an ace can still be placed.
	/// </summary>
	private bool acesAvail() {
		foreach (CardStack cs in foundationStacks) {
			if (cs.stackSize() == 0) {
				return true;
			}
		}
		return false;	
	}
	
	/// <summary>
	/// True while the draw and dealt piles together hold cards, so a flip has something to recycle.
	/// </summary>
	private bool flipAvail() {
		return (drawStack.stackSize() + dealtStack.stackSize()) > 0;
	}

	private bool shuffleAvail() {
		return (cardsInHiddenStacks() || drawStack.stackSize() > 0);
	}
	
	/// <summary>
	/// Marks that powerups were used this game even when the stock is empty, then takes one from
	/// the named stock; false means none were owned and nothing changed.
	/// </summary>
	private bool deductPowerup(string name) {
		usedPowerupsThisGame = true;
		int amt = App.Player.Properties.getPowerupQuantity(name);
		if(amt <= 0) 
		{
			return false;
		}
		App.Player.Properties.powerups[name] = amt-1;
		return true;
	}
	
	/// <summary>
	/// Spends one key on a weighted roll among unlocked powerups and adds the result to inventory;
	/// does nothing without a key.
	/// </summary>
	public void playPowerupGachapon() {
		
		if(App.Player.Properties.keys <= 0) 
		{
			return;	
		}

		RandomSet wrs = new RandomSet();

		wrs.replacement = true;

		for (int power=0;power<POWERUP_NAMES.Length;power++) 
		{
			if (FeatureLocker.IsFeatureUnlocked(POWERUPS_FEATURE_NAMES[power], 1))
				wrs.add(power, POWERUP_WEIGHTS[power]);
		}
		
		int whichPower = wrs.roll();
		
		string powerup = POWERUP_NAMES[whichPower];
		if(!App.Player.Properties.powerups.ContainsKey(powerup)) 
		{
			App.Player.Properties.powerups.Add(powerup, 1);
		}else 
		{
			App.Player.Properties.powerups[powerup] = App.Player.Properties.powerups[powerup]+1;
		}
		
		TreasureScript.PlayPowerupReward(whichPower);
		
		App.Player.Properties.keys = App.Player.Properties.keys - 1;
		App.Player.SaveState();
		updatePowerupsDisplay();
	}

	private static int lessThanBetCounter = 0;

	private static int forceWinCounter = 0;

	private static int numberOfAdsShown = 0;

	/// <summary>
	/// Grants quantity random powerups from the unlocked pool, fills the receipt popup, and returns
	/// per-powerup counts plus a "playing" flag for analytics; returns null for zero or negative
	/// quantities.
	/// </summary>
	public static Dictionary<string, int> AddPowerups(int quantity, bool useStorePopup = false, int priority = 128, bool showPowerReceipt = true)
	{
		if (quantity <= 0)
		{
			return null;
		}

		int q = quantity;

		RandomSet wrs = new RandomSet();

		wrs.replacement = true;

		for (int power = 0; power < POWERUP_NAMES.Length; power++)
		{
			if (FeatureLocker.IsFeatureUnlocked(POWERUPS_FEATURE_NAMES[power], 1))
			{
				wrs.add(power, POWERUP_WEIGHTS[power]);
			}
		}
		// In CLASSIC, wrs.use is called on entry 4, the onemoreflip slot, before any roll.
		if (gameType == GameType.CLASSIC)
		{
			wrs.use(4);
		}

		bool playingGame = false;
		if (Instance != null)
		{
			playingGame = Instance.playing == PlayState.PLAYING;
		}
		/// track amounts for bundle deal analytics
		var bundleData = new Dictionary<string, int>
								{
									{"playing", playingGame == true ? 1 : 0},
									{"reveal", 0},
									{"pluck", 0},
									{"xray", 0},
									{"shuffle", 0},
									{"onemoreflip", 0}
								};
		/// reset the receipt counts before adding the new powerups
		PowerupsReceipt receipt = ConnectionlessPopupManager.GetWindow<PowerupsReceipt>();
		// Receipt counts are zeroed first so the popup shows only this grant.
		foreach (string powName in POWERUP_NAMES)
		{
			receipt.GetPowerupDisplayFromID(powName).ReceiptCount = 0;
		}

		while (q-- > 0)
		{
			int whichPower = wrs.roll();

			string powerup = POWERUP_NAMES[whichPower];
			if (!App.Player.Properties.powerups.ContainsKey(powerup))
			{
				receipt.GetPowerupDisplayFromID(powerup).AddToReceipt();
				App.Player.Properties.powerups.Add(powerup, 1);
				bundleData[powerup]++;
			}
			else
			{
				receipt.GetPowerupDisplayFromID(powerup).AddToReceipt();
				App.Player.Properties.powerups[powerup] = App.Player.Properties.powerups[powerup] + 1;
				bundleData[powerup]++;
			}
		}

		App.Player.SaveState();
		if (showPowerReceipt)
		{
		ConnectionlessPopupManager.EnableWindow<PowerupsReceipt>(priority, true);
		}

		if (Instance != null)
		{
			Instance.updatePowerupsDisplay();
		}
		return bundleData;
	}
	
	/// <summary>
	/// Hides or shows the powerup buttons and help button. Showing also clears the per-powerup
	/// messages. CLASSIC skips the last button.
	/// </summary>
	private void showPowerups(bool doShow)
	{
		UIGrid g = PowerupGroup.GetComponentInChildren<UIGrid>();

		if(!doShow)
		{
			for (int i = 0; i < PowerupButtons.Length; i++)
			{
				if(PowerupButtons[i] != null)
				{
					NGUITools.SetActive(PowerupButtons[i], false);
				}
			}

			if(powerupsHelpButton != null && powerupsHelpButton.gameObject != null)
			{
				NGUITools.SetActive(powerupsHelpButton.gameObject, false);
			}
		}
		else
		{
			if(gameType != GameType.CLASSIC)
			{
				for (int i = 0; i < PowerupButtons.Length; i++)
				{
					if(PowerupButtons[i] != null)
					{
						NGUITools.SetActive(PowerupButtons[i], true);
					}
				}
			}
			else
			{
				for (int i = 0; i < PowerupButtons.Length - 1; i++)
				{
					if(PowerupButtons[i] != null)
					{
						NGUITools.SetActive(PowerupButtons[i], true);
					}
				}
			}

			if(powerupsHelpButton != null && powerupsHelpButton.gameObject != null)
			{
				NGUITools.SetActive(powerupsHelpButton.gameObject, true);
			}


			if (null != g)
			{
				g.Reposition();
			}
		}


		if(doShow)
		{
			OneMoreFlipMessage.SetActive(false);
			FreeAceMessage.SetActive(false);
			XrayMessage.SetActive(false);
			PluckMessage.SetActive(false);
			RevealMessage.SetActive(false);
			ShuffleMessage.SetActive(false);

			NGUITools.SetActive(powerupsRemainingLabel.gameObject, false);
			NGUITools.SetActive(powerupsBuyMore.gameObject, false);
		}

		if (null != g)
		{
			g.Reposition();
		}
	}

	/// <summary>
	/// Despite the name, the achievement needs all five per-game counters above zero.
	/// </summary>
	private void checkAll4Powerups() {
		if ( (powerupsUsed[0] > 0) &&
			 (powerupsUsed[4] > 0) &&
			 (powerupsUsed[1] > 0) &&
			 (powerupsUsed[3] > 0) &&
			 (powerupsUsed[2] > 0)) {
			AchievementsManager.UnlockAchievement(AchievementsManager.SOLITAIRE_USE_ALL_4_POWERUPS);
		}
	}

	private bool UserOwnsAtLeastOne(string powerupName)
	{
		return App.Player.Properties.getPowerupQuantity(powerupName) > 0;
	}

	/// <summary>
	/// Enters reveal mode, in which the next face-down card tapped is turned face up through
	/// interactionBegan. Draws on the "reveal" stock and the FREEACE cap, and cannot start while
	/// reveal or pluck mode is already on.
	/// </summary>
	public void powerupReveal() {
		if (playing != PlayState.PLAYING) {
			return;
		}
		if (powerupsUsed[(int)POWERUPS.FREEACE] >= POWERUP_USE_LIMITS[(int)POWERUPS.FREEACE] ) 
		{ // not available? cant use it
			return;
		}
		if (cardsInHiddenStacks() == false) 
		{ // for reveal, bug if you quickly hit another powerup as this is revealed
			return;
		}
		if (revealPowerupMode || pluckPowerupMode) 
		{
			return;
		}

		// With no stock, the message and buy-more link are shown and the buttons come back after 2
		// seconds; this pattern repeats in each powerup method.
		if(!deductPowerup(POWERUP_NAMES[(int)POWERUPS.FREEACE])) 
		{
			showPowerups(false);
			
			RevealMessage.SetActive(true);
			NGUITools.SetActive(powerupsRemainingLabel.gameObject, true);
			powerupsRemainingLabel.text =  string.Format(Localization.Localize("powerups_remaining"),App.Player.Properties.getPowerupQuantity("reveal"));


			NGUITools.SetActive(powerupsBuyMore.gameObject, true);
			StartCoroutine(WaitAndShowPowerups(2));

			return;
		}
		
		showPowerups(false);
		
		RevealMessage.SetActive(true);
		NGUITools.SetActive(powerupsRemainingLabel.gameObject, true);
		powerupsRemainingLabel.text = string.Format(Localization.Localize("powerups_remaining"),App.Player.Properties.getPowerupQuantity("reveal"));
		powerupsUsed[(int)POWERUPS.FREEACE]++;
		updatePowerupsDisplay();
		selectMode(revealPowerupMode = true);
		SoundManager.Instance.PlayPowerUp();
		Debug.Log("POWERED UP - ENTERED REVEAL MODE");

		checkAll4Powerups();
	}
	
	/// <summary>
	/// Enters pluck mode, in which the next face-down card tapped moves to the dealt pile through
	/// pluckCard.
	/// </summary>
	public void powerupPluck() {
		if (playing != PlayState.PLAYING) {
			return;
		}
		if (powerupsUsed[(int)POWERUPS.PLUCK] >= POWERUP_USE_LIMITS[(int)POWERUPS.PLUCK]) { // no pluck due!
			return;
		}
		if (cardsInHiddenStacks() == false) 
		{ // needs a card to pluck does it not!
			return;
		}

		if (revealPowerupMode || pluckPowerupMode) 
		{
			return;
		}
		bool used = deductPowerup(POWERUP_NAMES[(int)POWERUPS.PLUCK]);
		
		if(!used) 
		{
			showPowerups(false);
			
			PluckMessage.SetActive(true);
			NGUITools.SetActive(powerupsRemainingLabel.gameObject, true);
			powerupsRemainingLabel.text = string.Format(Localization.Localize("powerups_remaining"),App.Player.Properties.getPowerupQuantity("pluck"));
			NGUITools.SetActive(powerupsBuyMore.gameObject, true);
			StartCoroutine(WaitAndShowPowerups(2));	

			return;
		}
		
		showPowerups(false);
		PluckMessage.SetActive(true);
		NGUITools.SetActive(powerupsRemainingLabel.gameObject, true);
		powerupsRemainingLabel.text = string.Format(Localization.Localize("powerups_remaining"), App.Player.Properties.getPowerupQuantity("pluck"));
		powerupsUsed[(int)POWERUPS.PLUCK]++;
		updatePowerupsDisplay();

		selectMode(pluckPowerupMode = true);
		SoundManager.Instance.PlayPowerUp();
		Debug.Log("POWERED UP - ENTERED PLUCK MODE");
		checkAll4Powerups();
	}
	
	/// <summary>
	/// Shows one random face-down stack for 5 seconds; Update counts xrayPowerupTime down and calls
	/// xrayExpire at zero.
	/// </summary>
	public void powerupXRay() {
		if (playing != PlayState.PLAYING) {
			return;
		}
		if (powerupsUsed[(int)POWERUPS.XRAY] >= POWERUP_USE_LIMITS[(int)POWERUPS.XRAY]
			|| cardsInHiddenStacks() == false ) {  /// needs a hidden card left!
			return;
		}
		
		bool used = deductPowerup(POWERUP_NAMES[(int)POWERUPS.XRAY]);

		if(!used) 
		{
			showPowerups(false);
			XrayMessage.SetActive(true);
			
			NGUITools.SetActive(powerupsRemainingLabel.gameObject, true);
			powerupsRemainingLabel.text = string.Format(Localization.Localize("powerups_remaining"), App.Player.Properties.getPowerupQuantity("xray"));
			NGUITools.SetActive(powerupsBuyMore.gameObject, true);
			StartCoroutine(WaitAndShowPowerups(2));	

			return;
		}
		
		showPowerups(false);
		XrayMessage.SetActive(true);

		NGUITools.SetActive(powerupsRemainingLabel.gameObject, true);
		powerupsRemainingLabel.text = string.Format(Localization.Localize("powerups_remaining"), App.Player.Properties.getPowerupQuantity("xray"));
		powerupsUsed[(int)POWERUPS.XRAY]++;
		updatePowerupsDisplay();
		
		xrayRandomStack();
		xrayPowerupTime = 5;
		SoundManager.Instance.PlayPowerUp();
		checkAll4Powerups();
	}
	
	/// <summary>
	/// Reshuffles every face-down card (draw pile and hidden stacks) while each stack keeps its
	/// size; needs at least one such card.
	/// </summary>
	public void powerupShuffle() {
		if (playing != PlayState.PLAYING) {
			return;
		}
		if (powerupsUsed[(int)POWERUPS.SHUFFLE] >= POWERUP_USE_LIMITS[(int)POWERUPS.SHUFFLE] 
			|| shuffleAvail() == false ) { /// cant shuffle what they can all see!
			return;
		}

		
		bool used = deductPowerup(POWERUP_NAMES[(int)POWERUPS.SHUFFLE]);
		if(!used) 
		{
			showPowerups(false);
			ShuffleMessage.SetActive(true);

			NGUITools.SetActive(powerupsRemainingLabel.gameObject, true);
			powerupsRemainingLabel.text = string.Format(Localization.Localize("powerups_remaining"), App.Player.Properties.getPowerupQuantity("shuffle"));

			NGUITools.SetActive(powerupsBuyMore.gameObject, true);
			StartCoroutine(WaitAndShowPowerups(2));	
			return;
		}
		
		showPowerups(false);
		ShuffleMessage.SetActive(true);

		NGUITools.SetActive(powerupsRemainingLabel.gameObject, true);
		powerupsRemainingLabel.text = string.Format(Localization.Localize("powerups_remaining"), App.Player.Properties.getPowerupQuantity("shuffle"));
		powerupsUsed[(int)POWERUPS.SHUFFLE]++;
		updatePowerupsDisplay();


		shuffleFacedowns();
		SoundManager.Instance.PlayShuffle();
		checkAll4Powerups();
		
		StartCoroutine(WaitAndShowPowerups(2));	
	}
	
	/// <summary>
	/// Moves a random ace from outside the foundations into an empty foundation. Shares the
	/// "reveal" stock and the FREEACE cap with powerupReveal, and sets _usedFreeAce, which disables
	/// the button in SOLO for the rest of the game.
	/// </summary>
	public void powerupFreeAce() {
		if (playing != PlayState.PLAYING) {
			return;
		}
		if (powerupsUsed[(int)POWERUPS.FREEACE] >= POWERUP_USE_LIMITS[(int)POWERUPS.FREEACE] ) { // not available? cant use it
			return;
		}
		if (acesAvail() == false) { // no use if ya got 'em all
			return;
		}
		
		if(!deductPowerup(POWERUP_NAMES[(int)POWERUPS.FREEACE])) 
		{
			showPowerups(false);

			FreeAceMessage.SetActive(true);
			NGUITools.SetActive(powerupsRemainingLabel.gameObject, true);
			powerupsRemainingLabel.text = string.Format(Localization.Localize("powerups_remaining"), App.Player.Properties.getPowerupQuantity("reveal"));
			
			NGUITools.SetActive(powerupsBuyMore.gameObject, true);
			StartCoroutine(WaitAndShowPowerups(2));	

			return;
		}
		_usedFreeAce = true;
		
		showPowerups(false);
		
		FreeAceMessage.SetActive(true);
		NGUITools.SetActive(powerupsRemainingLabel.gameObject, true);
		powerupsRemainingLabel.text = string.Format(Localization.Localize("powerups_remaining"), App.Player.Properties.getPowerupQuantity("reveal"));
		powerupsUsed[(int)POWERUPS.FREEACE]++;
		freeAce();
		updatePowerupsDisplay();
		
		App.Tracker.track(Events.POWER_UP_FREE_ACE);

		Debug.Log("POWER UP - FREE ACE!!");
		
		SoundManager.Instance.PlayFreeAce();
		checkAll4Powerups();
		StartCoroutine(WaitAndShowPowerups(2));	
	}

	/// <summary>
	/// Adds one turn of the dealt pile, at most once per game. A return inside the try leaves the
	/// method, so the sound and button restore after the catch run only on success or on an
	/// exception.
	/// </summary>
	public void powerupAddAFlip() {
		if (playing != PlayState.PLAYING) {
			return;
		}
		try
		{
			if (powerupsUsed[(int)POWERUPS.ONEMOREFLIP] >= POWERUP_USE_LIMITS[(int)POWERUPS.ONEMOREFLIP] ) { // not available? cant use it
				return;
			}
			if (flipAvail() == false ) { // no cards left to flip
				return;
			}
		
			if(!deductPowerup(POWERUP_NAMES[(int)POWERUPS.ONEMOREFLIP])) 
			{
				showPowerups(false);
				OneMoreFlipMessage.SetActive(true);
				NGUITools.SetActive(powerupsRemainingLabel.gameObject, true);
				powerupsRemainingLabel.text = string.Format(Localization.Localize("powerups_remaining"), App.Player.Properties.getPowerupQuantity("onemoreflip"));
				NGUITools.SetActive(powerupsBuyMore.gameObject, true);
				StartCoroutine(WaitAndShowPowerups(2));
				return;
			}
		
			showPowerups(false);
			StartCoroutine(doOneMoreFlipEffect());
		
			OneMoreFlipMessage.SetActive(true);
			NGUITools.SetActive(powerupsRemainingLabel.gameObject, true);
			powerupsRemainingLabel.text = string.Format(Localization.Localize("powerups_remaining"),App.Player.Properties.getPowerupQuantity("onemoreflip"));
			powerupsUsed[(int)POWERUPS.ONEMOREFLIP]++;
			updatePowerupsDisplay();

			addOneMoreFlip();
			// Undo is turned off so undo cannot hand back the flip count from before the purchase.
			setCanUndo(false);
		}
		catch(Exception e)
		{
			Debug.LogError("Exception trying to use onemoreflip. "+e.StackTrace);
		}
		SoundManager.Instance.PlayPowerUp();
		checkAll4Powerups();
		StartCoroutine(WaitAndShowPowerups(2));	
	}
	
	private IEnumerator WaitAndShowPowerups(float seconds) {
		yield return new WaitForSeconds(seconds);
		showPowerups(true);
	}

	/// <summary>
	/// Turns the tapped face-down card face up, then lays out its stack again and moves the play
	/// stack on top of it to the new next-card position.
	/// </summary>
	private void revealCard(PlayingCard card) {
		card.setRevealed(true);
		card.cardStack.arrangeStack();
		card.cardStack.playSlideAnim();
		foreach (CardStack cs in playStacks) {
			if (cs.onStack == card.cardStack) {
				cs.setStackPosition(card.cardStack.getNextCardPosition());
				cs.playSlideAnim();
			}
		}
		selectMode(revealPowerupMode = false);
		setCanUndo(false);
		Debug.Log("EXIT REVEAL MODE");
		showPowerups(true);
	}
	
	/// <summary>
	/// Picks an ace at random from every stack but the foundations and moves it to the first empty
	/// foundation. Callers check acesAvail first, so dest is found. The move scores like any
	/// foundation play.
	/// </summary>
	private void freeAce() {
		List<PlayingCard> cardsUnderMe = new List<PlayingCard>();
		
		foreach (PlayingCard pc in cards) {
			if ( (pc.faceValue == 0) && (pc.cardStack.type != CardStack.Type.FOUNDATION) ) {
				cardsUnderMe.Add(pc);
			}
		}
		
		Debug.Log(cardsUnderMe.Count + " Aces found");
		
		if (cardsUnderMe.Count == 0) {
			Debug.Log("Could not find Ace cards in non foundation stacks");
			return;
		}
		
		PlayingCard card = cardsUnderMe[UnityEngine.Random.Range(0,cardsUnderMe.Count)];
		
		CardStack orig = card.cardStack;
		
		CardStack dest = null;
		
		for (int i=0; i<foundationStacks.Length; i++) {
			if (foundationStacks[i].stackSize() == 0) {
				dest = foundationStacks[i];
				break;
			}
		}
		
		orig.removeCard(card);
		dest.addCard(card);
		
		orig.arrangeStack();
		orig.playSlideAnim();
		dest.arrangeStack();
		dest.playSlideAnim();
		
		foreach (CardStack cs in playStacks) {
			if (cs.onStack == orig) {
				cs.setStackPosition(orig.getNextCardPosition());
				cs.playSlideAnim();
			}
		}
		playGainPoints(dest);
		calculateWinnings();
		// Scores at once but delays the label update by countUpCashPayoutDelay so it lines up with
		// the coin animation.
		Invoke("updateDisplay", countUpCashPayoutDelay);
		setCanUndo(false);
	}
	
	/// <summary>
	/// Moves a face-down card face up onto the dealt pile.
	/// </summary>
	private void pluckCard(PlayingCard card) {
		CardStack orig = card.cardStack;
		orig.removeCard(card);
		dealtStack.addCard(card);
		orig.arrangeStack();
		orig.playSlideAnim();
		dealtStack.arrangeStack();
		dealtStack.playSlideAnim();
		
		// Keeps at most three cards splayed past the splay root; for example, with 5 cards and
		// root 1, 4 > 3 moves the root to 2.
		if((dealtStack.stackSize() - dealtStack.getSplayRoot() > 3)) {
			dealtStack.setSplayRoot(dealtStack.getSplayRoot()+1);
			dealtStack.arrangeStack();
			dealtStack.playSlideAnim();
		}
		
		foreach (CardStack cs in playStacks) {
			if (cs.onStack == orig) {
				cs.setStackPosition(orig.getNextCardPosition());
				cs.playSlideAnim();
			}
		}
		
		selectMode(pluckPowerupMode = false);
		setCanUndo(false);
		Debug.Log("EXIT PLUCK MODE");
		showPowerups(true);
	}
	
	/// <summary>
	/// Picks a face-down card uniformly by position among all face-down cards and x-rays its whole
	/// stack, so taller stacks are picked more often.
	/// </summary>
	private void xrayRandomStack() {
		int cardsInHidden = 0;
		foreach (PlayingCard pc in cards) {
			if (pc.cardStack.type == CardStack.Type.HIDDEN_STACK) {
				cardsInHidden++;
			}
		}
		
		cardsInHidden = RandomSet.singleInRange(1,cardsInHidden);
		
		CardStack xrayStack = null;
		foreach (PlayingCard pc in cards) {
			if (pc.cardStack.type == CardStack.Type.HIDDEN_STACK) {
				cardsInHidden--;
				// The counter goes negative after the match, so only the chosen card's stack is
				// assigned.
				if (cardsInHidden == 0) {
					xrayStack = pc.cardStack;
				}
			}
		}
		
		xrayStack.xrayStack(true);
		xrayStack.arrangeStack();
		xrayStack.playSlideAnim();
		foreach (CardStack cs in playStacks) {
			if (cs.onStack == xrayStack) {
				cs.setStackPosition(xrayStack.getNextCardPosition());
				cs.playSlideAnim();
			}
		}
		setCanUndo(false);
	}

	/// <summary>
	/// Clears x-ray from every card, lays the stacks out again, and sets the timer back to -1, so
	/// Update stops counting.
	/// </summary>
	private void xrayExpire() {
		foreach (PlayingCard pc in cards) {
			pc.setXRayed(false);
		}
		rearrangeStacks();
		xrayPowerupTime = -1;
		Debug.Log("XRAY MODE EXPIRED");
		
		showPowerups(true);
	}

	/// <summary>
	/// Gathers every draw-pile and face-down card, then refills the draw stack and each hidden
	/// stack to its old size from indexes rolled out of downindexes.
	/// </summary>
	private void shuffleFacedowns() 
	{
		List<PlayingCard> downcards = new List<PlayingCard>();
		RandomSet downindexes = new RandomSet();
		
		for (int i=0;i<cards.Count;i++) 
		{
			
			if (cards[i].cardStack.type == CardStack.Type.DRAW_PILE ||
				cards[i].cardStack.type == CardStack.Type.HIDDEN_STACK) {
				downcards.Add(cards[i]);
			}
		}
		
		downindexes.addIntRange(0,downcards.Count-1);
		
		CardStack.animStagger = 0f;
		CardStack.animStaggerGap = 0.033f;
		
		shuffleToStack(drawStack, downcards, downindexes);
		
		foreach(CardStack cs in hiddenStacks) {
			shuffleToStack(cs, downcards, downindexes);
		}
		rearrangeStacks();
		setCanUndo(false);
	}
	
	/// <summary>
	/// Reads the size before clearing, because clearStack empties the count that the refill loop
	/// needs.
	/// </summary>
	private void shuffleToStack(CardStack stack, List<PlayingCard> downcards, RandomSet downindexes) {
		int stacksize = stack.stackSize();
		stack.clearStack();
		for (int i=0;i<stacksize;i++) {
			stack.addCard(downcards[downindexes.roll()]);
		}
		stack.arrangeStack();
		stack.playSlideAnim(true);
	}
	
	/// <summary>
	/// Sets every card's selection flag, used in reveal and pluck mode, then lays the stacks out
	/// again so the change shows.
	/// </summary>
	private void selectMode(bool on) {
		foreach (PlayingCard pc in cards) {
			pc.selectMode = on;	
		}
		rearrangeStacks();
	}
	
	/// <summary>
	/// Lays out every stack again; a play stack is placed after its hidden stack, so hidden stacks
	/// must be arranged first.
	/// </summary>
	private void rearrangeStacks() {
		for(int i=0;i<hiddenStacks.Length;i++) {
			hiddenStacks[i].arrangeStack();
			hiddenStacks[i].playSlideAnim();
			playStacks[i].setStackPosition(hiddenStacks[i].getNextCardPosition());
			playStacks[i].playSlideAnim();
		}
		for(int i=0;i<foundationStacks.Length;i++) {
			foundationStacks[i].arrangeStack();
			foundationStacks[i].playSlideAnim();	
		}
		drawStack.arrangeStack();
		drawStack.playSlideAnim();
		dealtStack.arrangeStack();
		dealtStack.playSlideAnim();
	}
	
	/// <summary>
	/// Adds one flip and keeps the result at least 1; for example, 0 becomes 1 and 2 becomes 3.
	/// </summary>
	private void addOneMoreFlip() {
		setFlipsLeft(Math.Max(1,flipsLeft+1));
	}

	private IEnumerator doOneMoreFlipEffect()
	{
		NGUITools.SetActive(OneMoreFlipEffect, true);

		yield return new WaitForSeconds(6);

		NGUITools.SetActive(OneMoreFlipEffect, false);
	}

	/// <summary>
	/// Plays the next card onto the shortest foundation (the first on ties), or a free ace when one
	/// is empty. The next face value equals the pile size, because face value 0 is the ace; a pile
	/// of three looks for face value 3 in the suit of its top card. During AUTO_COMPLETE,
	/// calculateWinnings re-schedules this until the board is full.
	/// </summary>
	private void getFreeCard() 
	{
		int lowFaceValue = 13;
		int foundationindex = 0;
		for (int i=0;i<foundationStacks.Length;i++) 
		{
			if (foundationStacks[i].stackSize() < lowFaceValue) 
			{
				lowFaceValue = foundationStacks[i].stackSize();
				foundationindex = i;
			}
		}
		
		if (lowFaceValue == 0) 
		{
			freeAce();
			return;
		}
		int suit = foundationStacks[foundationindex].topCard().suit;

		PlayingCard toFind = null;
		foreach (PlayingCard pc in cards) {
				if (pc.faceValue == lowFaceValue && pc.suit == suit) {
				toFind = pc;
			}
		}

		if (toFind == null) { return; }
		CardStack orig = toFind.cardStack;
		orig.removeCard(toFind);
		foundationStacks[foundationindex].addCard(toFind);
		orig.arrangeStack();
		orig.playSlideAnim();
		foundationStacks[foundationindex].arrangeStack();
		foundationStacks[foundationindex].playSlideAnim();
		foreach (CardStack cs in playStacks) {
			if (cs.onStack == orig) {
				cs.setStackPosition(orig.getNextCardPosition());
				cs.playSlideAnim();
			}
		}
		playGainPoints(foundationStacks[foundationindex]);
		calculateWinnings();
		Invoke("updateDisplay", countUpCashPayoutDelay);
		setCanUndo(false);
	}

	public void FirstCoinHasReachedDestination()
	{
		updateDisplay();
	}
	/// <summary>
	/// Counts the labels up from lastWinnings when the score rose, and otherwise jumps straight to
	/// the new value. The labels are disabled while start and target are set, then enabled again.
	/// </summary>
	private void updateDisplay() {
		winningsDuelLabel.enabled = winningsLabel.enabled = false;
		winningsLabel.countDuration = winningsDuelLabel.countDuration = 1f;
		if (lastWinnings < winnings)
		{	// count up from the previous winnings
			winningsLabel.startValue = winningsDuelLabel.startValue = lastWinnings;
			winningsLabel.targetValue = winningsDuelLabel.targetValue = winnings;
		}
		else
		{
			winningsLabel.startValue = winningsDuelLabel.startValue = winnings;
			winningsLabel.targetValue = winningsDuelLabel.targetValue = winnings;
		}
		winningsDuelLabel.enabled = winningsLabel.enabled = true;
		lastWinnings = winnings;
		uiController.UpdateUI();
	}

	/// <summary>
	/// Rebuilds the bet tables, only while idle. SOLO: the base is credits clamped to at least
	/// 11000 and at most hardMaxBet; setpoint i is BET_PERCENTAGES[i-1] of that base, truncated to
	/// a multiple of 11. DUELS flattens every league's bets into one list.
	/// </summary>
	public void calcBetAmounts()
	{
		if (playing != PlayState.NOT)
		{
			return;
		}

		if(gameType == GameType.SOLO)
		{
			decimal minDenom = Math.Min(Math.Max(App.Player.credits, 11000), Economy.hardMaxBet);

			betSetpoints[0] = 55;
			for (int i = 1; i < betSetpoints.Length; i++)
			{
				// Example: with 20000 credits, setpoint 1 is truncate(0.02 * 20000 / 11) * 11 = 36
				// * 11 = 396, and setpoint 6 is 1818 * 11 = 19998.
				decimal newBet = Math.Truncate(BET_PERCENTAGES[i - 1] * minDenom / 11) * 11;
				betSetpoints[i] = newBet;
				if (bet >= newBet)
				{
					betIndex = i;
				}
			}

			if (bet > App.Player.credits)
			{
				setMaxBet();
			}
		}
		else if(gameType == GameType.DUELS)
		{
			betSetpointsDuels.Clear();
			for (int a = 0; a < Economy.duelsLeagueBet.Length; a++)
			{
				for (int b = 0; b < Economy.duelsLeagueBet[a].Length; b++)
				{
					betSetpointsDuels.Add(Economy.duelsLeagueBet[a][b]);
				}
				
			}
			// The flattened list is in league order, bronze first, so one betIndex also identifies
			// the league.
			bet = betSetpointsDuels[betIndex];
		}

		updateBetControls();

		
	}

	/// <summary>
	/// SOLO: tier i is locked below level i and greyed out when unaffordable, and the per-card
	/// value bet/11 is shown. DUELS: the league is found from the cumulative league lengths.
	/// </summary>
	void updateBetControls() {
		if(gameType == GameType.SOLO)
		{
			Betting[] bis = uiController.betInfos;
			for (int i=0;i<betSetpoints.Length;i++) 
			{
				bis[i].betAmount = betSetpoints[i];
				bis[i].betIndex = i;
				bis[i].isLocked = App.Player.level < i;
				bis[i].GreyOut(betSetpoints[i] > App.Player.credits);
				bis[i].Refresh();
			}

			uiController.SetBetDetails(bet/11);
		}
		else if (gameType == GameType.DUELS)
		{
			// Example: with three bets per league, index 7 is past 3+3 but not 3+3+3, so GOLD.
			if (betIndex >= Economy.duelsLeagueBet[3].Length + Economy.duelsLeagueBet[2].Length + Economy.duelsLeagueBet[1].Length + Economy.duelsLeagueBet[0].Length)
			{
				duelsLeagueType = League.Type.DIAMOND;
			}
			else if (betIndex >= Economy.duelsLeagueBet[2].Length + Economy.duelsLeagueBet[1].Length + Economy.duelsLeagueBet[0].Length)
			{
				duelsLeagueType = League.Type.PLATINUM;
			}
			else if (betIndex >= Economy.duelsLeagueBet[1].Length + Economy.duelsLeagueBet[0].Length)
			{
				duelsLeagueType = League.Type.GOLD;
			}
			else if (betIndex >= Economy.duelsLeagueBet[0].Length)
			{
				duelsLeagueType = League.Type.SILVER;
			}
			else
			{
				duelsLeagueType = League.Type.BRONZE;
			}
			for (int a = 0; a < duelsLeagueBetBorder.Length; a++)
			{
				duelsLeagueBetBorder[a].spriteName = "frame_league_" + duelsLeagueType.ToString().ToLower();
			}
			duelsLeagueBetLabel.text = Localization.Localize(duelsLeagueType.ToString(), "") + " " + Localization.Localize("league", "");
			duelsLeagueBetLabel.color = duelsLeagueBetLabelColor[(int)duelsLeagueType];
		}

		uiController.SetBetMainLabel(bet);
	}

	/// <summary>
	/// Takes a fraction and shows a percentage; for example, 0.15 shows as "BIG BET +15%", and the
	/// group is hidden at 0.
	/// </summary>
	public void ShowXpMultiplier(float multiplier)
	{
		float num = multiplier * 100;
		xpMultiplierLabel.text = string.Format("BIG BET +{0}%", num);
		NGUITools.SetActive(xpMultiplierGroup, multiplier > 0);
	}
	
	/// <summary>
	/// SOLO: stops at a locked tier, and falls back to setMaxBet when the next tier is missing or
	/// unaffordable. DUELS: steps through the flattened list and stops at its end.
	/// </summary>
	public void plusBetButton() {
		if (playing != PlayState.NOT) {
			return;
		}
		if(gameType == GameType.DUELS)
		{
			if(betIndex + 1 >= betSetpointsDuels.Count)
			{
				return;
			}
			betIndex++;
			bet = betSetpointsDuels[betIndex];
		}
		
		if(gameType == GameType.SOLO)
		{
			if (betIndex + 1 < betSetpoints.Length && uiController.betInfos[betIndex + 1].isLocked)
			{
				return;
			}
			if(betIndex + 1 >= betSetpoints.Length || App.Player.credits < betSetpoints[(betIndex+1)]  ) {
				setMaxBet();
			} else {
				betIndex = betIndex + 1;
				bet = betSetpoints[betIndex];
			}
		}
		

		updateBetControls();
		
		uiController.ShowBetInfo();
	}
	
	public void minusBetButton() {
		if (playing != PlayState.NOT) {
			return;
		}
		// Steps down only when bet sits exactly on its setpoint; a bet between setpoints, for
		// example 700 between 396 and 990, first drops back to its own setpoint of 396.
		if ((gameType == GameType.SOLO && bet == betSetpoints[betIndex]) || (gameType == GameType.DUELS && bet == betSetpointsDuels[betIndex]))
		{
			betIndex = Math.Max(betIndex - 1, 0);
		}
		
		bet = (gameType == GameType.SOLO)? betSetpoints[betIndex] : betSetpointsDuels[betIndex];


		updateBetControls();

		uiController.ShowBetInfo();
	}

	/// <summary>
	/// Jumps to the first bet of the next league; at DIAMOND the index is left alone.
	/// </summary>
	public void rightDuelsBetButton()
	{
		if (playing != PlayState.NOT)
		{
			return;
		}

		if (duelsLeagueType == League.Type.PLATINUM)
		{
			betIndex = Economy.duelsLeagueBet[3].Length + Economy.duelsLeagueBet[2].Length + Economy.duelsLeagueBet[1].Length + Economy.duelsLeagueBet[0].Length;
		}else if (duelsLeagueType == League.Type.GOLD)
		{
			betIndex = Economy.duelsLeagueBet[2].Length + Economy.duelsLeagueBet[1].Length + Economy.duelsLeagueBet[0].Length;
		}else if(duelsLeagueType == League.Type.SILVER)
		{
			betIndex = Economy.duelsLeagueBet[1].Length + Economy.duelsLeagueBet[0].Length;
		}else if(duelsLeagueType == League.Type.BRONZE)
		{
			betIndex = Economy.duelsLeagueBet[0].Length;
		}
		

		bet = betSetpointsDuels[betIndex];

		updateBetControls();
	}

	/// <summary>
	/// Jumps to the first bet of the previous league; at BRONZE the index is left alone.
	/// </summary>
	public void leftDuelsBetButton()
	{
		if (playing != PlayState.NOT)
		{
			return;
		}

		if (duelsLeagueType == League.Type.DIAMOND)
		{
			betIndex = Economy.duelsLeagueBet[2].Length + Economy.duelsLeagueBet[1].Length + Economy.duelsLeagueBet[0].Length;
		}else if (duelsLeagueType == League.Type.PLATINUM)
		{
			betIndex = Economy.duelsLeagueBet[1].Length + Economy.duelsLeagueBet[0].Length;
		}else if(duelsLeagueType == League.Type.GOLD)
		{
			betIndex = Economy.duelsLeagueBet[0].Length;
		}else if(duelsLeagueType == League.Type.SILVER)
		{
			betIndex = 0;
		}

		bet = betSetpointsDuels[betIndex];
		
		updateBetControls();
	}

	/// <summary>
	/// Picks a SOLO tier directly, ignoring unaffordable tiers; the numbered flyout handlers below
	/// map 1 to 7 onto indexes 6 down to 0.
	/// </summary>
	public void betFlyoutSelected(int index) {
		if (playing != PlayState.NOT) {
			return;
		}
		if(App.Player.credits < betSetpoints[index]) {
			return;
		}

		bet = betSetpoints[index];
		betIndex = index;
		updateBetControls();
	}
	
	public void betFlyout1Selected() {
		betFlyoutSelected(6); 
	}
	public void betFlyout2Selected() {
		betFlyoutSelected(5); 
	}
	public void betFlyout3Selected() {
		betFlyoutSelected(4); 
	}
	public void betFlyout4Selected() {
		betFlyoutSelected(3); 
	}
	public void betFlyout5Selected() {
		betFlyoutSelected(2); 
	}
	public void betFlyout6Selected() {
		betFlyoutSelected(1); 
	}
	public void betFlyout7Selected() {
		betFlyoutSelected(0); 
	}
	
	/// <summary>
	/// Asks for the hard maximum and lets snapBetToRange cut it to what the credits allow.
	/// </summary>
	private void setMaxBet()
	{
		if (playing != PlayState.NOT)
		{
			return;
		}
		bet = Economy.hardMaxBet;
		snapBetToRange();
	}

	/// <summary>
	/// Bets about a tenth of the most common bet plus 11, as a multiple of 11; for example, a mode
	/// of 1000 gives round(101.1) * 11 = 1111.
	/// </summary>
	private void SetBetFromMode()
	{
		if (playing != PlayState.NOT)
		{
			return;
		}
		decimal credMode = CurrencyMode.getCreditBetMode();
		decimal mode_11 = Math.Round((credMode + 11) * new decimal(0.1f), 0) * 11;
		bet = mode_11;
		snapBetToRange();
	}
	
	/// <summary>
	/// About 10% of credits, rounded to a multiple of 11; for example, 20000 credits gives
	/// round(181.8) = 182, then 182 * 11 = 2002.
	/// </summary>
	public void SetTenPercentBet()
	{
		if(playing != PlayState.NOT)
		{
			return;
		}

		decimal mode_11 = Math.Round(App.Player.credits / 110) * 11;
		bet = mode_11;
		snapBetToRange();
	}

	/// <summary>
	/// Limits bet to the credits truncated to a multiple of 11, itself kept between hardMinBet and
	/// hardMaxBet; with 1000 credits the cap is 990. The result is never below hardMinBet. betIndex
	/// is then re-derived.
	/// </summary>
	private void snapBetToRange()
	{
		if (playing != PlayState.NOT)
		{
			return;
		}
		decimal trimmedCredits = Math.Truncate(App.Player.credits / 11) * 11;
		trimmedCredits = Math.Min(Math.Max(trimmedCredits, Economy.hardMinBet), Economy.hardMaxBet);
		bet = Math.Min(trimmedCredits, bet);

		if (bet < Economy.hardMinBet)
		{
			bet = Economy.hardMinBet;
		}

		findBetIndex();
	}
	
	/// <summary>
	/// Sets betIndex to the highest setpoint at or below bet, with 0 when bet is below setpoint 1.
	/// </summary>
	private void findBetIndex() {
		betIndex = 0;
		while (betIndex + 1 < betSetpoints.Length && bet >= betSetpoints[betIndex + 1])
		{
			betIndex++;
		}
	}

	/// <summary>
	/// The largest bet the player could place now, using the same trim as snapBetToRange; it sets
	/// what a big win would have paid at that bet.
	/// </summary>
	private decimal getIncentedBet()
	{
		decimal trimmedCredits = Math.Truncate(App.Player.credits / 11) * 11;
		trimmedCredits = Math.Min(Math.Max(trimmedCredits, Economy.hardMinBet),Economy.hardMaxBet); 
		return trimmedCredits;
	}

	/// <summary>
	/// Applies experience and, when the level changed, sends the level-up notifications, the gift
	/// teaser below level 7, the level 7 gift flag and the achievement.
	/// </summary>
	public void expGainLevelUpStuff(int exp)
	{
		int curLevel = App.Player.level;

		applyExperience(exp);

		if (App.Player.level != curLevel)
		{
			NotificationCenter.DefaultCenter.PostNotification(this, "OnLevelUp");
			if (App.Player.level < 7)
			{
				ConnectionlessPopupManager.EnableWindow<SecretGiftTeaser>(1000,true);
			}
			if (App.Player.level == 7 && PlayerPrefs.GetInt("player_gift",0) < 1)
			{
				PlayerPrefs.SetInt("player_gift",2);
				App.Player.SaveState();
			}
			
			if (App.Player.level >= 7)
			{
				AchievementsManager.UnlockAchievement(AchievementsManager.SOLITAIRE_REACH_LEVEL_7);
			}

			NotificationCenter.DefaultCenter.PostNotification(this, "ShowRemoveAdsTip");
		}
	}

	
	/// <summary>
	/// Experience is the amount spent, capped at xpNeeded * xpThrottle, doubled or tripled during
	/// those specials, plus a betBonusMulti bonus taken from the cap before doubling. Example: 396
	/// spent, multiplier 0.15 and double XP gives 792 + 59.4, truncated to 851.
	/// </summary>
	private int experienceFromSpent(decimal credsSpent) {
		
		decimal credsSpentChunk = Math.Min(credsSpent, (decimal)(Economy.xpNeeded * Economy.xpThrottle));
		decimal bigBetBonus = credsSpentChunk * betBonusMulti;
		Debug.LogWarning("BetBonusMulti -- apply to XP: " + betBonusMulti + " bigBetBonus: " + bigBetBonus + " from base: " + credsSpentChunk);
		if (SpecialsManager.IsActive(SpecialsManager.double_xp))
		{
			credsSpentChunk *= 2;
		}
		else if (SpecialsManager.IsActive(SpecialsManager.triple_xp))
		{
			credsSpentChunk *= 3;
		}
		credsSpentChunk += bigBetBonus;
		return (int)(credsSpentChunk );

	}
	
	/// <summary>
	/// Grants at most one level per call. The extra above xpNeeded is measured against the old
	/// requirement, then capped at one below the new requirement after Economy.setLevel. Example:
	/// need 100, have 90, gain 40 makes 130, so 30 carries into the next level.
	/// </summary>
	private void applyExperience(decimal exp) {
		App.Player.experience += exp;
		
		if (App.Player.experience >= Economy.xpNeeded) {
			exp = App.Player.experience - Economy.xpNeeded;
			App.Player.level = App.Player.level + 1;

			// Read before setLevel so the comparison uses the bonus level that applied before this
			// level-up.
			int oldNextBonus = Economy.nextSecretCreditBonusLevel;
			Economy.setLevel(App.Player.level);
			if (App.Player.level == oldNextBonus)
			{
				MonoSingleton<SecretGiftIndicator>.Instance.ToggleLevelLabel(false);
				ConnectionlessPopupManager.EnableWindow<SecretGiftAnimation>(160,true);
			}	
			uiController.ShowLevelUpWindow(Economy.levelCreditBonus, App.Player.level);
			
			App.Player.experience = Math.Min(exp, Economy.xpNeeded-1);
			
			ClubManager.contribute(ClubManager.ClubPointsEarned_LevelUp, ContributionCondition.LEVEL_UP, true, true, 145, 1);
			
			if(FeatureLocker.IsFeatureUnlocked("UPDATE PROFILE", 8) && App.Player.Properties.profile_name == "Player" && hasShownUpdateProfile == false)
			{
				ConnectionlessPopupManager.EnableWindow<UpdateProfilePopup>(161, true);
				hasShownUpdateProfile = true;
			}
			MonoSingletonSelfGenerating<SaveGameManager>.Instance.showSaveProgressAdvice();
		}
		
		App.Player.SaveState();
		ServerHandler.Instance.RequestDataFlush();
	}
	
	private bool isPaused = false;
	private TimeSpan savedTimeAtPause;
	private TimeSpan gameTimer;
	private TimeSpan pauseDuration;
	private TimeSpan pauseDiffTime;
	private int frameSkip;

	private static DateTime startPause;

	/// <summary>
	/// Records the pause start and clock value for updateGameTimer. SOLO suspends on pause and
	/// resumes on return. In DUELS, allowDuelsReturn ends false on every path; the game is cashed
	/// out with a disconnect error only when a pause of five minutes or more ends mid-game and the
	/// flag cleared at the end of this method is false.
	/// </summary>
	void OnApplicationPause(bool pauseStatus)
	{
		if (pauseStatus) 
		{
			startPause = System.DateTime.UtcNow;
			savedTimeAtPause = gameTimer;
			isPaused = true;
		}

		if(!pauseStatus && hasWatchedAd)
		{
			hasWatchedAd = false;
		}

		if (gameType == GameType.SOLO)
		{
			if(pauseStatus)
			{
				suspendGame();
			}
			else
			{
				if (App.SavedGame.MustResume)
				{
					resumeGame();
				}
			}
		}
		else if (gameType == GameType.DUELS)
		{
			pauseDuration = System.DateTime.UtcNow - startPause ;
			if (pauseDuration.TotalMinutes < 5.0)
			{
					allowDuelsReturn = true;
			}
			else
			{
				allowDuelsReturn = false;
			}
			if ((playing != PlayState.NOT)&&(!allowDuelsReturn)&&(!playerWentToHelpshift))
			{
				cashOut();
				ConnectionlessPopupManager.GetWindow<ErrorPopup>().showErrorPopup(ErrorPopup.Duels_Error.DISCONNECTED);
			}
			else
			{
				allowDuelsReturn = false;
			}
		}
		playerWentToHelpshift = false;
	}
	
	void OnApplicationQuit() {
		suspendGame();
	}
	
	/// <summary>
	/// Writes the SOLO game to App.SavedGame and sets MustResume; DUELS only leaves a flag that
	/// OnDataReady reports as an abandoned game. playing is set to NOT first, so a second call does
	/// nothing.
	/// </summary>
	public void suspendGame()
	{
		if (playing == PlayState.NOT) {
			return;			// Don't do anything if the game hasn't started.
		}
		
		playing = PlayState.NOT;
		if (gameType == GameType.SOLO)
		{
			App.SavedGame.SetDecimal("bet", bet);
			App.SavedGame.SetDecimal("incentedBet", incentedBet);
			App.SavedGame.SetDecimal("betBonusMulti", betBonusMulti);
			App.SavedGame.SetInt("gameTime", gameTimeRecorded);
			App.SavedGame.SetInt("flipsLeft", flipsLeft);
			App.SavedGame.SetInt("gameMode", gameMode);
			App.SavedGame.SetBool("possibleMoveFound", possibleMoveFound);
			App.SavedGame.SetBool("_allowForceWin", _allowForceWin);
			App.SavedGame.SetBool("_usedFreeAce", _usedFreeAce);
			// A card being dragged is put back on its origin first, so the saved stacks hold all
			// 52 cards.
			if (originStack != null && playerHandStack.stackSize() > 0) {
				originStack.addStack(playerHandStack.takeStackFromIndex(0));
				originStack = null;
			}
			
			App.SavedGame.SetList("drawStack", drawStack.getSuspendData());
			App.SavedGame.SetList("dealtStack", dealtStack.getSuspendData());
			App.SavedGame.SetInt("splayRoot", dealtStack.getSplayRoot());
			
			
			List<List<int>> hiddenStacksSuspend = new List<List<int>>();
			List<List<int>> playStacksSuspend = new List<List<int>>();
			List<List<int>> foundationStacksSuspend = new List<List<int>>();
			for (int i=0;i<hiddenStacks.Length;i++) 
			{
				hiddenStacksSuspend.Add(hiddenStacks[i].getSuspendData());
				
			}
			App.SavedGame.SetList("hiddenStack", hiddenStacksSuspend);
			for (int i=0;i<playStacks.Length;i++) 
			{
				playStacksSuspend.Add(playStacks[i].getSuspendData());
				
			}
			App.SavedGame.SetList("playStack", playStacksSuspend);
			for (int i=0;i<foundationStacks.Length;i++) 
			{
				foundationStacksSuspend.Add(foundationStacks[i].getSuspendData());
				
			}
			App.SavedGame.SetList("foundationStack", foundationStacksSuspend);
			
			App.SavedGame.MustResume = true;
			App.SavedGame.SaveState();
		}
		else if (gameType == GameType.DUELS)
		{
			PlayerPrefs.SetInt("suspendDuels", 1);
		}
	}
	
	/// <summary>
	/// Rebuilds a suspended SOLO game in three steps, each flagged for the error log. MustResume is
	/// cleared only after all three succeed; any exception clears the table and returns to betting.
	/// </summary>
	public void resumeGame()
	{
		if (playing != PlayState.NOT) {
			return;			// Don't resume game if our game is already running.
		}
		
		if (cards.Count == 0) {
			return;			// Deck hasn't been created yet.
		}
		
		MonoSingleton<GameTypeManager>.Instance.initBasedOnGameType(gameType);
		
		bool paramsSuccess = false;
		bool stackDealSuccess = false;
		bool uiSetupSuccess = false;
		string isolateSuccessString = string.Empty;
		try
		{
			SetGameParamsFromSuspendedObject();
			paramsSuccess = true;
			DealStacksFromSuspendedObject();
			stackDealSuccess = true;
			SetupForResumedGame();
			uiSetupSuccess = true;
			App.SavedGame.MustResume = false;
			App.SavedGame.SaveState();
		}
		catch (Exception e)
		{
			isolateSuccessString += "paramsSuccess=" + paramsSuccess + ", stackDealSuccess=" + stackDealSuccess + ", uiSetupSuccess=" + uiSetupSuccess;
			Debug.LogError("Crash while resuming game (cleared game and recovered): " + isolateSuccessString + " " + e);
			clearGame();
			updateDisplay();
			BottomBarBetting.SetActive(true);
			BottomBarWinnings.SetActive(false);
			bringUpBetting();
		}
	}

	/// <summary>
	/// Sets playing to PLAYING and backdates lastGameStartTime by the saved seconds, so the clock
	/// carries on from where it stopped.
	/// </summary>
	void SetGameParamsFromSuspendedObject()
	{
		playing = PlayState.PLAYING;
		bet = App.SavedGame.GetDecimal("bet", 55);
		findBetIndex();
		incentedBet = App.SavedGame.GetDecimal("incentedBet", bet);
		betBonusMulti = App.SavedGame.GetDecimal("betBonusMulti", 0);
		gameTimeRecorded = App.SavedGame.GetInt("gameTime");
		lastGameStartTime = Time.time - gameTimeRecorded;
		flipsLeft = App.SavedGame.GetInt("flipsLeft", 2);
		gameMode = App.SavedGame.GetInt("gameMode", 3);
		possibleMoveFound = App.SavedGame.GetBool("possibleMoveFound", true);
		_allowForceWin = App.SavedGame.GetBool("_allowForceWin", false);
		_usedFreeAce = App.SavedGame.GetBool("_usedFreeAce", false);
		setCanUndo(false);
	}

	
	/// <summary>
	/// The splay root is set before the dealt pile reloads so its layout uses it, and each play
	/// stack is positioned over its hidden stack before filling.
	/// </summary>
	void DealStacksFromSuspendedObject()
	{
		dealtStack.setSplayRoot(App.SavedGame.GetInt("splayRoot"));
		
		reloadStack(drawStack, App.SavedGame.GetList("drawStack"));
		reloadStack(dealtStack, App.SavedGame.GetList("dealtStack"));
		
		for (int i=0;i<hiddenStacks.Length;i++) 
		{
			reloadStack(hiddenStacks[i], App.SavedGame.GetList("hiddenStack")[i] as IList);
		}
		for (int i=0;i<playStacks.Length;i++) 
		{
			playStacks[i].setStackPosition(hiddenStacks[i].getNextCardPosition());
			reloadStack(playStacks[i], App.SavedGame.GetList("playStack")[i] as IList);
		}
		for (int i=0;i<foundationStacks.Length;i++) 
		{
			reloadStack(foundationStacks[i], App.SavedGame.GetList("foundationStack")[i] as IList);
		}
	}
	
	void SetupForResumedGame()
	{
		
		MonoSingleton<GameTypeManager>.Instance.initBasedOnGameType(gameType);
		cardTable.SetActive(true);
				
		PowerupGroup.SetActive(true);
		showPowerups(true);
		
		NGUITools.SetActive(personalBestScoresPlate, false);

		topBar.Play(false);
		topBarInGame.SetActive(true);
	
		BetGroupSolo.SetActive(false);
		BetGroup.SetActive(false);
		BottomTimer.SetActive(true);

		BottomBarBetting.SetActive(false);
		BottomBarWinnings.SetActive(true);

		foundationStacksVFX.SetActive(true);
		updatePowerupsDisplay();

		freeCardsLabel.text = App.Player.Properties.freeCards.ToString();

		updateGameTimer();
		
		calculateWinnings();
		updateDisplay();
		updateFlipIndicator();
	}
	/// <summary>
	/// Refills a stack from saved card numbers and lays it out without animation.
	/// </summary>
	void reloadStack(CardStack s, IList l)
	{
		s.clearStack();
		foreach (int i in l)
		{
			s.addCard(getCardByNumber(i));
		}
		s.arrangeStack(true);
	}
	
	/// <summary>
	/// Linear search by card number; createDeck numbers cards by list index, so this finds the card
	/// at that index, or null when the number is not found.
	/// </summary>
	PlayingCard getCardByNumber(int num)
	{
		foreach (PlayingCard card in cards)
		{
			if (card.card == num)
			{
				return card;
			}
		}
		return null;
	}

	/// <summary>
	/// Each input phase has its own try so a failure in one does not skip the others; a return
	/// inside a try ends the frame. While the store is open, input is ignored.
	/// </summary>
	void Update()
	{
		updateGameTimer();

		if (showingStore)
		{
			return;
		}

		try
		{
			// While idle, tapping a card acts like pressing the bet button.
			if (playing == PlayState.NOT)
			{
				if(Input.GetMouseButtonDown(0))
				{
					RaycastHit hit = new RaycastHit();
						if(Physics.Raycast(UnityEngine.Camera.main.ScreenPointToRay(Input.mousePosition), out hit) && hit.collider.gameObject.GetComponent<PlayingCard>() != null) 
						{
						BetButton.gameObject.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
					}
				}
				else if(Input.touchCount > 0) 
				{
					Touch input = Input.GetTouch(0);
					if(input.phase == TouchPhase.Began) 
					{
						RaycastHit hit = new RaycastHit();
						if(Physics.Raycast(UnityEngine.Camera.main.ScreenPointToRay(input.position), out hit) && hit.collider.gameObject.GetComponent<PlayingCard>() != null) 
						{
							BetButton.gameObject.SendMessage("OnClick");
						}
					}
				}
				return;
			}
		}
		catch (Exception e)
		{
			Debug.LogError("CS:: Error in Solitaire.Update() while !playing: " + e.Message);
		}

		try
		{
			if(xrayPowerupTime > 0) 
			{
				xrayPowerupTime-=Time.deltaTime;
				if(xrayPowerupTime <= 0) 
				{
					xrayExpire();
				}
			}
		}
		catch (Exception x)
		{
			Debug.LogError("CS:: Error in Solitaire.Update() x ray: " + x.Message);
		}

		try
		{
			if(Input.GetMouseButtonDown(0)) 
			{
				// currentlyInteracting stops a second press from starting a new interaction while
				// one is already running, including when mouse and touch events both arrive.
				if (currentlyInteracting)
					{
						return;
					}
				currentlyInteracting = true;				
				interactionBegan(UnityEngine.Camera.main.ScreenPointToRay(Input.mousePosition));
				interactOrigin = Input.mousePosition;
				interactPos = Input.mousePosition;
				return;
			}
		}
		catch (Exception e)
		{
			Debug.LogError("CS:: Error in Solitaire.Update() while GetMouseButtonDown(0): " + e.Message);
		}

		try
		{
			if(Input.GetMouseButton(0)) 
			{
				if (!currentlyInteracting)
				{
					return;
				}
				interactDelta = Input.mousePosition-interactPos;
				interactPos = Input.mousePosition;
				interactionMove(interactDelta);
				return;
			}
		}
		catch (Exception e)
		{
			Debug.LogError("CS:: Error in Solitaire.Update() while GetMouseButton(0): " + e.Message);
		}

		try
		{
			if(Input.GetMouseButtonUp(0)) 
			{
				if (!currentlyInteracting)
				{
					return;
				}
				interactionEnd( UnityEngine.Camera.main.ScreenPointToRay(Input.mousePosition) );
				return;
			}
		}
		catch (Exception e)
		{
			Debug.LogError("CS:: Error in Solitaire.Update() while GetMouseButtonUp(0): " + e.Message);
		}

		try
		{
			if(Input.touchCount > 0) 
			{
				Touch input = Input.GetTouch(0);
				if(input.phase == TouchPhase.Began) 
				{
					if (currentlyInteracting)
					{
						return;
					}
					currentlyInteracting = true;
					interactionBegan(UnityEngine.Camera.main.ScreenPointToRay(input.position));
					interactOrigin = input.position;
					interactPos = input.position;
					return;
				}
				if(input.phase == TouchPhase.Moved) 
				{
					if (!currentlyInteracting)
					{
						return;
					}
					interactDelta = (Vector3)input.position-interactPos;
					interactPos = input.position;
					interactionMove(interactDelta);
					return;
				}
				if(input.phase == TouchPhase.Ended || input.phase == TouchPhase.Canceled) 
				{
					if (!currentlyInteracting)
					{
						return;
					}
					interactionEnd( UnityEngine.Camera.main.ScreenPointToRay(input.position) );
					return;
				}
			}
		}
		catch (Exception e)
		{
			Debug.LogError("CS:: Error in Solitaire.Update() while touchCount > 0: " + e.Message);
		}
	}
	
	private bool currentlyInteracting = false;
	private PlayingCard cardClicked;
	private CardStack originStack;
	private Vector3 interactOrigin;
	private Vector3 interactPos;
	private Vector3 interactDelta;
	private int interactFrames;
	
	private bool tapOnly;
	
	/// <summary>
	/// Snapshots every stack on press, then acts on what was hit. A tap on the empty draw-pile slot
	/// draws or recycles. In reveal or pluck mode the press is used up. Otherwise the grabbed cards
	/// move into playerHandStack: one card from the dealt pile or a foundation, or the clicked card
	/// and everything above it from a play stack.
	/// </summary>
	private void interactionBegan(Ray ray) 
	{
		if (playing != PlayState.PLAYING)
		{
			return;
		}

		makeUndoSnapshot();
		RaycastHit hit = new RaycastHit();
		if(Physics.Raycast(ray, out hit)) {
			cardClicked = hit.collider.gameObject.GetComponent<PlayingCard>();
			if(cardClicked == null) {
				CardStack cardStackClicked = hit.collider.gameObject.GetComponent<CardStack>();
				if (cardStackClicked != null && cardStackClicked.type == CardStack.Type.DRAW_PILE) {
					drawCards();
				}
				currentlyInteracting = false;
				return;
			}
			
			if (revealPowerupMode) {
				if (cardClicked.cardStack.type == CardStack.Type.HIDDEN_STACK) {
					revealCard(cardClicked);
					SoundManager.Instance.PlayButtonTap();
				}
				cardClicked = null;
				return;
			}
			
			if (pluckPowerupMode) {
				if (cardClicked.cardStack.type == CardStack.Type.HIDDEN_STACK) {
					pluckCard(cardClicked);
					SoundManager.Instance.PlayMoveCards();
				}
				cardClicked = null;
				return;
			}
			
			originStack = cardClicked.cardStack;
			
			interactFrames=0;
		
			
			if (originStack.type == CardStack.Type.DRAW_PILE) {
				cardClicked = null;
				originStack = null;
				drawCards();
				currentlyInteracting = false;
				return;
			}
			if (originStack.type == CardStack.Type.DEALT_PILE || originStack.type == CardStack.Type.FOUNDATION) {
				playerHandStack.addStack(originStack.takeLastCard());
				playerHandStack.setStackPosition(originStack.getNextCardPosition());
			}
			if (originStack.type == CardStack.Type.PLAY_STACK) {
				playerHandStack.addStack(originStack.takeStackFromCard(cardClicked));
				playerHandStack.setStackPosition(originStack.getNextCardPosition());
			}
			// A face-down card can be turned over only when its play stack is empty; the turned
			// card moves into that stack.
			if (originStack.type == CardStack.Type.HIDDEN_STACK) {
				int s=0;
				for (;s<hiddenStacks.Length;s++) {
					if (hiddenStacks[s] == originStack) {
						break;
					}
				}
				if (playStacks[s].stackSize() == 0) {
					setUndoBuffer();	// Moving a card that wasn't really flipped.
					playStacks[s].addCard(hiddenStacks[s].takeLastCard()[0]);
					playStacks[s].setStackPosition(hiddenStacks[s].getNextCardPosition());
					playStacks[s].arrangeStack(true);
				}
				SoundManager.Instance.PlayButtonTap();
				cardClicked = null;
				originStack = null;
				currentlyInteracting = false;
			}
			if (originStack != null)
			{
				originStack.markStackOrigin();
			}
		}
	}
	
	/// <summary>
	/// Converts a screen-pixel drag into UIRoot units so the hand follows the finger. Example: a
	/// 2048x1536 screen with manualHeight 768 gives adjustedWidth 1024, so both axes are scaled by
	/// 0.5.
	/// </summary>
	private void interactionMove(Vector3 delta)
	{
		if (playing != PlayState.PLAYING)
		{
			return;
		}
		if (cardClicked == null)
		{
			return;
		}
		interactFrames++;
		float manualHeight = uiRoot.manualHeight;
		float adjustedWidth = ((float)Screen.width / (float)Screen.height) * manualHeight;
		delta.x *= adjustedWidth / Screen.width;
		delta.y *= manualHeight / Screen.height;
		playerHandStack.translateStackPosition(delta);
	}
	
	/// <summary>
	/// Fewer than 8 frames held counts as a tap and goes to autoPlayHand. A drag first casts from
	/// the dragged card along +z, then along the cursor ray, and drops on the first stack that
	/// accepts the hand; a card hit stands for its stack. Otherwise the cards go back to their
	/// origin.
	/// </summary>
	private void interactionEnd(Ray cursorRay) 
	{
		if (playing != PlayState.PLAYING)
		{
			return;
		}

		bool stackFound = false;
		
		if (cardClicked == null)
		{
			cardClicked = null;
			originStack = null;
			currentlyInteracting = false;
			return;
		}

		if (interactFrames< 8) 
		{
			autoPlayHand();
			return;
		}
		
		Ray[] rays = {new Ray(cardClicked.transform.position,new Vector3(0,0,1)), cursorRay};
		
		RaycastHit hit = new RaycastHit();
		foreach (Ray ray in rays) 
		{
			if (!stackFound && Physics.Raycast(ray, out hit)) 
			{
				PlayingCard pc = hit.collider.gameObject.GetComponent<PlayingCard>();
				CardStack cs = hit.collider.gameObject.GetComponent<CardStack>();
				if (pc != null && pc.cardStack != null) {
					cs = pc.cardStack;
				}
				if (cs != null) 
				{
					if (stackFound = cs.canUserPlayStack(playerHandStack)) 
					{
						setUndoBuffer();
						cs.addStack(playerHandStack.takeStackFromIndex(0));
						cs.playSlideAnim();
						// Points play only for a card moved into a foundation from outside, not
						// for moves between foundations.
						if (cs.type == CardStack.Type.FOUNDATION && originStack != null && originStack.type != CardStack.Type.FOUNDATION) {
							playGainPoints(cs);
						}
					}
				}
			}
		}
		if (!stackFound && originStack != null) 
		{
			originStack.addStack(playerHandStack.takeStackFromIndex(0));
			originStack.playSlideAnim();
		}
		cardClicked = null;
		originStack = null;
		currentlyInteracting = false;
		
		calculateWinnings();
		Invoke("updateDisplay", countUpCashPayoutDelay);
	}
	
	/// <summary>
	/// Offers the hand to each stack in autoPlayStacks order, skipping its origin, and places it on
	/// the first that accepts it; otherwise the cards go back.
	/// </summary>
	private void autoPlayHand() 
	{
		bool stackFound = false;
		
		foreach (CardStack cs in autoPlayStacks) {
			if (!stackFound) {
				if (cs != originStack) {
					if ( (stackFound = cs.canUserPlayStack(playerHandStack) ) && cs != null) 
					{
						setUndoBuffer();
						cs.addStack(playerHandStack.takeStackFromIndex(0));
						cs.playSlideAnim();
						if (cs.type == CardStack.Type.FOUNDATION && originStack != null && originStack.type != CardStack.Type.FOUNDATION) {
							playGainPoints(cs);
						}
						
						SoundManager.Instance.PlayMoveCards();
					}
				}
			}
		}
		if (!stackFound && originStack != null) 
		{
			originStack.addStack(playerHandStack.takeStackFromIndex(0));
			originStack.playSlideAnim();
		}
		cardClicked = null;
		originStack = null;
		currentlyInteracting = false;
		
		calculateWinnings();
		Invoke("updateDisplay", countUpCashPayoutDelay);
	}
	
	/// <summary>
	/// Deals gameMode cards, or fewer when the pile is short. When the pile is empty and flips
	/// remain, the dealt pile is reversed back into the draw pile, which restores its order, and
	/// one flip is used. With no flips nothing happens.
	/// </summary>
	private void drawCards() {
		int cardsToDraw = Math.Min(drawStack.stackSize(), gameMode);
		if (cardsToDraw == 0) 
		{
			if (dealtStack.stackSize() == 0) 
			{
				return;
			}
			else if (flipsLeft > 0) 
			{
				SoundManager.Instance.PlayButtonTap();
				setUndoBuffer();
				List<PlayingCard> cardsReverseOrder = dealtStack.takeStackFromIndex(0);
				cardsReverseOrder.Reverse();
				drawStack.addStack(cardsReverseOrder);
				drawStack.playSlideAnim();
				setFlipsLeft(flipsLeft -1);
			}
		} 
		else 
		{
			setUndoBuffer();
			for (int z=0; z < cardsToDraw; z++) 
			{
				dealtStack.addCard(drawStack.takeLastCard()[0]);
				if (z == 0) {
					dealtStack.markCurrentCardAsSplayRoot();
				}
			}
			dealtStack.arrangeStack();
			dealtStack.playSlideAnim();
			
			updateFlipIndicator();
			
			SoundManager.Instance.PlayButtonTap();
			
			
			// After each draw the game checks whether any move exists. Once the draw pile is empty
			// outside CLASSIC and no move has been found, the bet is refunded and the game ends
			// through cashOut(false). Any score, or one positive check, counts as a move for the
			// rest of the game.
			if (winnings > 0)
			{
				possibleMoveFound = true;
			}
			if ( !hackedConsolationAward || drawStack.stackSize()> 0 || gameType == GameType.CLASSIC)
			{
				if (possibleMoveFound == false)
					possibleMoveFound = checkForPossibleMove();
			
				if ( possibleMoveFound || (drawStack.stackSize() > 0) || (gameType == GameType.CLASSIC) )
				{
					return;
				}
			}
			// out of cards and still no moves
			Debug.LogWarning("no possible play found for entire deal, end game with consolation prize now");
			App.Player.AddCredits(bet);// refund
			
			string header = Localization.Localize("your_bet_back", "Here's your Bet Back");
			ItemsGrantedWithDescription.ShowDecimal(Localization.Localize("no_moves_upper","NO MOVES!"),bet, 0,0,0,0, false,false, header );
			
			cashOut(false);
		}
	}
	
	/// <summary>
	/// Checks only the dealt-pile top card and the play-stack top cards against foundations and
	/// play stacks.
	/// </summary>
	bool checkForPossibleMove() {
		List<PlayingCard> topCards = new List<PlayingCard>();
		if (dealtStack.stackSize() > 0) {
			topCards.Add(dealtStack.topCard());
		}
		foreach (CardStack cs in playStacks) {
			if (cs.stackSize() > 0) {
				topCards.Add(cs.topCard());
			}
		}
		foreach (PlayingCard tc in topCards) {
			foreach (CardStack cs in autoPlayStacks) {
				if (cs.canUserPlayCard(tc)) {
					return true;
				}
			}
		}
		
		return false;
	}
	
	/// <summary>
	/// Grants the purchased flip only at level 3 or above and only for the flip package.
	/// </summary>
	public void oneMoreFlipPurchased(string packageBought)
	{
		if (App.Player.level < 3)
			return;
		
		if (packageBought == FLIP_PACKAGE_KEY) {
			addOneMoreFlip();
		}
	}
	
	/// <summary>
	/// Recomputes the score from foundation sizes after every change; nothing happens while idle.
	/// With 51 placed, or no hidden, draw or dealt cards left, it switches to AUTO_COMPLETE and
	/// schedules getFreeCard, which calls back here until all 52 are placed.
	/// </summary>
	private void calculateWinnings() 
	{
		if (playing == PlayState.NOT)
		{
			return;
		}
		
		winnings = 0;
		foreach (CardStack cs in foundationStacks) {
			winnings += cs.stackSize();
		}
		
		if (winnings == 52) {
			bigwin = true;
		}
		if (!bigwin) {
			// check for auto complete
			int cardsRemain = 0;
			foreach (CardStack cs in hiddenStacks) {
				cardsRemain +=cs.stackSize();
			}
			cardsRemain += drawStack.stackSize();
			cardsRemain += dealtStack.stackSize();
			
			if (cardsRemain == 0 || winnings == 51) {
				playing = PlayState.AUTO_COMPLETE;
				
				SoundManager.Instance.PlayBigWinLoop();

				Invoke("getFreeCard",0.2f);
			}
		}
		
		// scale winnings per foundation card by the bet.
		if (gameType == GameType.SOLO) 
		{
			winnings *= (bet/11);
		}
		
		
		// A big win stops play. SOLO credits the winnings at once, so applyAfterWinnings skips
		// them. DUELS clears bigwin before cashOut, so only the duel result path runs. CLASSIC
		// shows the time and card-count experience.
		if (bigwin) {
			playing = PlayState.NOT;

			if (gameType == GameType.SOLO) 
			{
				SoundManager.Instance.EndBigWinLoop();
				
				App.Player.AddCredits(winnings);
				
				App.Player.SaveState();

				// Advertises the bigger payout in 35% of cases when the player bet below their
				// affordable maximum; incentedWin scales this win by incentedBet/bet.
				showBigWinIncentive = bet < incentedBet && (RandomSet.singleInRange(0,99) < 35);

				incentedWin = (winnings / bet) * incentedBet;

				if(showBigWinIncentive)
				{
					Debug.LogWarning("Nice Big Win!  But, if only you had Max bet, you would have won " + incentedWin + " credits...");
				}
				

				goalReachedExpBonus = 0;
				if (null != goalReachedBigWinGroup)
				{
					NGUITools.SetActive(goalReachedBigWinGroup, (winnings >= rankGoalThreshold));
				} 
				
				if (winnings >= rankGoalThreshold)
				{
					goalReachedExpBonus = GetExpFromRecommendedBet(App.Player.Properties.rank_goal);
				}

				bigWinLabel.targetValue = winnings;
				bigWinXPLabel.targetValue = experienceFromSpent(bet)*2 + goalReachedExpBonus;
				AbstractWindowsManager.Instance.AddToQueue(bigWinWindow, 50);
				
				AchievementsManager.UnlockAchievement(AchievementsManager.SOLITAIRE_ALL_CARDS_TO_FOUNDATION);
				ClubManager.contribute(ClubManager.ClubPointsEarned_BigWin, ContributionCondition.BIG_WIN, true, true, 145, 1);
				
				SoundManager.Instance.PlayBigWin();
			}
			else if (gameType == GameType.DUELS)
			{
				SoundManager.Instance.EndBigWinLoop();
				
				bigwin = false;
				cashOut();
			}
			else if(gameType == GameType.CLASSIC)
			{
				deleteSavedClassicDeck();
				SoundManager.Instance.EndBigWinLoop();
				AbstractWindowsManager.Instance.AddToQueue(bigWinWindow, 50);
				TimeSpan ts = System.TimeSpan.FromSeconds(double.Parse(gameTimeRecorded.ToString()));
				bigWinClassicTimeLabel.text = ts.Hours.ToString("D2")+":"+ts.Minutes.ToString("D2")+":"+ts.Seconds.ToString("D2");
				bigWinClassicExpLabel.text = experienceFromSpent(1*winnings).ToString();
				MonoSingleton<ClassicHistoryPopUp>.Instance.HandleTime(gameTimeRecorded, gameMode);

				if (null != goalReachedBigWinGroup)
				{
					NGUITools.SetActive(goalReachedBigWinGroup, MonoSingleton<ClassicHistoryPopUp>.Instance.IsNewBestTime(gameTimeRecorded));
				}

				NGUITools.SetActive(retryButton, false);
				
				ClubManager.contribute(ClubManager.ClubPointsEarned_BigWin, ContributionCondition.BIG_WIN, true, true, 145, 1);
				
				SoundManager.Instance.PlayBigWin();
			}
		}
	}
	
	/// <summary>
	/// In SOLO, replays the +bet/11 popup over the foundation that scored by deactivating and
	/// reactivating it. In SOLO and CLASSIC, shows the free-ace tip once, the first time exactly
	/// one foundation is left empty.
	/// </summary>
	private void playGainPoints(CardStack foundation) 
	{
		int numEmptyFoundationStacks=0;
		
		if (gameType == GameType.SOLO) 
		{
			for (int i=0;i<foundationStacks.Length;i++) {
				if (foundation == foundationStacks[i]) {
					if (playing != PlayState.AUTO_COMPLETE) {
						SoundManager.Instance.PlayCardWin();
					}
					foundationPoints[i].SetActive(false);
					foundationPoints[i].SetActive(true);
					foundationPointLabels[i].text = "+"+(bet/11).ToString("###,##0");
				}
			}
		}
		
		if (gameType == GameType.CLASSIC || gameType == GameType.SOLO) 
		{
			for (int i=0;i<foundationStacks.Length;i++) {
				if (foundationStacks[i].stackSize() <= 0) {
					numEmptyFoundationStacks++;
				}
			}
		}
		
		if(numEmptyFoundationStacks == 1 && PlayerPrefs.GetInt("freeAce_tip",0) <= 0)
		{
			freeAceCountLabel.text = App.Player.Properties.getPowerupQuantity("reveal").ToString();
			freeAceTip.SetActive(true);
			SoundManager.Instance.PlayToolTip();
			PlayerPrefs.SetInt("freeAce_tip",1);
		}

		if (gameType == GameType.CLASSIC)
		{
			if (playing == PlayState.PLAYING)
			{
				SoundManager.Instance.PlayCardWin();
			}
		}
	}
	
	/// <summary>
	/// Records every stack and the flip count on each press; nothing is committed until
	/// setUndoBuffer runs for a real move.
	/// </summary>
	private void makeUndoSnapshot() {
		drawStack.makeUndoSnapshot();
		dealtStack.makeUndoSnapshot();
		foreach (CardStack cs in hiddenStacks) {
			cs.makeUndoSnapshot();
		}
		foreach (CardStack cs in playStacks) {
			cs.makeUndoSnapshot();
		}
		foreach (CardStack cs in foundationStacks) {
			cs.makeUndoSnapshot();
		}
		
		snapshotFlipsLeft = flipsLeft;
	}
	
	/// <summary>
	/// Commits the latest snapshot as the single undo step, so undo always goes back one move.
	/// </summary>
	private void setUndoBuffer() {
		drawStack.saveUndoState();
		dealtStack.saveUndoState();
		foreach (CardStack cs in hiddenStacks) {
			cs.saveUndoState();
		}
		foreach (CardStack cs in playStacks) {
			cs.saveUndoState();
		}
		foreach (CardStack cs in foundationStacks) {
			cs.saveUndoState();
		}
		undoFlipsLeft = snapshotFlipsLeft;
		setCanUndo(true);
	}
	
	/// <summary>
	/// Restores every stack and the flip count, then recomputes score and indicators; calling it
	/// again does nothing until another move is made.
	/// </summary>
	private void restoreUndoBuffer() {
		if (canUndo == false) {
			return;
		}
		setCanUndo(false);
		drawStack.restoreUndoState();
		dealtStack.restoreUndoState();
		foreach (CardStack cs in hiddenStacks) {
			cs.restoreUndoState();
		}
		foreach (CardStack cs in playStacks) {
			cs.restoreUndoState();
		}
		foreach (CardStack cs in foundationStacks) {
			cs.restoreUndoState();
		}
		setFlipsLeft(undoFlipsLeft);
		calculateWinnings();
		updateDisplay();
		updateFlipIndicator();
	}
	
	/// <summary>
	/// Touches the button only when the value changes.
	/// </summary>
	private void setCanUndo(bool can) {
		if (canUndo != can) {
			canUndo = can;
			undoButton.isEnabled = canUndo;
		}
	}
	
	private void setFlipsLeft(int left) {
		flipsLeft = left;
		updateFlipIndicator();
	}
	
	/// <summary>
	/// The flip indicators apply only once the draw pile is empty; the extra-flip glow needs no
	/// flips left, an unused per-game extra flip and one in stock. The out-of-flips tip shows once
	/// per install.
	/// </summary>
	private void updateFlipIndicator() 
	{
		bool toCheck = drawStack.stackSize() == 0;
		bool haveFlips = flipsLeft > 0;
		flipsRemainingIndicator.SetActive(toCheck && haveFlips);
		flipRemainingLabel.text = flipsLeft.ToString();
		FlipsLabel.text = flipsLeft.ToString();
		outOfFlipsIndicator.SetActive(toCheck && !haveFlips);
		powerupFlipGlow.SetActive(toCheck && !haveFlips && powerupsUsed[(int)POWERUPS.ONEMOREFLIP] < POWERUP_USE_LIMITS[(int)POWERUPS.ONEMOREFLIP] && UserOwnsAtLeastOne(POWERUP_NAMES[4]));
		if (toCheck && !haveFlips && PlayerPrefs.GetInt("outOfFlip_tip", 0) <= 0)
		{
			outOfFlipCountLabel.text = App.Player.Properties.getPowerupQuantity("onemoreflip").ToString();
			outOfFlipTip.SetActive(true);
			SoundManager.Instance.PlayToolTip();
			PlayerPrefs.SetInt("outOfFlip_tip", 1);
		}
	}

	private void backFromBetting()
	{
		if(!uiController.showWelcome())
		{
			BetButton.gameObject.SetActive(true);
		}
	}
	
	/// <summary>
	/// Spends one free card to play the next foundation card through getFreeCard during play on an
	/// incomplete board; with none left it opens the purchase window.
	/// </summary>
	private void usedFreeCard()
	{
		int score = 0;
		for (int i = 0; i < foundationStacks.Length; i++)
		{
			score += foundationStacks[i].stackSize();
		}
		if ((playing == PlayState.PLAYING) && (score < 52))
		{
			if(App.Player.Properties.freeCards > 0)
			{
				getFreeCard();
				App.Player.Properties.freeCards -= 1;
				
				App.Player.SaveState();
				freeCardsLabel.text = App.Player.Properties.freeCards.ToString();

				updatePowerupsDisplay();
			}else{
				ConnectionlessPopupManager.EnableWindow<BuyFreeCardsManager>(128, true);
			}
		}
	}

	/// <summary>
	/// Adds free cards, saves them, can show a purchase receipt, and refreshes the label when a
	/// table exists.
	/// </summary>
	public static void addFreeCards(int amount, ReceiptType receiptType = ReceiptType.PURCHASE, bool handleShowingReceipt = true)
	{
		App.Player.Properties.freeCards += amount;
		App.Player.SaveState();
		// show the receipt here if requested
		if(handleShowingReceipt)
		{
			List<ConsumableAmountPair> receipts = new List<ConsumableAmountPair>();
			receipts.Add(new ConsumableAmountPair(Consumable.freecards, amount, 1, receiptType));

			StoreViewUI.GetInstance().ShowReceipts(receipts,false);
		}

		if(Instance != null)
		{
			Instance.freeCardsLabel.text = App.Player.Properties.freeCards.ToString();
		}

	}
	
	/// <summary>
	/// Elapsed time since the game started, without the pause adjustments that updateGameTimer
	/// applies; DUELS uses it to compare times with the opponent.
	/// </summary>
	public TimeSpan playerTimeSpan()
	{
		return TimeSpan.FromSeconds(Time.time - lastGameStartTime);
	}

	/// <summary>
	/// Credits the amount and tells DuelsResultsManager to check pending data.
	/// </summary>
	public void addCreditsIn(decimal amt, bool updateUI = true)
	{
		App.Player.AddCredits(amt);
		if (updateUI)
		{
			updateDisplay();
		}
		DuelsResultsManager.Instance.checkPendingDataNow = true;
		App.Player.SaveState();
		NotificationCenter.DefaultCenter.PostNotification(this, "UpdatePlayerStats");
	}

	public void duelsResultToBeSaved(DuelsResultsManager.ResultForDuelsGame result, decimal playerScore, decimal playerActualTimeSeconds, string opponentName, decimal opponentScore, TimeSpan oppoTimeSpan, bool updateResult = false)
	{
		DuelsResultsManager.Instance.HandleNewResult(result,playerScore, playerActualTimeSeconds, opponentScore, (decimal)oppoTimeSpan.TotalSeconds, opponentName, updateResult);
	}
	
	private void showNewResultsPopup()
	{
		ConnectionlessPopupManager.GetWindow<DuelsResultsPopup>().showTheNewResults();
		ConnectionlessPopupManager.EnableWindow<DuelsResultsPopup>(128, true);
	}

	/// <summary>
	/// Toggles the flag read in drawCards, which ends the game with a refund as soon as the draw
	/// pile empties.
	/// </summary>
	public static void HackConsolationAward()
	{
		hackedConsolationAward = !hackedConsolationAward;
	}
}
