/*
 * Shows the welcome-back popup. It adds the login bonus, its VIP share, the more-games install
 * bonus and saved taps into one credit total, and each amount counts up from zero. Enabling the
 * popup refreshes the more-games state and builds the labels. While it stays open, a frame counter
 * in Update rebuilds them once if a bonus becomes collectible. CollectBonus grants the powerups
 * and total credits, marks the bonuses as collected, saves the player and closes the window,
 * either at once or through a closing animation. The PreviouslyShownBonusCollect notification
 * tells listeners whether the popup is showing.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PostLoadCollectBonus : MonoSingleton<PostLoadCollectBonus> {
    
    /// <summary>
    /// Static, so taps carry over between popups until CollectBonus resets them; they count toward
    /// the total even though their group is always hidden.
    /// </summary>
    public static int savedTaps = 0;
    /// <summary>
    /// Static, so the welcome banner appears only on the first enable while the program runs.
    /// </summary>
    private static bool hasShown = false;

    public GameObject welcomeBanner;
    public GameObject loginGroup;
    public UILabel loginBonusAmountLabel;

    public GameObject VIPGroup;
    public UILabel VIPBonusAmountLabel;
    public UILabel VIPBonusLevelLabel;

    public GameObject moreGamesGroup;
    public GameObject moreGamesBonusGroup;
    public UILabel moreGamesBonusAmountLabel;
    public UILabel moreGamesInstallLabel;

    public GameObject tapBonusGroup;
    public UILabel tapBonusAmountLabel;

    public UILabel totalBonusAmountLabel;

    public UILabel PowerupAmtLabel;

    public LoginBonusCloseAnimation loginBonusCloseAnimation;

    /// <summary>
    /// Powerups to grant on collect; nonzero only when the login bonus is collectible.
    /// </summary>
    private int bonusPowerupAmt;

    //Timer
    public DynamicCountdownLabel loginBonusTimerLabel;
    public DynamicCountdownLabel moreGamesBonusTimerLabel;
    public GameObject BGHighlight;

    [SerializeField]
    private StatViewReplicator statViewReplicator;

    /// <summary>
    /// Credits that CollectBonus grants; every UpdateLabels call recomputes it from zero.
    /// </summary>
    private decimal total;
    /// <summary>
    /// Set once a bonus becomes collectible and never cleared, so Update refreshes the labels at
    /// most once for this component.
    /// </summary>
    private bool timerDownToZero = false;
    private int internalTimer = 0;

    /// <summary>
    /// Length in seconds of each count-up animation.
    /// </summary>
    private float countDuration = 0.75f;

    void Update()
    {
        // Checks only every 15th frame: frames 15, 30, 45 and so on.
        if((++internalTimer%15) == 0)
        {
            if(timerDownToZero == false)
            {
                if(this.gameObject.activeSelf == true)
                {
                    if((LoginBonus.GetCollectState() == true) || (MoreGamesBonusManager.CanCollect == true))
                    {
                        timerDownToZero = true;
                        UpdateLabels();
                    }
                }
                
            }
            
        }
    }

    public void UpdateLabels()
    {
        // Starting from zero on every call means repeated refreshes never add an amount twice.
        total = 0;
        bonusPowerupAmt = 0;

        total += savedTaps;

        // The percent is stored as a fraction and shown times 100, so 0.1 appears as +10%.
        VIPBonusLevelLabel.text = string.Format(Localization.Localize("level_with_vip_percent_lower", "Level {0} (+{1}%)"), VipHandler.Instance.GetVIPLevel(), VipHandler.Instance.GetLoginBonusPercentByLevel() * 100);

        if (LoginBonus.GetCollectState())
        {
            if (loginGroup)
            NGUITools.SetActive(loginGroup.gameObject, true);
            if (loginBonusTimerLabel)
            NGUITools.SetActive(loginBonusTimerLabel.gameObject, false);
            NGUITools.SetActive(VIPGroup.gameObject, true);

            // The CountUp started below replaces this text right away, counting from 0.
            loginBonusAmountLabel.text = (LoginBonus.CreditsBonus).ToString(Game.numberFormat);
            int loginBonusFloat = LoginBonus.CreditsBonus;
            
            StartCoroutine(CountUp(loginBonusFloat, loginBonusAmountLabel));

            // The VIP share is the percent times the login credits. For example, 1000 credits at
            // 0.1 gives 100. The formatted string is parsed back so the total adds exactly the
            // amount shown.
            VIPBonusAmountLabel.text = (VipHandler.Instance.GetLoginBonusPercentByLevel() * loginBonusFloat).ToString(Game.numberFormat);
            total += LoginBonus.CreditsBonus;
            total += decimal.Parse((VipHandler.Instance.GetLoginBonusPercentByLevel() * loginBonusFloat).ToString(Game.numberFormat));

            // Powerups come only with the login bonus.
            bonusPowerupAmt = Economy.periodicPowerupBonus;
        }
        else
        {
            if (loginGroup)
            NGUITools.SetActive(loginGroup.gameObject, false);
            if (loginBonusTimerLabel)
            NGUITools.SetActive(loginBonusTimerLabel.gameObject, true);
            VIPBonusAmountLabel.text = "0";
        }

        // The more-games group is always shown; only its bonus part and its timer are switched.
        NGUITools.SetActive(moreGamesGroup.gameObject, true);
        moreGamesInstallLabel.text = Localization.Localize("install_games_upper", "") + " " + MoreGamesBonusManager.GamesInstalledRatio;
        if (MoreGamesBonusManager.CanCollect)
        {
            if (moreGamesBonusTimerLabel)
            NGUITools.SetActive(moreGamesBonusTimerLabel.gameObject,false);
            if (moreGamesBonusGroup)
                NGUITools.SetActive(moreGamesBonusGroup.gameObject, true);
            int moreGamesFloat = MoreGamesBonusManager.GetTotalBonus();

            StartCoroutine(CountUp(moreGamesFloat, moreGamesBonusAmountLabel));

            total += MoreGamesBonusManager.GetTotalBonus();
        }
        else
        {
            if (moreGamesBonusTimerLabel)
            NGUITools.SetActive(moreGamesBonusTimerLabel.gameObject,true);
           if( moreGamesBonusGroup)
            NGUITools.SetActive(moreGamesBonusGroup.gameObject, false);
        }

        // The tap group is always hidden, although savedTaps is already in the total.
        NGUITools.SetActive(tapBonusGroup.gameObject, false);

        // The stat view appears only when there is something to collect.
        statViewReplicator.SetStatViewActive(total > 0);

        totalBonusAmountLabel.text = total.ToString();

        PowerupAmtLabel.text = bonusPowerupAmt.ToString();
    }

    void OnEnable()
    {
        NGUITools.SetActive(BGHighlight, true);
        // Refreshed before UpdateLabels reads CanCollect.
        MoreGamesBonusManager.Instance.OpportuneRefresh();

        UpdateLabels();
        
        bool willPlay = false;
        if (LoginBonus.GetCollectState() == true)
        {
            willPlay = true;
        }
         if(MoreGamesBonusManager.CanCollect == true)
         {
             willPlay = true;
         }

         // The first enable while the program runs always shows the banner and plays the sound,
         // even if nothing can be collected.
         if (hasShown == false)
         {
             hasShown = true;
             NGUITools.SetActive(welcomeBanner, true);
             willPlay = true;
         }
         else
         {
             NGUITools.SetActive(welcomeBanner, false);
         }

         if (willPlay == true)
         {
			SoundManager.Instance.PlayWelcomeBack();
         }
         // Half a second after opening, listeners are told the popup is showing; DeactivateWindow
         // later sends false.
         Invoke("CallToInvokeToSetBoolToTrue", 0.5f);
    }

    void CallToInvokeToSetBoolToTrue()
    {
        NotificationCenter.DefaultCenter.PostNotification(this, "PreviouslyShownBonusCollect", new Hashtable() { { "ShownPopup", true } });
    }

    void CollectBonus()
    {
        // Uses the powerup amount from the last UpdateLabels.
        if (bonusPowerupAmt > 0)
        {
            Solitaire.AddPowerups(bonusPowerupAmt, false, 50, true);
        }
        
        if (LoginBonus.GetCollectState())
        {
            SoundManager.Instance.PlayBonusCollect();
            LoginBonus.BonusCollected();
			LoginBonus.setDailyGoalFlag();

            // Club points are added only when FeatureLocker reports the CLUBS feature as unlocked.
            if(FeatureLocker.IsFeatureUnlocked("CLUBS", 8))
            {
                ClubManager.contribute(ClubManager.ClubPointsEarned_CollectBonus, ContributionCondition.BONUS_COLLECT, true, true, CommunityCarnivalEvent.DescriptionKey.experience_bonus, 1);
            }
        }
        
        if (MoreGamesBonusManager.CanCollect)
        {
            MoreGamesBonusManager.CanCollect = false;
        }
        
        // Saved taps are used up by this collection.
        savedTaps = 0;
        NGUITools.SetActive(BGHighlight, false);
        
        
        NotificationCenter.DefaultCenter.PostNotification(this, "UpdatePlayerStats");

        // The tracked amount is Economy.periodicCreditBonus, not the total granted here.
        var money = new Dictionary<string, object>() { { "Amount", Economy.periodicCreditBonus.ToString() } };
        App.Tracker.track(Events.PERIODIC_CREDITS, money, false);

        ConnectionlessPopupManager.EnableWindow<LimitedTimePackage>(130, true);

        // With no close animation the window closes at once; otherwise the animation is told
        // whether anything was collected.
        if(loginBonusCloseAnimation == null)
        {
            DeactivateWindow();
        }
        else
        {
            loginBonusCloseAnimation.DoCloseAnimation(total > 0);
        }

        // Credits are added after closing starts. The total comes from the last UpdateLabels, so
        // the labels must be built before collecting.
        App.Player.AddCredits(total);
        App.Player.SaveState();
        NotificationCenter.DefaultCenter.PostNotification(this, "UpdatePlayerStats");
    }

    private void DeactivateWindow()
    {
        NotificationCenter.DefaultCenter.PostNotification(this, "UpdatePlayerStats");
        NGUITools.SetActive(this.gameObject, false);
        NotificationCenter.DefaultCenter.PostNotification(this, "PreviouslyShownBonusCollect", new Hashtable() { { "ShownPopup", false } });
    }
    /// <summary>
    /// Closes the window after delay seconds through Invoke.
    /// </summary>
    public void DelayDeactivatWindow(float delay)
    {
        Invoke("DeactivateWindow", delay);
    }

    public void IncreaseBonusButtonClick(GameObject sender)
    {
        MoreGamesBonusManager.Instance.GoIncreaseBonus();
    }

    IEnumerator CountUp(decimal targetAmount, UILabel amtLabel)
    {
        // A per-second rate, so the count reaches the target in about countDuration. For example,
        // 1500 over 0.75s is 2000 per second, about 33 per frame at 60 fps.
        decimal incrementPerFrame = targetAmount / (decimal)countDuration;
        decimal startAmt = 0;

        // A target of 0 or less skips the loop and shows the target at once.
        while (startAmt < targetAmount)
        {
            startAmt += incrementPerFrame * (decimal)Time.deltaTime;
            amtLabel.text = startAmt.ToString(Game.numberFormat);
            yield return null;
        }

        // The last step usually goes past the target, so the label is set to the exact value.
        startAmt = targetAmount;
        amtLabel.text = startAmt.ToString(Game.numberFormat);
    }
}
