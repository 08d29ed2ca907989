/*
 * Drives the clubs window: on enable it starts a club sync, shows a spinner and arms an
 * eight-second timeout, and whichever of the sync reply or the timeout comes first decides between
 * the club view and a network-error view. On success it waits a second, then fills rank, score
 * progress, member count and MVP avatars from ClubManager and shows one reward plate chosen in
 * priority order by SetBonus. Collecting a reward pays credits through App.Player, tells
 * ClubManager and reruns SetBonus, while Update refreshes the next-reward countdown every thirty
 * frames.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIClub : MonoBehaviour
{
    /// <summary>
    /// A stored value below 1, including the default 0 for a missing key, marks the user as new to
    /// clubs; welcomeBonusCollect writes 1.
    /// </summary>
    private static string firstTimeInClubsKey = "first_time_in_clubs";
    public static bool UserIsClubsNoob
    {
        get
        {
            return (PlayerPrefs.GetInt(firstTimeInClubsKey, 0) < 1);
        }
    }

    public static bool UserMeetsClubRequirements
    {
        get
        {
            return FeatureLocker.IsFeatureUnlocked("CLUBS", 8);
        }
    }

    //bonus names in their proper order
    private string[] bonusNames = {"Rank Bonus!", "MVP Bonus!", "Tuesday Bonus!", "Yesterday's Bonus!", "GG Bonus!"};
    private string[] mvpNames = {"Beast-m", "Blue20s", "Anubis-m"};
    private List<ClubBonusPlate> plateList = new List<ClubBonusPlate>();
    public UISprite[] MVPs = new UISprite[3];

    public GameObject clubGroup;
    public UILabel clubNameLabel;
    public UILabel idLabel;
    public UILabel rankLabel;
    public GameObject profileWindw;
    public GameObject clubCommendable;
    public GameObject clubCommendation;

    public ClubBonusPlate clubReward;
    public GameObject nextReward;
    public UILabel nextRewardPoints;
    public UILabel nextRewardTime;
    public UILabel nextRewardCredits;
    
    public CountUpLabel xpLabel;
    public UILabel xpStartRangeLabel;
    public UILabel xpEndRangeLabel;
    public TweenSlider xpSlider;
    public UILabel levelLabel;
    public UILabel membersLabel;

    public UIInput editButton;

    [SerializeField] private GameObject spinnyLoadyScreen;
    [SerializeField] private GameObject couldNotReachNetwork;
    [SerializeField] private GameObject backButton;
    
    [SerializeField] private GameObject welcomeBonusPlate;
    [SerializeField] private UILabel welcomeBonusAmountLabel;
    [SerializeField] private GameObject earnClubPointsWelcomeTip;
    [SerializeField] private int welcomeBonusAmount = 500;

    [SerializeField] private UILabel clubRankNumber;

    private int id = 11632;
    private int rank;
    private int oldXp;
    private int level;
    private int members;

    private Camera windowCamera;

    private bool welcomeBonusCollected;
    public const string meKey = "me";
    public const string avatarKey = "avatar";
    public const string contributionKey = "contribution";
    public const string nameKey = "name";
    public const string vipKey = "vip";
    /// <summary>
    /// Local club name written by OnSubmit and shown right after a successful sync, until
    /// UpdateInfo replaces it with ClubManager.clubName a second later.
    /// </summary>
    private const string clubNameKey = "MyClubName";
    
    void Awake()
    {
        windowCamera = CameraManager.Instance.GetCameraInTransform(transform.root);
    }

    /// <summary>
    /// Starts three racing tasks: the sync with onSyncCallback as its reply, a one-second delay
    /// before the back button appears, and the timeout that reports failure if no reply comes.
    /// </summary>
    void OnEnable()
    {
        //deal with animation stuff before back button
        ClubManager.sync(onSyncCallback, null, true);
        NGUITools.SetActive(spinnyLoadyScreen, true);
        StartCoroutine(ShowBackButton());
        StartCoroutine(TimeOutAfterSeconds(8.0f));
    }

    /// <summary>
    /// Reports failure through the same callback as a real failed sync; onSyncCallback stops this
    /// coroutine when the reply arrives first.
    /// </summary>
    IEnumerator TimeOutAfterSeconds(float seconds)
    {
        yield return new WaitForSeconds(seconds);
        Debug.LogWarning("Clubs didn't sync after waiting " + seconds + " seconds.");
        onSyncCallback(false);
    }

    public void onSyncCallback(bool success)
    {
        // iff loadlevelname != clubsbetawindow, registered for callback on sync... somewhere in game
        if (0 > UnityEngine.Application.loadedLevelName.ToLower().IndexOf("clubs"))
        {
            // IndexOf returns -1 when the lowercased level name lacks 'clubs', so replies that
            // arrive while another level is loaded change nothing here.
            return;
        }
        // This also cancels the pending back-button delay; ShowSuccess and ShowFailure both turn
        // that button on themselves.
        StopAllCoroutines(); //did the sync in time, wait to show window, already waiting for error (after x seconds)
        if (null != spinnyLoadyScreen)
            NGUITools.SetActive(spinnyLoadyScreen, false);
        if (success)
        {
            SetMVPs();
            StartCoroutine(ShowClubWindow());
            welcomeBonusAmountLabel.text = "+" + welcomeBonusAmount.ToString();
            NGUITools.SetActive(welcomeBonusPlate, UserIsClubsNoob);
            NGUITools.SetActive(earnClubPointsWelcomeTip, false);
            clubNameLabel.text = PlayerPrefs.GetString(clubNameKey, "Club Not Found!");

            // A one-shot flag: it is deleted once the profile window opens, so the window opens
            // for it only on this sync.
            if (PlayerPrefs.HasKey("changeProfile"))
            {
                NGUITools.SetActive(profileWindw, true);
                PlayerPrefs.DeleteKey("changeProfile");
            }
        }
        else
        {
            Debug.LogWarning("SYNC FAILURE");
            ShowFailure();
        }
    }

    /// <summary>
    /// The instance flag keeps repeated taps from paying twice, and the PlayerPrefs write makes
    /// UserIsClubsNoob false for later visits, so the plate is not shown again.
    /// </summary>
    public void welcomeBonusCollect()
    {
        if (false == welcomeBonusCollected)
        {
            App.Player.AddCredits(welcomeBonusAmount);
            PlayerPrefs.SetInt(firstTimeInClubsKey, 1);
            Invoke("HideWelcome", 1);   //lol, wait for coin "animation"
            welcomeBonusCollected = true;
        }
    }

    void HideWelcome()
    {
        NGUITools.SetActive(welcomeBonusPlate, false);
        NGUITools.SetActive(earnClubPointsWelcomeTip, true);
    }

    /// <summary>
    /// Hides the welcome tip only after the bonus has been collected; new users keep seeing it.
    /// </summary>
    public void helpClosed()
    {
        if (false == UserIsClubsNoob)
        {
            NGUITools.SetActive(earnClubPointsWelcomeTip, false);
        }
    }

    /// <summary>
    /// Hides every result view so the next enable starts from the spinner, and posts
    /// UpdatePlayerStats so listeners can pick up credits added here.
    /// </summary>
    void OnDisable()
    {
        NGUITools.SetActive(couldNotReachNetwork, false);
        NGUITools.SetActive(clubGroup, false);
        NGUITools.SetActive(backButton, false);
        NotificationCenter.DefaultCenter.PostNotification(this, "UpdatePlayerStats");
    }

    public IEnumerator ShowClubWindow()
    {
        yield return new WaitForSeconds(1.0f);
        ShowSuccess();
        UpdateInfo();
    }

    void ShowSuccess()
    {
        NGUITools.SetActive(clubGroup, true);
        NGUITools.SetActive(backButton, true);
        NGUITools.SetActive(couldNotReachNetwork, false);
    }

    IEnumerator WaitAndShowFailure()
    {
        yield return new WaitForSeconds(1.0f);
        ShowFailure();
    }

    void ShowFailure()
    {
        NGUITools.SetActive(backButton, true);
        NGUITools.SetActive(couldNotReachNetwork, true);
        NGUITools.SetActive(clubGroup, false);
    }

    IEnumerator ShowBackButton()
    {
        yield return new WaitForSeconds(1.0f);
        NGUITools.SetActive(backButton, true);
    }

    /// <summary>
    /// Returns only the English suffix, not the number: 1 gives 'st', 22 gives 'nd', 103 gives
    /// 'rd', 4 gives 'th'.
    /// </summary>
    public static string GetOrdinal(int num)
    {
        string number = string.Empty;

        // Numbers ending in 11, 12 or 13 take 'th' (111 gives 'th', not 'st'), so this check has
        // to come before the last-digit switch.
        switch (num % 100)
        {
            case 11:
            case 12:
            case 13:
                return "th";
        }
 
        switch (num % 10)
        {
            case 1:
                number = "st";
                break;

            case 2:
                number = "nd";
                break;

            case 3:
                number = "rd";
                break;

            default:
                number = "th";
                break;
        }
        return number;
    }

    /// <summary>
    /// Fills the window from ClubManager's current values; it runs one second after a successful
    /// sync.
    /// </summary>
    void UpdateInfo()
    {
        int num = ClubManager.clubUserRank;
        string numStr = num.ToString() + GetOrdinal(num);
		rankLabel.text = string.Format(Localization.Localize("clubs_place"), numStr, ClubManager.clubUserContribution);
        clubNameLabel.text = ClubManager.clubName;

        #region xp slider 

        // oldXp starts at 0 and keeps the last shown score, so the label counts up from 0 on the
        // first open and from the previous score on later opens of this instance.
        xpLabel.startValue = oldXp;
        xpLabel.targetValue = ClubManager.clubScore;
        xpLabel.SetText(decimal.Parse(ClubManager.clubScore.ToString()));

        oldXp = ClubManager.clubScore;
        // Fraction of the way from the last threshold to the next: score 1500 between 1000 and
        // 2000 gives (1500 - 1000) / (2000 - 1000) = 0.5, which the slider tweens to from 0 over
        // one second.
        float devisor = (ClubManager.clubScore - ClubManager.lastThreshold) / (float)(ClubManager.nextThreshold - ClubManager.lastThreshold);
        xpSlider.DoTweenSlider(0.0f, devisor, 1.0f);
        // Values of 10000 or more are shown in whole thousands using integer division: 12500
        // becomes '12K', while 9500 stays '9500'.
        if (ClubManager.lastThreshold >= 10000)
        {
            xpStartRangeLabel.text = (ClubManager.lastThreshold / 1000).ToString() + "K";
        }
        else
        {
            xpStartRangeLabel.text = ClubManager.lastThreshold.ToString();
        }
        if (ClubManager.nextThreshold >= 10000)
        {
            xpEndRangeLabel.text = (ClubManager.nextThreshold / 1000).ToString() + "K";
        }
        else
        {
            xpEndRangeLabel.text = ClubManager.nextThreshold.ToString();
        }
        #endregion

		membersLabel.text = string.Format(Localization.Localize("club_members"), ClubManager.clubUserCount);

        #region next reward

        if (ClubManager.nextThreshold >= 10000)
        {
			nextRewardPoints.text = string.Format(Localization.Localize("next_club_reward"), ((ClubManager.nextThreshold / 1000).ToString() + "K"));
        }
        else
        {
			nextRewardPoints.text = string.Format(Localization.Localize("next_club_reward"), ClubManager.nextThreshold.ToString());
        }
        nextRewardCredits.text = string.Format("+{0}", ClubManager.nextReward);
        #endregion

        SetMVPs();
        SetBonus();
        clubRankNumber.text = ClubManager.clubRank.ToString();
    }

    /// <summary>
    /// Fills up to three MVP avatar slots from the top of ClubManager.rankedClubUsers; a null entry
    /// hides its slot, and the player's own entry uses the avatar from App.Player instead of the
    /// stored one.
    /// </summary>
    public void SetMVPs()
    {
        for (int i = 0; i < MVPs.Length; i++)
        {
            int avatarID = 0;
            if (i >= ClubManager.rankedClubUsers.Count) { break; }
            Dictionary<string, object> currentDictionary = ClubManager.rankedClubUsers[i];
            if (null != currentDictionary)
            {
                // Each entry must hold a boxed bool under meKey and, for other players, a boxed
                // int under avatarKey; any other type throws on these casts.
                if ((bool)currentDictionary[meKey])
                {
                    avatarID = (int)App.Player.Properties.profile_avatar_id;
                }
                else
                {
                    avatarID = (int)currentDictionary[avatarKey];
                }
                MVPs[i].spriteName = AvatarManager.Instance.GetSpriteFromIndex(avatarID);
                NGUITools.SetActive(MVPs[i].gameObject, true);
            }
            else
            {
                NGUITools.SetActive(MVPs[i].gameObject, false);
            }
        }
    }

    /// <summary>
    /// Shows one plate, checked in order: pending commendables, then commendations, yesterday's
    /// milestone bonus, club rank bonus, milestone bonus, MVP bonus, and finally the next-reward
    /// countdown when nothing is available. Each branch returns, so a lower-priority reward waits
    /// until every one above it has been collected or cleared.
    /// </summary>
    public void SetBonus()
    {
        if (ClubManager.commendables.Count > 0)
        {
            ActivateClubCommendable();
            List<string> idList = new List<string> ();
            List<string> nameList = new List<string>();
            int totalPoints = 0;
            // Every entry's contribution is summed and every id kept, but each player name is
            // listed once, so two entries from one player give one name and both sets of points.
            for (int i = 0; i < ClubManager.commendables.Count; i++)
            {
                totalPoints += ClubManager.commendables [i].contribution;
                if (false == nameList.Contains(ClubManager.commendables[i].playerName))
                {
                    nameList.Add(ClubManager.commendables[i].playerName);
                }
                idList.Add(ClubManager.commendables[i].id);
            }
            clubCommendable.GetComponent<ClubBonusPlate>().SetInfo(idList, nameList, 
                totalPoints, AvatarManager.Instance.GetSpriteFromIndex(ClubManager.commendables[0].avatarID), this, 
                ClubRewardType.COMMENDABLE);

            return;
        }
        if (ClubManager.commendations.Count > 0)
        {
            ActivateClubCommendation();
            List<int> contList = new List<int>();
            List<string> nameList = new List<string>();
            int points = 0;
            for (int i = 0; i < ClubManager.commendations.Count; i++)
            {
                //count group of both points
                if (0 > contList.BinarySearch(ClubManager.commendations[i].groupNum))
                {
                    // Each group number adds its contribution once, the first time it is seen;
                    // BinarySearch returns a negative value when the number is absent, and it
                    // relies on contList staying sorted, which holds when group numbers arrive in
                    // ascending order.
                    points += ClubManager.commendations[i].contribution;
                    contList.Add(ClubManager.commendations[i].groupNum);
                }

                if (false == nameList.Contains(ClubManager.commendations[i].playerName))
                {
                    nameList.Add(ClubManager.commendations[i].playerName);
                }
            }
            clubCommendation.GetComponent<ClubBonusPlate>().SetInfo(nameList, points, ClubManager.clubName, this, ClubRewardType.COMMENDATION);
            return;
        }

        //Order is important here
        if (ClubManager.availableYesterdayClubMilestoneBonus > 0)
        {
            ActivateClubReward();
            clubReward.SetInfo(Localization.Localize("clubs_yesterdays_bonus"), ClubManager.availableYesterdayClubMilestoneBonus, this, ClubRewardType.YESTERDAY);
            return;
        }

        if (ClubManager.availableClubRankBonus > 0)
        {
            ActivateClubReward();
            clubReward.SetInfo(Localization.Localize("club_top_ten"), ClubManager.availableClubRankBonus, this, ClubRewardType.TOP_CLUB_RANK);
            return;
        }

        if (ClubManager.availableClubMilestoneBonus > 0)
        {
            ActivateClubReward();
            clubReward.SetInfo(Localization.Localize("clubs_milestone_bonus"), ClubManager.availableClubMilestoneBonus, this, ClubRewardType.MILESTONE);
            return;
        }

        if (ClubManager.availableClubMvpBonus > 0)
        {
            ActivateClubReward();
            clubReward.SetInfo(Localization.Localize("clubs_MVP_bonus"), ClubManager.availableClubMvpBonus, this, ClubRewardType.MVP);
            return;
        }

        // Nothing to collect, so the countdown plate is shown and Update starts refreshing its
        // timer.
        ActivateNextReward();
        
    }

    /// <summary>
    /// Reads the available amount and pays it before telling ClubManager it was collected;
    /// commendables and commendations pay nothing here and just clear their lists.
    /// </summary>
    public void HandleClubBonusCollect(ClubRewardType rewardType)
    {
        switch (rewardType) 
        {
            case ClubRewardType.YESTERDAY:
                App.Player.AddCredits(ClubManager.availableYesterdayClubMilestoneBonus);
                ClubManager.collectedYesterdayClubMilestoneBonus();
                break;
            case ClubRewardType.TOP_CLUB_RANK:
                App.Player.AddCredits(ClubManager.availableClubRankBonus);
                ClubManager.collectedClubRankBonus();
                break;
            case ClubRewardType.MILESTONE:
                App.Player.AddCredits(ClubManager.availableClubMilestoneBonus);
                ClubManager.collectedClubMilestoneBonus();
                break;
            case ClubRewardType.MVP:
                App.Player.AddCredits(ClubManager.availableClubMvpBonus);
                ClubManager.collectedClubMvpBonus();
                break;
            case ClubRewardType.COMMENDABLE:
                ClubManager.commendables.Clear();
                break;
            case ClubRewardType.COMMENDATION:
                ClubManager.commendations.Clear();
                break;
        }
        
        // Chooses the next plate from what ClubManager now reports, so collecting one reward can
        // reveal the next one in SetBonus's order.
        SetBonus();
    }

    /// <summary>
    /// Each Activate method leaves exactly one of the four plates active; only ActivateNextReward
    /// sets isWaiting, which lets UpdateDisplay refresh the countdown.
    /// </summary>
    private void ActivateClubReward()
    {
        NGUITools.SetActive(clubReward.gameObject, true);
        NGUITools.SetActive(clubCommendable, false);
        NGUITools.SetActive(clubCommendation, false);
        NGUITools.SetActive(nextReward, false);
        isWaiting = false;
    }

    private void ActivateClubCommendable()
    {
        NGUITools.SetActive(clubReward.gameObject, false);
        NGUITools.SetActive(clubCommendable, true);
        NGUITools.SetActive(clubCommendation, false);
        NGUITools.SetActive(nextReward, false);
        isWaiting = false;
    }

    private void ActivateClubCommendation()
    {
        NGUITools.SetActive(clubReward.gameObject, false);
        NGUITools.SetActive(clubCommendable, false);
        NGUITools.SetActive(clubCommendation, true);
        NGUITools.SetActive(nextReward, false);
        isWaiting = false;
    }

    private void ActivateNextReward()
    {
        NGUITools.SetActive(clubReward.gameObject, false);
        NGUITools.SetActive(clubCommendable, false);
        NGUITools.SetActive(clubCommendation, false);
        NGUITools.SetActive(nextReward, true);
        isWaiting = true;
    }


    /// <summary>
    /// Frame counter for Update; with frameSkipper at 30 the countdown text is refreshed every 30
    /// frames, about twice a second at 60 frames per second.
    /// </summary>
    private int currentFrame = 0;
    private bool isWaiting = false;
    private int frameSkipper = 30;

    void Update()
    {
        currentFrame++;
        if (0 == currentFrame % frameSkipper)
        {
            UpdateDisplay();
            currentFrame = 0;
        }
    }
    
    void UpdateDisplay()
    {
        if (false == isWaiting)
        {
            return;
        }

        // Hours is the TimeSpan hour component, so whole days are dropped; minutes and seconds are
        // padded to two digits, giving 1, 05 and 09 for 1:05:09.
        nextRewardTime.text = string.Format(Localization.Localize("time_left"), ClubManager.clubDayCountdown.Hours.ToString(), ClubManager.clubDayCountdown.Minutes.ToString("00"), ClubManager.clubDayCountdown.Seconds.ToString("00"));
        
    }

    void syncCommend()
    {
        //one check the list for commends made
        if (null != ClubManager.commendedIdsToSync && ClubManager.commendedIdsToSync.Count > 0)
        {
            //two send ids
            ClubManager.sync(null, null);
        }
    }
	/// <summary>
	/// Edit and save alternate on one button: each handler recolors it, relabels it and points its
	/// UIButtonMessage at the other handler.
	/// </summary>
	public void OnEditButton(){
		changeEditButton(Color.green, Localization.Localize("save_profile"), "OnSaveButton");
	}

	public void OnSaveButton(){
		changeEditButton (Color.red, Localization.Localize("edit_profile"), "OnEditButton");
		editButton.selected = false;
	}

    #region UI Highlight Event Handlers

    /// <summary>
    /// Stores the submitted text as the local club name that onSyncCallback shows on the next
    /// successful sync.
    /// </summary>
    public void OnSubmit(string name)
    {
        PlayerPrefs.SetString(clubNameKey, name);
    }

	/// <summary>
	/// Needs a UISlicedSprite and a UILabel among the button's children and a UIButtonMessage on
	/// the button itself; GetComponent returns null otherwise and these assignments throw.
	/// </summary>
	private void changeEditButton(Color color, string text, string functionName){
		editButton.gameObject.GetComponentInChildren<UISlicedSprite>().color = color;
		editButton.gameObject.GetComponentInChildren<UILabel>().text = text;
		editButton.gameObject.GetComponent<UIButtonMessage>().functionName = functionName;
	}
	#endregion
}
