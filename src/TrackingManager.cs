/*
 * Reports each player action or hand outcome to App.Tracker as one event. Every public method
 * builds a fresh dictionary, adds a single key naming the action with a null value, and passes it
 * with an Events constant and false to App.Tracker.track. No state carries between calls, so the
 * methods can be called in any order and any number of times. Only QuitButton reads scene state:
 * it adds whether AdsButton is active at the moment of the call.
 */
using UnityEngine;
using System.Collections.Generic;

public class TrackingManager : MonoBehaviour {

    /// <summary>
    /// Scene object whose own active flag is sent with the quit event; QuitButton dereferences it,
    /// so it must be assigned before that method runs.
    /// </summary>
    public GameObject AdsButton;

    /// <summary>
    /// Backing field for Instance; because it is static, every caller of Instance gets the one
    /// object stored here.
    /// </summary>
    private static TrackingManager tManager;

    /// <summary>
    /// Finds the scene object on the first read, while tManager is still null, then returns that same
    /// cached object on every later read.
    /// </summary>
    public static TrackingManager Instance {
        get {
            if (tManager == null) { tManager = FindObjectOfType<TrackingManager>(); }
            return tManager;
        }
    }

    public void OpenHelpTracker()
    {
        Dictionary<string, object> HelpTrackobj = new Dictionary<string, object>();

        // The value is null because the key itself is the payload: it names which action fired,
        // and a fresh dictionary per call means Add never meets a duplicate key.
        HelpTrackobj.Add("HelpOpened", null);

        // Every method passes false as the third argument, so keep it the same in new methods to
        // send events alike.
        App.Tracker.track(Events.HELP_MENU_OPEN, HelpTrackobj, false);
    }

    public void ClosedHelpTracker()
    {
        Dictionary<string, object> HelpTrackobj = new Dictionary<string, object>();

        HelpTrackobj.Add("HelpClosed", null);

        App.Tracker.track(Events.HELP_MENU_CLOSED, HelpTrackobj, false);
    }

    public void MissingCredits()
    {
        Dictionary<string, object> ClosedMCobj = new Dictionary<string, object>();
        ClosedMCobj.Add("MissingCredits", null);
        App.Tracker.track(Events.MISSING_CREDITS, ClosedMCobj, false);
    }

    public void ContactUs()
    {
        Dictionary<string, object> ClosedMCobj = new Dictionary<string, object>();
        ClosedMCobj.Add("ContactUs", null);
        App.Tracker.track(Events.CONTACT_US, ClosedMCobj, false);
    }

    public void PlayerCardOpen()
    {
        Dictionary<string, object> MCobj = new Dictionary<string, object>();

        MCobj.Add("PlayerCardOpen", null);

        App.Tracker.track(Events.PLAYER_CARD_OPEN, MCobj, false);
    }

    public void PlayerCardClose()
    {
        Dictionary<string, object> CloseMCobj = new Dictionary<string, object>();
        CloseMCobj.Add("PlayerCardClosed", null);
        App.Tracker.track(Events.PLAYER_CARD_EXIT, CloseMCobj, false);
    }

    public void HelpPlayerCard()
    {
        Dictionary<string, object> TWcobj = new Dictionary<string, object>();
        TWcobj.Add("HelpClicked", null);
        App.Tracker.track(Events.PLAYER_CARD_HELP, TWcobj, false);
    }

    /// <summary>
    /// The three BuyItem methods differ only in key and event constant, mapping purchase slots 1, 2
    /// and 3 to PLAYER_CARD_POST_PURCHASE_1, _2 and _3.
    /// </summary>
    public void BuyItem1()
    {
        Dictionary<string, object> TWcobj = new Dictionary<string, object>();
        TWcobj.Add("BuyItem1", null);
        App.Tracker.track(Events.PLAYER_CARD_POST_PURCHASE_1, TWcobj, false);
    }

    public void BuyItem2()
    {
        Dictionary<string, object> TWcobj = new Dictionary<string, object>();
        TWcobj.Add("BuyItem2", null);
        App.Tracker.track(Events.PLAYER_CARD_POST_PURCHASE_2, TWcobj, false);
    }


    public void BuyItem3()
    {
        Dictionary<string, object> TWcobj = new Dictionary<string, object>();
        TWcobj.Add("BuyItem3", null);
        App.Tracker.track(Events.PLAYER_CARD_POST_PURCHASE_3, TWcobj, false);
    }
    
    /// <summary>
    /// Sends under BONUS_COLLECT_OPEN and is paired with CloseMegaBonus under BONUS_COLLECT_CLOSED;
    /// only the key carries the mega bonus name.
    /// </summary>
    public void OpenMegaBonus()
    {
        Dictionary<string, object> HappyHourobj = new Dictionary<string, object>();

        HappyHourobj.Add("OpenMegaBonus", null);

        App.Tracker.track(Events.BONUS_COLLECT_OPEN, HappyHourobj, false);
    }


    public void CloseMegaBonus()
    {
        Dictionary<string, object> HappyHourobj = new Dictionary<string, object>();

        HappyHourobj.Add("CloseMegaBonus", null);

        App.Tracker.track(Events.BONUS_COLLECT_CLOSED, HappyHourobj, false);
    }

    public void HappyHourOpen()
    {
        Dictionary<string, object> HappyHourobj = new Dictionary<string, object>();

        HappyHourobj.Add("HappyHourOpen", null);

        App.Tracker.track(Events.HAPPY_HOUR_OPENED, HappyHourobj, false);
    }

    public void HappyHourClose()
    {
        Dictionary<string, object> HCallBackobj = new Dictionary<string, object>();
        HCallBackobj.Add("HappyHourClose", null);
        App.Tracker.track(Events.HAPPY_HOUR_CLOSED, HCallBackobj, false);
    }

    /// <summary>
    /// This method and StoreOpenList both send STORE_OPENED. Only the key (MoreChipButton here,
    /// StoreOpenDropdown there) tells which control opened the store, so the two keys must stay
    /// distinct.
    /// </summary>
    public void StoreOpenCredits()
    {
        Dictionary<string, object> SOpenClickobj = new Dictionary<string, object>();
        
        SOpenClickobj.Add("MoreChipButton", null);
        
        App.Tracker.track(Events.STORE_OPENED, SOpenClickobj, false);
    }

    public void StoreClose()
    {
        Dictionary<string, object> CloseSClickobj = new Dictionary<string, object>();
        CloseSClickobj.Add("StoreClose", null);
        App.Tracker.track(Events.STORE_CLOSED, CloseSClickobj, false);
    }

    public void StoreOpenList()
    {
        Dictionary<string, object> SClickobj = new Dictionary<string, object>();
        SClickobj.Add("StoreOpenDropdown", null);
        App.Tracker.track(Events.STORE_OPENED, SClickobj, false);
    }
    
    public void DoubleBetButton()
    {
        Dictionary<string, object> DoubleBetobj = new Dictionary<string, object>();
                
        DoubleBetobj.Add("DoubleBetClicked", null);

        App.Tracker.track (Events.GAMEPLAY_DOUBLE_BET, DoubleBetobj, false);
    }

    /// <summary>
    /// BetAllButton, BetAllYes and BetAllNo all share GAMEPLAY_BET_ALL. The keys BetAllOpen,
    /// BetAllChips and CancelBetAll are what separate the three steps in the data.
    /// </summary>
    public void BetAllButton()
    {
        Dictionary<string, object> BetAllobj = new Dictionary<string, object>();

        BetAllobj.Add("BetAllOpen", null);

        App.Tracker.track(Events.GAMEPLAY_BET_ALL, BetAllobj, false);
    }

    public void BetAllYes()
    {
        Dictionary<string, object> BetAllobj = new Dictionary<string, object>();

        BetAllobj.Add("BetAllChips", null);
        
        App.Tracker.track(Events.GAMEPLAY_BET_ALL, BetAllobj, false);
    }

    public void BetAllNo()
    {
        Dictionary<string, object> BANoWobj = new Dictionary<string, object>();

        BANoWobj.Add("CancelBetAll", null);

        App.Tracker.track(Events.GAMEPLAY_BET_ALL, BANoWobj, false);
    }
    
    public void QuitButton()
    {
        Dictionary<string, object> QuitButtobj = new Dictionary<string, object>();

        QuitButtobj.Add("QuitButtonPressed", null);

        // activeSelf is the button's own flag, so it reads true even when a parent is inactive.
        // The value reflects the button's state when this runs, for example false if it was hidden
        // earlier in the same frame.
        QuitButtobj.Add("AddsButtonShown", AdsButton.activeSelf);

        App.Tracker.track (Events.GAMEPLAY_QUIT, QuitButtobj, false);
    }
    
    /// <summary>
    /// Stand, hit, double down and split each send their own GAMEPLAY event with one key, so every
    /// button press is one event.
    /// </summary>
    public void StandButton()
    {
        Dictionary<string, object> StandButtobj = new Dictionary<string, object>();
               
        StandButtobj.Add("StandButtonPressed", null);
     
        App.Tracker.track (Events.GAMEPLAY_STAND, StandButtobj, false);
    }
    
    public void HitButton()
    {
        Dictionary<string, object> HitButtobj = new Dictionary<string, object>();

        HitButtobj.Add("HitButtonPressed", null);

        App.Tracker.track (Events.GAMEPLAY_HIT, HitButtobj, false);
    }
    
    public void DoubleDownButton()
    {
        Dictionary<string, object> DoubleButtobj = new Dictionary<string, object>();

        DoubleButtobj.Add("DoubleDownButtonPressed", null);

        App.Tracker.track (Events.GAMEPLAY_DOUBLE_DOWN, DoubleButtobj, false);
    }
    
    public void SplitButton()
    {
        Dictionary<string, object> SplitButtobj = new Dictionary<string, object>();
       
        SplitButtobj.Add("SplitButtonPressed", null);
       
        App.Tracker.track (Events.GAMEPLAY_SPLIT, SplitButtobj, false);
    }
    
    /// <summary>
    /// WIN, LOSE, PUSH, BLACKJACK and BUST report hand outcomes with one event constant each. The
    /// caller decides which outcome applies; nothing here inspects the hand.
    /// </summary>
    public void WIN()
    {
        Dictionary<string, object> WINobj = new Dictionary<string, object>();
                
        WINobj.Add("HandWin", null);

        App.Tracker.track (Events.GAMEPLAY_WIN, WINobj, false);
    }
    
    public void LOSE()
    {
        Dictionary<string, object> LOSEobj = new Dictionary<string, object>();
                
        LOSEobj.Add("HandLose", null);

        App.Tracker.track (Events.GAMEPLAY_LOSE, LOSEobj, false);
    }
    
    public void PUSH()
    {
        Dictionary<string, object> PUSHobj = new Dictionary<string, object>();
                
        PUSHobj.Add("HandPush", null);

        // A push has its own constant, separate from WIN and LOSE, so a tied hand is counted as
        // neither.
        App.Tracker.track (Events.GAMEPLAY_PUSH, PUSHobj, false);
    }
    
    public void BLACKJACK()
    {
        Dictionary<string, object> BLACJACKobj = new Dictionary<string, object>();
                
        BLACJACKobj.Add("HandBlackjack", null);

        App.Tracker.track (Events.GAMEPLAY_BLACKJACK, BLACJACKobj, false);
    }
    
    public void BUST()
    {
        Dictionary<string, object> BUSTobj = new Dictionary<string, object>();
                
        BUSTobj.Add("HandBust", null);

        App.Tracker.track (Events.GAMEPLAY_BUST, BUSTobj, false);
    }
}
