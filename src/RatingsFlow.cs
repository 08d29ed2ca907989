/*
 * Drives a feedback popup that asks players to rate the app or recommend it. On enable, static
 * gates backed by PlayerPrefs choose the rating flow or the inviter flow. Each Prompt method shows
 * one sub-window, hides the rest, and records when and at which player level it was shown. Action
 * methods then set flags or cancel counters, or grant the thank-you credits, and close the window;
 * those stored values feed the gates on later openings.
 */
using System;
using UnityEngine;

public class RatingsFlow : MonoBehaviour
{
    /// <summary>
    /// Minimum gap between rating prompts; the default last-prompt time is five such gaps in the
    /// past.
    /// </summary>
    public const int DaysBetweenPrompts = 3;
    /// <summary>
    /// Credits shown on the receipt and granted when it is collected.
    /// </summary>
    public const int ThankYouCreditsAmount = 200;

    [SerializeField] int levelsBetweenRateAndRecommend = 5;
    [SerializeField] int levelsBetweenRecommendAndPlusOne = 5;
    [SerializeField] GameObject WouldYouRecommendWindow;
    [SerializeField] GameObject RecommendWindow;
    [SerializeField] GameObject AreYouEnjoyingWindow;
    [SerializeField] GameObject ImprovementWindow;
    [SerializeField] GameObject ImprovementReceipt;
    [SerializeField] GameObject RateUsPrompt;
    [SerializeField] GameObject PlusOneBackstop;
    [SerializeField] UILabel ReceiptThankYou;
    [SerializeField] UILabel ReceiptAmount;

    private enum Flow
    {
        RATING, INVITE
    };

    private Flow CurrentFlow;

    private static RatingsFlow _Instance = null;
    /// <summary>
    /// Resolved through ConnectionlessPopupManager on first use and cached.
    /// </summary>
    public static RatingsFlow Instance
    {
        get
        {
            if(_Instance == null)
            {
                _Instance = ConnectionlessPopupManager.GetWindow<RatingsFlow>();
            }
            return _Instance;
        }
    }

    /*******************************************
     * STATIC PROPERTIES
     *******************************************/
    #region Inviter Properties
    public static string GetInviterPromptDebugExplanation()
    {
        string debugText = "INVITER PROMPT DEBUG:\n";
        debugText += "Ready to Show: " + CanShowInviterPrompt + "\n";
        debugText += "         NOT ANDROID-ANDROID. Kindle or iOS.";
        return debugText;
    }

    /// <summary>
    /// True only while DebugGame.hackInviter is set.
    /// </summary>
    public static bool CanShowInviterPrompt
    {
        get
        {
            if(DebugGame.hackInviter) return true;

            return false;
        }
    }
    #endregion Inviter Properties

    #region Rater Properties
    /// <summary>
    /// Mirrors the checks of CanShowRatingPrompt so a debug screen can show which one fails; with
    /// hackRater set it stops after the header, as the gate does.
    /// </summary>
    public static string GetRatePromptDebugExplanation()
    {
        string debugText = "RATE PROMPT DEBUG:\n";
        debugText += "Ready to Show: " + CanShowRatingPrompt + "\n";

        if(DebugGame.hackRater)
        {
            debugText += "HACKED!";
            return debugText;
        }

        debugText += "         Is network reachable? " + (App.ApiRequester.Reachable() && Application.internetReachability != NetworkReachability.NotReachable) + "\n";
        debugText += "         Has the user never Rated? " + !HasRatedApp + "\n";
        debugText += "         User canceled Rating less than twice? " + (TimesCanceledRating <= 2) + "\n";
        debugText += "         User level >= FeatureLocker required level (" +
            FeatureLocker.Instance.GetFeatureFromName("RATING PROMPT").unlockLevel + ")? " + FeatureLocker.IsFeatureUnlocked("RATING PROMPT") + "\n";

        TimeSpan timeSinceLastPromptedRating = DateTime.UtcNow - LastPromptedRating;
        double timeRemaining = DaysBetweenPrompts - timeSinceLastPromptedRating.TotalDays;
        debugText += "         Has been more than " + DaysBetweenPrompts + " days since last prompted Rating (" + LastPromptedRating.ToShortDateString() + ")? " + (timeRemaining < 0) + "\n";

        return debugText;
    }

    /// <summary>
    /// Checks stop at the first failure: debug override, both reachability tests, the stored rated
    /// flag, fewer than three cancels, the feature lock, then the day gap.
    /// </summary>
    public static bool CanShowRatingPrompt
    {
        get
        {
            if(DebugGame.hackRater) return true;

            if(!App.ApiRequester.Reachable()) return false;
            if(Application.internetReachability == NetworkReachability.NotReachable) return false;
            if(HasRatedApp) return false;
            if(TimesCanceledRating >= 3) return false;
            if(!FeatureLocker.IsFeatureUnlocked("RATING PROMPT")) return false;

            TimeSpan timeSinceLastPromptedRating = DateTime.UtcNow - LastPromptedRating;
            // Example: a last prompt 2.5 days ago gives 3 - 2.5 = 0.5 and stays blocked; 3.2 days
            // ago gives -0.2 and is allowed; exactly 3 days gives 0 and is still blocked.
            double timeRemaining = DaysBetweenPrompts - timeSinceLastPromptedRating.TotalDays;
            if(timeRemaining >= 0) return false;

            return true;
        }
    }
    #endregion Rater Properties

    #region Plus One Properties
    public static string GetPlusOnePromptDebugExplanation()
    {
        string debugText = "+1 PROMPT DEBUG:\n";
        debugText += "Ready to Show: " + CanShowInviterPrompt + "\n";

        if (Application.isEditor)
        {
            debugText += "Not supported in Unity Editor!";
            return debugText;
        }

        debugText += "         NOT ANDROID-ANDROID. Kindle or iOS.";
        return debugText;
    }
    #endregion Plus Ones
    /*******************************************
     * END STATIC PROPERTIES
     *******************************************/

    /*******************************************
     * STATIC PROPERTIES
     *******************************************/
    public static bool HasRatedApp
    {
        // Stored as an int flag: any positive value reads as true, and an unset key reads as 0,
        // which is false.
        get { return PlayerPrefs.GetInt("ratings_has_rated", 0) > 0; }
        set
        {
            int boolIndicator = (value ? 1 : 0);
            PlayerPrefs.SetInt("ratings_has_rated", boolIndicator);
            Debug.LogWarning("set HasRatedApp to " + value + " " + boolIndicator);
        }
    }

    public static bool HasInvited
    {
        get { return PlayerPrefs.GetInt("inviter_has_rated", 0) > 0; }
        set
        {
            int boolIndicator = (value ? 1 : 0);
            PlayerPrefs.SetInt("inviter_has_rated", boolIndicator);
            Debug.LogWarning("set HasInvited to " + value + " " + boolIndicator);
        }
    }

    public static bool HasPlusOned
    {
        get { return PlayerPrefs.GetInt("google_has_plusOned", 0) > 0; }
        set
        {
            int boolIndicator = (value ? 1 : 0);
            PlayerPrefs.SetInt("google_has_plusOned", boolIndicator);
            Debug.LogWarning("set HasPlusOned to " + value + " " + boolIndicator);
        }
    }

    private static DateTime LastPromptedRating
    {
        get
        {
            // A missing key or a value TryParseDate rejects both fall back to fifteen days ago (3
            // * 5), which already clears the three-day gap, so a first run can prompt at once.
            string lastPromptTimeString = PlayerPrefs.GetString("ratings_last_prompted", string.Empty);
            if(string.IsNullOrEmpty(lastPromptTimeString))
            {
                return DateTime.UtcNow.AddDays(-DaysBetweenPrompts * 5);
            }
            else
            {
                DateTime returnTime;
                if(!lastPromptTimeString.TryParseDate(out returnTime))
                {
                    returnTime = DateTime.UtcNow.AddDays(-DaysBetweenPrompts * 5);
                }
                return returnTime;
            }
        }
        set
        {
            // Written in the sortable "s" pattern (yyyy-MM-ddTHH:mm:ss), which carries no
            // time-zone suffix.
            PlayerPrefs.SetString("ratings_last_prompted", value.ToString("s"));
        }
    }

    private static DateTime LastPromptedInviter
    {
        get
        {
            string lastPromptTimeString = PlayerPrefs.GetString("inviter_last_prompted", string.Empty);
            if(string.IsNullOrEmpty(lastPromptTimeString))
            {
                return DateTime.UtcNow.AddDays(-DaysBetweenPrompts * 5);
            }
            else
            {
                // A stored value goes straight to DateTime.Parse, so text that is not a date
                // throws instead of falling back.
                DateTime returnTime = DateTime.Parse(lastPromptTimeString);
                return returnTime;
            }
        }
        set
        {
            PlayerPrefs.SetString("inviter_last_prompted", value.ToString("s"));
        }
    }

    private static DateTime LastPromptedPlusOne
    {
        get
        {
            string lastPromptTimeString = PlayerPrefs.GetString("plusOne_last_prompted", string.Empty);
            if(string.IsNullOrEmpty(lastPromptTimeString))
            {
                return DateTime.UtcNow.AddDays(-DaysBetweenPrompts * 5);
            }
            else
            {
                DateTime returnTime = DateTime.Parse(lastPromptTimeString);
                return returnTime;
            }
        }
        set
        {
            PlayerPrefs.SetString("plusOne_last_prompted", value.ToString("s"));
        }
    }

    private static int TimesCanceledRating
    {
        // Persists across sessions; the rating gate stops prompting once this count reaches 3.
        get { return PlayerPrefs.GetInt("ratings_times_canceled", 0); }
        set { PlayerPrefs.SetInt("ratings_times_canceled", value); }
    }

    private static int TimesCanceledInviter
    {
        get { return PlayerPrefs.GetInt("inviter_times_canceled", 0); }
        set { PlayerPrefs.SetInt("inviter_times_canceled", value); }
    }

    private static int TimesCanceledPlusOne
    {
        get { return PlayerPrefs.GetInt("plusOne_times_canceled", 0); }
        set { PlayerPrefs.SetInt("plusOne_times_canceled", value); }
    }

    private static int LastLevelShowedSomething
    {
        // Reads -1 before any prompt has been shown; each Prompt method overwrites it with the
        // player's level.
        get { return PlayerPrefs.GetInt("last_lvl_shown", -1); }
        set { PlayerPrefs.SetInt("last_lvl_shown", value); }
    }
    /*******************************************
     * END STATIC PROPERTIES
     *******************************************/

    void OnEnable()
    {
        // Rating takes priority; when neither gate passes, the sub-windows are left as they were.
        if(CanShowRatingPrompt)
        {
            PromptRating();
        }
        else if(CanShowInviterPrompt)
        {
            PromptInviter();
        }
    }

    private void PromptRating()
    {
        // Only AreYouEnjoyingWindow stays visible, so nothing from an earlier opening remains on
        // screen.
        NGUITools.SetActive(WouldYouRecommendWindow, false);
        NGUITools.SetActive(AreYouEnjoyingWindow, true);
        NGUITools.SetActive(ImprovementWindow, false);
        NGUITools.SetActive(ImprovementReceipt, false);
        NGUITools.SetActive(RateUsPrompt, false);
        NGUITools.SetActive(RecommendWindow, false);
        NGUITools.SetActive(PlusOneBackstop, false);
        // Stamping the time here restarts the three-day gap as soon as the prompt appears,
        // whatever the player answers.
        LastPromptedRating = DateTime.UtcNow;
        LastLevelShowedSomething = App.Player.level;
        CurrentFlow = Flow.RATING;
    }

    private void PromptInviter()
    {
        NGUITools.SetActive(WouldYouRecommendWindow, true);
        NGUITools.SetActive(AreYouEnjoyingWindow, false);
        NGUITools.SetActive(ImprovementWindow, false);
        NGUITools.SetActive(ImprovementReceipt, false);
        NGUITools.SetActive(RateUsPrompt, false);
        NGUITools.SetActive(RecommendWindow, false);
        NGUITools.SetActive(PlusOneBackstop, false);
        LastPromptedInviter = DateTime.UtcNow;
        LastLevelShowedSomething = App.Player.level;
        // Makes cancel raise the inviter counter rather than the rating one.
        CurrentFlow = Flow.INVITE;
    }

    private void PromptPlusOne()
    {
        NGUITools.SetActive(WouldYouRecommendWindow, false);
        NGUITools.SetActive(AreYouEnjoyingWindow, false);
        NGUITools.SetActive(ImprovementWindow, false);
        NGUITools.SetActive(ImprovementReceipt, false);
        NGUITools.SetActive(RateUsPrompt, false);
        NGUITools.SetActive(RecommendWindow, false);
        NGUITools.SetActive(PlusOneBackstop, true);
        LastPromptedPlusOne = DateTime.UtcNow;
        // CurrentFlow is left unchanged, so a later cancel acts on whichever flow was last
        // prompted.
        LastLevelShowedSomething = App.Player.level;
    }

    /////////////////////////////////////////
    //ACTIONS
    /////////////////////////////////////////
    private void openStore()
    {
        // The flag is set before the store opens, which keeps the rating gate closed from then on;
        // the window itself stays open.
        HasRatedApp = true;
        Application.OpenURL(App.Config.Key("marketUrl"));
    }

    private void cancel()
    {
        // CurrentFlow starts as RATING, the enum's first value, so a cancel before any prompt
        // raises the rating counter.
        if (CurrentFlow == Flow.RATING)
            CancelRating();

        if (CurrentFlow == Flow.INVITE)
            CancelInviter();
    }

    private void CancelRating()
    {
        // The increment reads the stored count and writes it back, so it lasts across sessions.
        TimesCanceledRating++;
        Debug.LogWarning("TIMES CANCELED RATING: " + TimesCanceledRating);
        NGUITools.SetActive(gameObject, false);
    }

    private void CancelInviter()
    {
        TimesCanceledInviter++;
        Debug.LogWarning("TIMES CANCELED INVITER: " + TimesCanceledInviter);
        NGUITools.SetActive(gameObject, false);
    }

    private void submittedFeedback()
    {
        NGUITools.SetActive(AreYouEnjoyingWindow, false);
        NGUITools.SetActive(ImprovementWindow, false);
        NGUITools.SetActive(ImprovementReceipt, true);
        NGUITools.SetActive(RateUsPrompt, false);
        NGUITools.SetActive(RecommendWindow, false);
        NGUITools.SetActive(PlusOneBackstop, false);

        // The localized text falls back to the given English string; {0} becomes 200, and the
        // amount label shows the same number.
        ReceiptThankYou.text = string.Format(Localization.Localize("feedback_thankyou", "Thank you for the\nfeedback! Here's\n{0} credits\nas a thank you."), ThankYouCreditsAmount.ToString());
        ReceiptAmount.text = ThankYouCreditsAmount.ToString();
    }

    private void collectedReceipt()
    {
        // Credits are added before UpdatePlayerStats is posted, so listeners that refresh on it
        // see the new total.
        App.Player.AddCredits(ThankYouCreditsAmount);
        NotificationCenter.DefaultCenter.PostNotification(this, "UpdatePlayerStats");

        NGUITools.SetActive(gameObject, false);
    }

    private void clickedRecommend()
    {
        HasInvited = true;
        NGUITools.SetActive(gameObject, false);
    }

    /// <summary>
    /// The optional message is only logged; this stores the flag, then hides the backstop and the
    /// window.
    /// </summary>
    public void ClickedGooglePlusOne(string message = "")
    {
        Debug.LogWarning("PLUS ONE CLICKED! - " + message);
        HasPlusOned = true;
        NGUITools.SetActive(PlusOneBackstop, false);
        NGUITools.SetActive(gameObject, false);
    }

    public void CanceledGooglePlusOne(string message = "")
    {
        TimesCanceledPlusOne++;
        Debug.LogWarning("TIMES CANCELED PLUSONE: " + TimesCanceledPlusOne + " - " + message);
        NGUITools.SetActive(PlusOneBackstop, false);
        NGUITools.SetActive(gameObject, false);
    }
}
