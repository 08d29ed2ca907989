/// <summary>
/// Holds the string names under which the game records analytics and currency events, plus one
/// method that builds bet-specific names. Everything is static; callers read Events.X and pass it
/// as the event name. CurrencyTracker matches SPIN_SPEND, HAND_SPEND, SPIN_WIN and HAND_WIN by
/// substring, and PERIODIC_CREDITS, PURCHASE_CREDITS and OUT_OF_CREDITS by exact, case-sensitive
/// equality. Those seven strings therefore decide which events feed its weighted statistics, while
/// all other names only add to per-name totals. Several fields share a string, and those events
/// merge under one key.
/// </summary>
public class Events
{
	/// <summary>
	/// The class holds no instance state, so constructing it serves no purpose; every member is
	/// reached through the type.
	/// </summary>
	public Events()
	{}

#region Portrait Landscape
	/// <summary>
	/// Every field here is public static and not readonly, so assigning one at runtime changes the
	/// name all later readers get, including CurrencyTracker's matching.
	/// </summary>
	public static string PLAY_PORTRAIT = "Play Portrait";
	public static string PLAY_LANDSCAPE = "Play Landscape";
#endregion

#region Location Purchase Tracking
	public static string LOCATION_PURCHASE_COUNT = "Location Purchase Count";
	public static string LOCATION_PURCHASE_CASH_SPENT = "Location Purchase Cash Spent";
#endregion

#region General
	public static string APP_OPENED = "App Opened";
	public static string LOGIN = "Login";
	public static string BUCKET = "Bucket";
	public static string PROCESSOR_TYPE = "Processor Type";
	public static string PROCESSOR_COUNT = "Processor Count";
	public static string SYSTEM_MEMORY_SIZE = "System Memory Size";
	public static string GRAPHICS_MEMORY_SIZE = "Graphics Memory Size";
	public static string GRAPHICS_DEVICE_NAME = "Graphics Device Name";
	public static string GRAPHICS_DEVICE_VENDOR = "Graphics Device Vendor";

	public static string GAME_INITIATED_FTUX = "Game Initiated";
	public static string STORE_OPEN_STORE_FTUX = "First open store";
	public static string STORE_PACKAGE_BOUGHT_FTUX = "First package";

	public static string TRANSACTION = "Transaction";

	/// <summary>
	/// CurrencyTracker treats any event name containing this text as a paid play, unless the name
	/// also contains "Free Spin" or "Bonus Spin". Its value is parsed as a decimal and becomes the
	/// last spend.
	/// </summary>
	public static string HAND_SPEND = "Hand Spend";
	/// <summary>
	/// Matched by substring, and replaced by "Weighted Hand RTP" in the weighted stat name, so
	/// "Hand Win" alone becomes "Weighted Hand RTP".
	/// </summary>
	public static string HAND_WIN = "Hand Win";

	/// <summary>
	/// No branch in CurrencyTracker checks this name or MEGABONUS_CREDITS, so those events only add
	/// their value to the totals.
	/// </summary>
	public static string LEVELUP_CREDITS = "Levelup Credits";
	/// <summary>
	/// Matched exactly. The event value is kept as text and put into a stat name, so a value of
	/// "500" later yields "Plays From Purchase 500 to OOC".
	/// </summary>
	public static string PURCHASE_CREDITS = "Purchase Credits";
	/// <summary>
	/// Matched exactly. The value must be an integer string because CurrencyTracker parses it with
	/// int.Parse. The event restarts the play counter and adds the value to "Average Bonus
	/// Collect".
	/// </summary>
	public static string PERIODIC_CREDITS = "Periodic Credits";
	public static string MEGABONUS_CREDITS = "Megabonus Credits";

	/// <summary>
	/// Same string as GAMEPLAY_LEVEL_UP, so events sent under either field are counted under one
	/// key.
	/// </summary>
	public static string LEVEL_UP = "Level Up";
	public static string BOGO = "Bogo";
	public static string BONUS = "Bonus";
	public static string DISCOUNT = "Discount";
	public static string FIRST_TIME_BUYER = "First Time Buyer";

	// bribes
	public static string BRIBES_CREDITS = "Bribe credit";
#endregion

#region SOGAMO IDENTIFIERS
	/// <summary>
	/// Unlike the display-style names, these values are short lower-case or camelCase identifiers;
	/// they are not matched anywhere in CurrencyTracker.
	/// </summary>
	public static string SOGAMO_SESSION = "session";
	public static string SOGAMO_LEVELUP = "levelUp";
	public static string SOGAMO_PURCHASE = "payment";
	public static string SOGAMO_PLAYER_ACTION = "playerAction";
	public static string SOGAMO_TOPUP = "playerTopUp";
#endregion

#region Gameplay
	public static string MAX_BET_FTUX = "Max Bet";
	public static string CHANGE_BET_FTUX = "+/ Button Clicked";

	// out of credits stuff
	public static string CURRENT_LEVEL = "Current Level";
	/// <summary>
	/// "FTUX Out of Credits" is not equal to OUT_OF_CREDITS, so it never triggers the
	/// out-of-credits statistics.
	/// </summary>
	public static string OUT_OF_CREDITS_FTUX = "FTUX Out of Credits";
	/// <summary>
	/// Matched exactly. It closes the bonus-to-out-of-credits and purchase-to-out-of-credits play
	/// counts and records them as weighted stats.
	/// </summary>
	public static string OUT_OF_CREDITS = "Out of Credits";

	public static string PURCHASE_INTENT_FTUX = "FTUX Purchase Intent";
	public static string PURCHASE_INTENT = "Purchase Intent";

	public static string PURCHASE_SUCCESSFUL_FTUX = "FTUX Real Purchase";
	public static string REAL_PURCHASE = "Real Purchase";

	public static string MOST_RECENT_PURCHASE = "Most Recent Purchase";

	public static string LIFETIME_REVENUE = "Lifetime Revenue";
	public static string APPLICATION_VERSION = "Application Version";

	public static string USE_CONSUMABLE = "Use Consumable";

	public static string CURRENT_CREDITS = "Current Credits";

	// Bet placard
	public static string BET_TIP_1 = "Showing bet tip 1";
	public static string BET_TIP_2 = "Showing bet tip 2";

	// bribes
	public static string BRIBES_BRIBE_1 = "Bribes Bribe 1";
	public static string BRIBES_BRIBE_2 = "Bribes Bribe 2";
	public static string BRIBES_BRIBE_3 = "Bribes Bribe 3";
	public static string BRIBES_BRIBE_4 = "Bribes Bribe 4";

	/// <summary>
	/// These values use lower-case underscore names, unlike most entries, and are distinct keys
	/// from any spaced spelling.
	/// </summary>
	public static string SPENDS_COUNT = "spends_count_value";

    public static string SIGNUP = "signup";
    public static string SALE = "sale";

    public static string APP_LAUNCHED = "app_launched";
    public static string FTUX_COMPLETED = "ftux_completed";

	public static string CREDITS_VALUE = "credits_value";
#endregion

#region FTUX analytics
	/// <summary>
	/// One field per level from 2 to 10; no member builds these names from a number, so a higher
	/// level has no name here.
	/// </summary>
	public static string GAMEPLAY_LEVEL_2_FTUX = "FTUX Level 2";
	public static string GAMEPLAY_LEVEL_3_FTUX = "FTUX Level 3";
	public static string GAMEPLAY_LEVEL_4_FTUX = "FTUX Level 4";
	public static string GAMEPLAY_LEVEL_5_FTUX = "FTUX Level 5";
	public static string GAMEPLAY_LEVEL_6_FTUX = "FTUX Level 6";
	public static string GAMEPLAY_LEVEL_7_FTUX = "FTUX Level 7";
	public static string GAMEPLAY_LEVEL_8_FTUX = "FTUX Level 8";
	public static string GAMEPLAY_LEVEL_9_FTUX = "FTUX Level 9";
	public static string GAMEPLAY_LEVEL_10_FTUX = "FTUX Level 10";
	/// <summary>
	/// Differs from OUT_OF_CREDITS only in the case of "credits". CurrencyTracker compares with ==,
	/// which is case-sensitive, so this one never triggers the out-of-credits statistics.
	/// </summary>
	public static string GAMEPLAY_OUT_OF_CREDITS = "Out of credits";

    public static string COUPONS_RECEIVE_COUPONS = "Coupon Received Coupons";

	public static string BRIBES_BRIBE_CHIPS = "Bribes Bribe Chips";

	public static string LEVEL_GIFT = "Received Level Gift";
	public static string BET_TIP = "Showing bet tip";

	public static string GAMEPLAY_LEVEL_UP = "Level Up";

	public static string STORE_PACK_SELECTED = "Pack clicked";
	public static string STORE_PURCHASE_SUCCESS = "Purchase successful";
	public static string STORE_PURCHASE_FAILED = "Purchase failed";

	/// <summary>
	/// The bribes, scrapbooks, coupons, bonus credits and happy hour entries here carry the same
	/// strings as their HELP_NOTIFICATION_ counterparts, so either field yields one key. "All
	/// notification changed" differs from "All notifications changed" and stays separate.
	/// </summary>
	public static string NOTIFICATAION_ALL = "All notification changed";
	public static string NOTIFICATAION_BRIBES = "Bribes notification changed";
	public static string NOTIFICATAION_SCRAPBOOKS = "Scrapbooks notification changed";
	public static string NOTIFICATAION_COUPONS = "Coupons notification changed";
	public static string NOTIFICATAION_BONUS_CREDITS = "Bonus credits notification changed";
	public static string NOTIFICATAION_HAPPY_HOUR = "Happy hour notification changed";
	public static string NOTIFICATAION_DAILY_REMINDER = "Daily reminder notification changed";
	public static string HELP_MISSING_CREDITS = "Missing Credits";
	public static string HELP_CONTACT_US = "Contact us";
	public static string HELP_NOTIFICATION_ALL_CHANGED = "All notifications changed";
	public static string HELP_NOTIFICATION_BONUS_CREDITS_CHANGED = "Bonus credits notification changed";
	public static string HELP_NOTIFICATION_BRIBES_CHANGED = "Bribes notification changed";
	public static string HELP_NOTIFICATION_EGGS_CHANGED = "Eggs notification changed";
	public static string HELP_NOTIFICATION_COUPONS_CHANGED = "Coupons notification changed";
	public static string HELP_NOTIFICATION_HAPPY_HOUR_CHANGED = "Happy hour notification changed";
	public static string HELP_NOTIFICATION_SCRAPBOOKS_CHANGED = "Scrapbooks notification changed";

	public static string EGG_COOP_OPEN_COOP = "Egg Coop Open Coop";
	public static string EGG_COOP_HATCH_EGG = "Egg Coop Hatch Egg";
	public static string EGG_COOP_GET_MORE_EGGS = "Egg Coop Get More Eggs";
	public static string EGG_COOP_HELP_CLICK = "Egg Coop Help Click";
	public static string EGG_COOP_EXIT_COOP = "Egg Coop Exit Click";

	public static string PLAYER_CARD_OPEN = "Opened player card";
	public static string PLAYER_CARD_HELP = "Showed help pop up";
	public static string PLAYER_CARD_STORE = "Clicked player card in store";
	public static string PLAYER_CARD_POST_PURCHASE_1 = "Clicked player card post purchase 1";
	public static string PLAYER_CARD_POST_PURCHASE_2 = "Clicked player card post purchase 2";
	public static string PLAYER_CARD_POST_PURCHASE_3 = "Clicked player card post purchase 3";

	public static string BONUS_COLLECT_OPEN = "Opened bonus collect";
	public static string BONUS_COLLECT_CLOSED = "Closed bonus collect";
	public static string BONUS_COLLECT_PACK = "Pack selected";

	public static string LEADERBOARDS_OPENED = "Opened leaderboards";
	public static string LEADERBOARDS_CLOSED = "Closed leaderboards";
	public static string HOURLY_LEADERBOARD_REWARD = "Hourly leaderboard reward";
	public static string DAILY_LEADERBOARD_REWARD = "Daily leaderboard reward";
	public static string WEEKLY_LEADERBOARD_REWARD = "Weekly leaderboard reward";

	public static string PROFILE_OPENED = "Opened profiles";
	public static string PROFILE_CLOSED = "Closed profiles";

	public static string HAPPY_HOUR_OPENED = "Opened happy hour";
	public static string HAPPY_HOUR_CLOSED = "Closed happy hour";
	public static string HAPPY_HOUR_CURRENT = "Current happy hour";

	public static string HELP_MENU_OPEN = "Help menu open";
	public static string HELP_MENU_CLOSED = "Help menu closed";

	public static string FIRST_TIME_OUT_OF_CREDITS = "First time out of credits";
	public static string PURCHASE_KEYS = "Purchase Keys";
	public static string PURCHASE_EGGS = "Purchase Eggs";
	public static string PURCHASE_BUNDLE = "Purchase Bundle";
	public static string PURCHASE_CHANCES = "Purchase Chances";
	public static string PURCHASE_POWERUPS = "Purchase Powerups";
	public static string PURCHASE_POWERSPIN = "Purchase Powerspin";
	public static string PURCHASE_COUPON = "Purchase Coupon";
	public static string PURCHASE_COINS = "Purchase Coins";
	public static string EGG_CREDITS = "Egg Credits";
	public static string SCRAPBOOK_CREDITS_WIN = "Scrapbook Credits Win";
	public static string SCRAPBOOK_CREDITS_SELLBACK = "Scrapbook Credits Sellback";

	public static string LEVELUP_KEYS = "Levelup Keys";
	public static string KEY_WIN = "Key Win";
	public static string KEY_USED = "Key Used";

	public static string SCRAPBOOKS_OPEN_SCRAPBOOKS = "Scrapbooks Open Scrapbooks";
	public static string SCRAPBOOKS_EXIT_SCRAPBOOKS = "Scrapbooks Exit Chests";
	public static string SCRAPBOOKS_MORE_KEYS = "Scrapbooks More Keys";
	public static string SCRAPBOOKS_MORE_CREDITS = "Scrapbooks More Credits";
	public static string SCRAPBOOKS_MORE_CHESTS = "Scrapbooks More Chests";
	public static string SCRAPBOOKS_PIECE_WON = "Scrapbooks Piece Won";
	public static string SCRAPBOOKS_COMPLETED = "Scrapbooks More Chests";
	public static string SCRAPBOOKS_OUT_OF_KEYS = "Scrapbooks Out of Keys";
	public static string SCRAPBOOKS_OPEN_CHESTS = "Scrapbooks Open Chests";

	public static string STORE_OPENED = "Store Opened";
	public static string STORE_OPENED_CREDITS = "Store Opened More Credits";
	public static string STORE_OPENED_KEYS = "Store Opened More Keys";
	public static string STORE_OPENED_EGGS = "Store Opened More Eggs";
	public static string STORE_OPENED_BUY_MORE = "Store Opened Buy More";
	public static string STORE_CLOSED = "Store Closed";
	public static string XP_GAINED = "XP Gained";

	public static string GAMEPLAY_DEAL = "Deal button clicked";
	public static string GAMEPLAY_DRAW = "Draw button clicked";
	public static string GAMEPLAY_LOSE = "Lose Hand";
	public static string GAMEPLAY_DOUBLE_BET = "Double bet button clicked";
	public static string GAMEPLAY_CHANGE_BET_BUTTON = "Change bet clicked";
	public static string GAMEPLAY_CHANGE_BET = "Bet amount changed";
	public static string GAMEPLAY_BET_ALL = "Bet all button clicked";
	public static string GAMEPLAY_QUIT = "Quit pop up open";
	public static string GAMEPLAY_QUIT_BUTTON_YES = "Yes quit button";
	public static string GAMEPLAY_QUIT_BUTTON_NO = "No quit button";
	public static string GAMEPLAY_EXIT_APP = "App closed";
	public static string GAMEPLAY_GET_KEY = "Received Free Key";
	public static string GAMEPLAY_DROPDOWN = "Dropdown";

	public static string COUPONS_INSTANT_RECEIVE_COUPON = "Coupon Instant Receive Coupons";
	public static string COUPONS_SAVE_FOR_LATER = "Coupon Save for Later Coupons";
	public static string COUPONS_OPEN_COUPONS = "Coupon Open Coupons";
	public static string COUPONS_EXIT_COUPONS = "Coupon Exit Coupons";
	public static string COUPONS_REDEEM_COUPONS = "Coupon Redeem Coupons";

	public static string LEVEL_TIP = "Showing level up tip";
	public static string GAMEPLAY_RANK_UP = "Rank Up";
	public static string GAMEPLAY_SIDEBET = "Side bet changed";
	/// <summary>
	/// "Side bet spent" contains neither "Hand Spend" nor "Spin Spend", so it does not count as a
	/// paid play.
	/// </summary>
	public static string GAMEPLAY_SIDEBET_SPENT = "Side bet spent";
	public static string GAMEPLAY_STAND = "Stand button press";
	public static string GAMEPLAY_DOUBLE_DOWN = "Double down button press";
	public static string GAMEPLAY_HIT = "Hit button press";
	public static string GAMEPLAY_SPLIT = "Split button press";
	/// <summary>
	/// "Win" contains neither "Spin Win" nor "Hand Win", so it produces no RTP statistic; the same
	/// holds for CARD_WIN.
	/// </summary>
	public static string GAMEPLAY_WIN = "Win";
	public static string GAMEPLAY_PUSH = "Push";
	public static string GAMEPLAY_BLACKJACK = "BlackJack";
	public static string GAMEPLAY_BUST = "Bust";

	public static string STORE_TAB_CHANGED = "Changed tab";

	public static string PLAYER_CARD_EXIT = "Closed player card";

	public static string BONUS_COLLECTED = "Collected Bonus";

	public static string NEW_MACHINE = "New Machine";
	public static string MISSING_CREDITS = "Missing credits";
	public static string CONTACT_US = "Contact Us";
	public static string EXIT_AD_SHOWN = "Exit Ad Shown";

	public static string CARD_NEXT_SWIPE = "Card Next Swipe";
	public static string CARD_WIN = "Card Win";
	public static string CARD_NO_WIN = "Card No Win";
#endregion

#region Blackjack Story Data
	public static string GAMEPLAY_DEAL_FTUX = "First deal";
	public static string GAMEPLAY_CHANGE_BET_FTUX = "First bet change";
	public static string GAMEPLAY_BET_ALL_FTUX = "First bet all";
	public static string GAMEPLAY_DOUBLE_FTUX = "First double";
	public static string GAMEPLAY_WIN_FTUX = "First win";
	public static string GAMEPLAY_OUT_OF_CHIPS_FTUX = "First out of chips";
	public static string GAMEPLAY_PLAYING = "Playing game";
#endregion

#region Regular Slots Data
	public static string SLOT_SELECTED_FTUX = "Slot Selected";
	/// <summary>
	/// Matched by substring, so "Spin Spend Lucky" counts as a paid play. "Free Spin Spend" also
	/// contains this text but is excluded by its "Free Spin" part.
	/// </summary>
	public static string SPIN_SPEND = "Spin Spend";
	/// <summary>
	/// Matched by substring and replaced by "Weighted Spin RTP" in the weighted stat name, keeping
	/// any text around it.
	/// </summary>
	public static string SPIN_WIN = "Spin Win";
	/// <summary>
	/// Contains "Spin Win", so CurrencyTracker enters its win branch, then skips the RTP because
	/// the name contains "Free Spin". The value still adds to the totals.
	/// </summary>
	public static string FREE_SPIN_WIN = "Free Spin Win";
	public static string FREE_SPINS_FTUX = "Free Spins";
	/// <summary>
	/// Contains no spend or win marker that CurrencyTracker checks, so only its total is kept.
	/// </summary>
	public static string MINIGAME_WIN = "Minigame Win";
	public static string PACKAGE_SELECTED = "Package Selected";
#endregion

#region Location tracking
	/// <summary>
	/// None of these location names contains "Spin Spend" or "Spin Win", so they go straight to the
	/// totals without touching the spend or play counters.
	/// </summary>
	public static string LOCATION_SPIN = "Location Spin";
	public static string LOCATION_BONUS_SPIN = "Location Bonus Spin";
	public static string LOCATION_FREE_SPIN = "Location Free Spin";
	public static string LOCATION_MINIGAME = "Location Minigame";
#endregion

#region Special Event Tracking
	public static string ALT_PAY_CREDITS = "Alt Pay Credits";
#endregion

#region Tournament Tracking
	/// <summary>
	/// "Tournament Spend" and "Tournament Win" match none of the substrings, so tournament play
	/// neither sets the last spend nor produces an RTP.
	/// </summary>
	public static string TOURNAMENT_SPEND = "Tournament Spend";
	public static string TOURNAMENT_WIN = "Tournament Win";
#endregion

#region Store Tracking
	public static string BUY_BUTTON = "Buy Button";
#endregion

#region Power Up Tracking
	public static string POWER_UP_X_RAY = "Used x-ray power up";
	public static string POWER_UP_FREE_ACE = "Used free ace power up";
	public static string POWER_UP_SHUFFLE = "Used shuffle power up";
	public static string POWER_UP_PLUCK = "Used pluck power up";
	public static string POWER_UP_ONE_MORE_FLIP = "Used one more flip power up";
	public static string POWER_UP_PACK = "Got power up pack";
#endregion

#region Tier 2 Upsell Positioning
	/// <summary>
	/// Builds the name when called, so each distinct argument becomes its own key. For example,
	/// Bet("250") gives "Bet 250". A null argument gives "Bet " because string concatenation treats
	/// null as empty.
	/// </summary>
	public static string Bet(string betSelected)
	{
		return "Bet " + betSelected;
	}
#endregion

}
