/*
 * Coordinates what happens when the player runs out of credits. Show is guarded by the showing
 * flag. It enables the out-of-credits popup, stops if a consolation award is shown, records the
 * current balance, and marks non-purchasers for an interstitial. The flow then waits for the
 * store-close or sales-close notifications registered in Awake. If credits rose above the recorded
 * balance, CancelFlow resets every flag. Otherwise, the first store close shows the delayed ad
 * window and possibly the more-games popup. The scene instance is found lazily and cached.
 */
using Common.Popups;
using pririto.plugins;
using UnityEngine;

public class OOCFlow : MonoBehaviour
{
    public const int priority_OutOfCreditsMessage = 10;
    public const int priority_StoreQueuePlaceHolder = 12;
    public const int priority_SalesTrigger = 11;

    public const string WhaleFlow = "WhaleFlow";
    public const string PurchaserFlow = "PurchaserFlow";
    public const string NonPurchaserFlow = "NonPurchaserFlow";

    [SerializeField] private bool logDebug;

    private static OOCFlow instance;

    private bool ShowAd;
    private bool showDisplayAd;
    private bool OOCFlowWaitingForStoreClose;

    /// <summary>
    /// The credit balance when Show ran. A higher balance later means credits were gained, and the
    /// flow is cancelled.
    /// </summary>
    private decimal initialPlayerAmount;

    public bool ShowDisplayAd
    {
        get { return showDisplayAd; }
    }

    public static OOCFlow Instance
    {
        get
        {
            if (instance == null)
            {
                // Stays null when the scene has no OOCFlow, and Show and Showing then do nothing.
                instance = FindObjectOfType<OOCFlow>();
            }

            return instance;
        }
    }

    protected bool showing;

    public static bool Showing
    {
        get { return (Instance == null) ? false : Instance.showing; }
    }

    private void Awake()
    {
        NotificationCenter.DefaultCenter.AddObserver(this, "OnStoreClose");
        NotificationCenter.DefaultCenter.AddObserver(this, "OnSalesClosed");
    }

    public static void Show()
    {
        if (null == Instance || Instance.showing)
        {
            return; //This is here for now because MCD or OOC are calling it twice in some cases
        }

        Instance.showing = true;
        ConnectionlessPopupManager.EnableWindow<OutOfCreditsMessage>(priority_OutOfCreditsMessage);

        // Resets showing so that a later Show can start again.
        if (ConsolationAward.TryShowConsolation())
        {
            Log("CS: Purchaser is Whale with consolation. Aborting.");
            Instance.showing = false;
            return;
        }

        if (null == Instance)
            return;

        Instance.initialPlayerAmount = App.Player.credits;

        string flow = FlowToShow();

        Log("CS: FLOW TO SHOW= " + flow);

        if (flow == OOCFlow.NonPurchaserFlow)
        {
            Instance.showDisplayAd = true;
        }

        // Arms the one-time follow-up that OnStoreClose performs.
        Instance.OOCFlowWaitingForStoreClose = true;
    }

    private void OnStoreClose()
    {
        if (App.Player.credits > initialPlayerAmount)
        {
            CancelFlow();
            return;
        }

        // Only the first store close after Show runs the follow-up, which then clears this flag.
        if (OOCFlowWaitingForStoreClose)
        {
            DisplayAd();
            Log("CS: Showing network bonus prompt");
            if (MoreGamesBonusManager.CanShowMoreGames)
            {
                ConnectionlessPopupManager.EnableWindow<MoreGamesPopup>();
            }
            OOCFlowWaitingForStoreClose = false;
        }

        // Reached on every store close without a credit gain, releasing the guard in Show.
        showing = false;
    }

    private void OnSalesClosed()
    {
        if (App.Player.credits > initialPlayerAmount)
        {
            CancelFlow();
            return;
        }
    }

    public void DisplayAd()
    {
        Log("CS: ON STORE CLOSE OOC showDisplayAd=" + showDisplayAd + " !IsPurchaser()=" + !AdsWrapper.IsPurchaser());

        if (showDisplayAd && !AdsWrapper.IsPurchaser())
        {
            // Cleared before showing, so one flow shows at most one ad.
            showDisplayAd = false;
            Log("CS: Showing an ad!");
            // The ad context is set on the window before it is enabled at priority 128.
            var window = ConnectionlessPopupManager.GetWindow<DelayedShowAds>();
            window.SetContext(InterstitialContext.OOCFLOW);
            ConnectionlessPopupManager.EnableWindow<DelayedShowAds>(128);
        }
    }

    public void CancelFlow()
    {
        showDisplayAd = false;
        OOCFlowWaitingForStoreClose = false;
        showing = false;
    }

    public static string FlowToShow()
    {
        return AdsWrapper.IsPurchaser() ? OOCFlow.PurchaserFlow : OOCFlow.NonPurchaserFlow;
    }

    private static bool IsFirstTimer()
    {
        // True only when no out-of-credits event has been counted and the player has made no
        // purchase.
        return (GetTimesGoneOOC() == 0 && App.Player.TotalPurchase <= 0);
    }

    private static int GetTimesGoneOOC()
    {
        return PlayerPrefs.GetInt("times_ooc", 0);
    }

    private static int IncrementTimesOOC()
    {
        int current = 0;

        if (PlayerPrefs.HasKey("times_ooc"))
        {
            current = PlayerPrefs.GetInt("times_ooc");
            current++;
            PlayerPrefs.SetInt("times_ooc", current);
        }
        else
        {
            PlayerPrefs.SetInt("times_ooc", 1);
        }

        PlayerPrefs.Save();
        return current;
    }

    private static void Log(string message)
    {
        // Logging is off unless logDebug is set on the scene instance. Messages are logged at
        // error level, with the instance's game object as context.
        if (Instance.logDebug)
        {
            Debug.LogError(message, Instance.gameObject);
        }
    }
}
