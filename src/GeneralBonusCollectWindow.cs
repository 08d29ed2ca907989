/*
 * Drives the periodic credit bonus window. About every 30 frames, UpdateDisplay compares the time
 * since the player's last collection with BonusRefresh. It switches between a countdown (COUNTER)
 * and a collectable reward (COLLECT), and lights pips for the bonuses collected modulo 5.
 * CollectCredits works only in COLLECT: it grants the amount, stamps and saves the collection
 * time, reschedules local reminders and posts update notifications. Every fifth collection pays
 * triple CreditsBonus, and active specials can halve the wait or double the base amount.
 */
using UnityEngine;
using pririto.plugins;
using System;

public class GeneralBonusCollectWindow : MonoBehaviour
{
    private enum States
    {
        COUNTER,
        COLLECT
    }

    [SerializeField]
    private UILabel counterLabel;   // For the timer

    [SerializeField]
    private GameObject[] pips;  // For 0 to 5 bonuses collected
    
    [SerializeField]
    private UILabel creditsAmountLabel; // For the amount of credits for the button

    [SerializeField]
    private UILabel megaBonusAmountLabel;   // For how many bonuses left until a mega bonus

    private States currentState;

    private DateTime lastCollected;
    private int rewardAmount;
    /// <summary>
    /// The display refreshes on frames whose count is a multiple of this value, about twice a
    /// second at 60 fps.
    /// </summary>
    private int frameSkipper = 30;

    private void UpdateUI()
    {
        NotificationCenter.DefaultCenter.PostNotification(this, "BONUS_COLLECT_WINDOW_UPDATE");
        NotificationCenter.DefaultCenter.PostNotification(this, "UpdatePlayerStats");
    }

    private void OnEnable()
    {
        SetupState();
    }

    private void Update()
    {
        if (Time.frameCount % frameSkipper == 0)
        {
            UpdateDisplay();
        }
    }

    /// <summary>
    /// Causes credits to be given to the player if the player
    /// has not been given some previously.  The time duration is
    /// calculated based on Economy.periodicIntervalSeconds and
    /// Economy.periodicCreditBonus.
    /// </summary>    
    public void CollectCredits()
    {
        // UpdateDisplay sets the state from the elapsed time, so this blocks collecting while the
        // countdown is still running.
        if (currentState == States.COUNTER)
        {
            return;
        }

        LocalNotificationsPlugin.KillNotification(NotificationType.BONUS_CREDITS);

        var player = App.Player;
        // Computed before bonuses_collected is incremented, so the triple amount goes to the
        // collection that brings the count to a multiple of 5.
        int amount = CalculateBonusAmount();
        player.AddCredits(amount);
        player.last_daily_credits = lastCollected = DateTime.UtcNow;
        player.bonuses_collected += 1;
        player.SaveState();
        UpdateDisplay();

        var reward = Events.PERIODIC_CREDITS;
        // A different amount means the triple applied. For example, with CreditsBonus 1000 the
        // fifth collection gives 3000 and is tagged as a mega bonus.
        if (amount != CreditsBonus)
        {
            reward = Events.MEGABONUS_CREDITS;
        }

        // Schedules two reminders: one 5 seconds after the next bonus unlocks, and one after the
        // reminder interval.
        LocalNotificationsPlugin.PostNotification(NotificationType.BONUS_CREDITS, DateTime.UtcNow.AddSeconds(BonusRefresh + 5));
        LocalNotificationsPlugin.PostNotification(NotificationType.BONUS_CREDITS, DateTime.UtcNow.AddSeconds(Economy.reminderIntervalSeconds + 5));

        UpdateUI();

        ClubManager.contribute(ClubManager.ClubPointsEarned_LevelUp, ContributionCondition.BONUS_COLLECT, true, true, 145);
    }

    private void SetupState()
    {
        lastCollected = App.Player.last_daily_credits;

        currentState = States.COUNTER;
        UpdateDisplay();
    }

    //Basically call this regularly just to make sure things stay fresh
    private void UpdateDisplay()
    {
        Player player = App.Player;
        var timeElapsed = (DateTime.UtcNow - lastCollected);
        // Positive once the wait is over. With a 3600-second refresh, 3700 seconds elapsed gives
        // 100 and takes the COLLECT branch.
        var duration = timeElapsed.TotalSeconds - BonusRefresh;

        // Bonuses left until the mega bonus. With 7 collected, 7 % 5 = 2, so 3 remain; with 5
        // collected, 5 remain.
        megaBonusAmountLabel.text = string.Format(Localization.Localize("until_Mega_Bonus"), 5 - (player.bonuses_collected % 5));

        // Means that we do not need the counter
        if (duration > 0)
        {
            currentState = States.COLLECT;

            int bonusCount = player.bonuses_collected % 5;
            rewardAmount = CalculateBonusAmount();
            creditsAmountLabel.text = rewardAmount.ToString();

            // At 4 collected, the next collection is the mega bonus, so all five pips are lit.
            SetPips(bonusCount == 4 ? 5 : bonusCount);
        }
        else
        {
            currentState = States.COUNTER;
            var trueEndTime = lastCollected.AddSeconds(BonusRefresh);
            var remainingTime = trueEndTime - DateTime.UtcNow;

            // TimeSpan.Hours leaves out whole days, and hours are not zero-padded, giving text
            // such as 1:05:09.
            counterLabel.text = remainingTime.Hours.ToString("0") + ':' +
                                remainingTime.Minutes.ToString("00") + ':' +
                                remainingTime.Seconds.ToString("00");

            creditsAmountLabel.text = Localization.Localize("collected");

            SetPips(player.bonuses_collected % 5);
        }
    }

    private void SetPips(int pipsEnabled)
    {
        // Pips at or above pipsEnabled are deactivated, so a value larger than pips.Length lights
        // all of them.
        for (int i = 0; i < pips.Length; i++)
        {
            if (i < pipsEnabled)
            {
                NGUITools.SetActive(pips[i], true);
            }
            else
            {
                NGUITools.SetActive(pips[i], false);
            }
        }
    }

    private int CalculateBonusAmount()    
    {
        // Triples when the next collection is a multiple of 5. With 4 already collected, (4 + 1) %
        // 5 == 0.
        int amount = CreditsBonus * (((App.Player.bonuses_collected + 1) % 5 == 0) ? 3 : 1);
        return amount;
    }

    /// <summary>
    /// Gets the number of seconds a player must wait before
    /// before collecting another credit bonus.
    /// </summary>
    /// <value>The number of seconds</value>
    public static int BonusRefresh
    {
        get
        {
            // Either the stored preference flag or the active special halves the wait; for
            // example, 14400 seconds becomes 7200.
            bool timeReductionKnobActive = PlayerPrefs.GetInt("player_half_bonus_time", 0) == 1;
            bool specialActive = SpecialsManager.IsActive(SpecialsManager.bonus_each_2_hours);
            if (timeReductionKnobActive || specialActive)
            {
                return Economy.periodicIntervalSeconds / 2;
            }
            else
            {
                return Economy.periodicIntervalSeconds;
            }
        }
    }

    public static int CreditsBonus
    {
        get
        {
            int credits = Economy.periodicCreditBonus;
            // This doubling stacks with the triple in CalculateBonusAmount, so a mega bonus during
            // the special pays six times the base.
            if (SpecialsManager.IsActive(SpecialsManager.double_bonus_collect))
            {
                credits *= 2;
            }
            return credits;
        }
    }
}
