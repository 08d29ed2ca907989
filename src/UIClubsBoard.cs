/*
 * Shows a club leaderboard as a grid of reusable plates, one per entry in
 * ClubManager.rankedClubUsers, with the player's own place and a countdown to the next hourly,
 * daily or weekly reset. Plates are only added: OnEnable creates the shortfall, and RefreshDisplay
 * hides the extras and fills the rest. RefreshDisplay also sets RefreshDate, whose setter redraws
 * the countdown at once. Update then redraws it every 30 frames and, once the date has passed,
 * asks LeaderboardLogic to update. The tab buttons switch the time unit and need Start to have
 * cached the tab labels first.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class UIClubsBoard : MonoBehaviour
{


    public enum E_TIME_UNIT
    {
        HOURLY,
        DAILY,
        WEEKLY
    }

    public UIGrid Grid;
    public GameObject clubPlate;
    public UILabel timeLeft;

    public GameObject dailyOverlay;
    public GameObject hourlyOverlay;
    public GameObject weeklyOverlay;

    [SerializeField]
    private UILabel playerRank;
    [SerializeField]
    private UISprite playerAvatarSprite;


    /// <summary>
    /// Found in Start as the first UILabel on each overlay's parent or its children;
    /// ControlButtonVisibility dims them.
    /// </summary>
    private UILabel dailyLabel;
    private UILabel hourlyLabel;
    private UILabel weeklyLabel;

    private List<UIClubPlate> plateList = new List<UIClubPlate>();
    private DateTime refreshDate;

    private int displayAmount = 20;

    /// <summary>
    /// Starts at 1, so the first countdown redraw comes after 29 frames; after that the counter is
    /// reset to 0 and redraws come every 30 frames.
    /// </summary>
    private int currentFrame = 1;
    private int frameSkipper = 30;

    private E_TIME_UNIT currentTimeUnit = E_TIME_UNIT.DAILY;

    public DateTime RefreshDate
    {
        get { return refreshDate; }
        set {
            refreshDate = value;
            RefreshTimeLeft(); // so we don't have to wait 1 second for this to display
        }
    }

    public E_TIME_UNIT CurrentTimeUnit
    {
        get
        {
            return currentTimeUnit;
        }

        set
        {
            currentTimeUnit = value;
        }
    }

    void Awake()
    {
        NotificationCenter.DefaultCenter.AddObserver(this, "OnLeaderboardLogicUpdate");
    }

    void OnEnable ()
    {
        //if you don't have enough plates, create plates, otherwise refresh display
        if(plateList.Count < ClubManager.rankedClubUsers.Count)
        {
            // Either branch ends in RefreshDisplay, because CreatePlates calls it after adding
            // plates.
            CreatePlates(ClubManager.rankedClubUsers.Count - plateList.Count);
        }else{
            RefreshDisplay(currentTimeUnit);
        }
    }

    void OnDisable()
    {
        App.Tracker.track(Events.LEADERBOARDS_CLOSED, "ClosedLeaderboards", null );
    }

    void Start ()
    {
        if (dailyLabel == null)
        {
            dailyLabel = dailyOverlay.transform.parent.GetComponentInChildren<UILabel>();
        }

        if (weeklyLabel == null)
        {
            weeklyLabel = weeklyOverlay.transform.parent.GetComponentInChildren<UILabel>();
        }


        if (hourlyLabel == null)
        {
            hourlyLabel = hourlyOverlay.transform.parent.GetComponentInChildren<UILabel>();
        }
    }

    void Update ()
    {
        currentFrame++;

        if (currentFrame % frameSkipper == 0)
        {
            RefreshTimeLeft();
            currentFrame = 0;
        }
    }

    //creates plates
    public void CreatePlates(int num)
    {
        Debug.Log("Creating "+num+" plates");

        for(int i=0; i < num; i++)
        {
            // Each plate is made a child of the grid so that Grid.Reposition lays it out.
            GameObject temp = NGUITools.AddChild(Grid.gameObject, clubPlate);
            UIClubPlate ftemp = temp.GetComponent<UIClubPlate>();

            plateList.Add(ftemp);
        }

        RefreshDisplay(currentTimeUnit);
    }

    void OnLeaderboardLogicUpdate()
    {
        RefreshDisplay(currentTimeUnit);
    }

    //refreshes everything
    public void RefreshDisplay(E_TIME_UNIT timeUnit)
    {
        CurrentTimeUnit = timeUnit;

        // adjust refresh date time based on the time unit
        if (timeUnit == E_TIME_UNIT.HOURLY)
        {
            DateTime tempRefreshTime = System.DateTime.UtcNow;
            // Rounds up to the next full hour: 14:37:12 plus one hour is 15:37:12, and taking off
            // 37 minutes and 12 seconds gives 15:00:00. Milliseconds are left as they are.
            tempRefreshTime = tempRefreshTime.AddHours(1).AddMinutes(tempRefreshTime.Minute * -1).AddSeconds(tempRefreshTime.Second * -1);
            RefreshDate = tempRefreshTime;
        }
        else if (timeUnit == E_TIME_UNIT.DAILY)
        {
            // Same trimming one level up: 23:10:05 plus one day, minus 23 h 10 min 5 s, gives
            // 00:00:00 of the next day.
            DateTime tempRefreshTime = System.DateTime.UtcNow;

            //set us to the next day
            tempRefreshTime = tempRefreshTime.AddDays(1).AddHours(tempRefreshTime.Hour * -1).AddMinutes(tempRefreshTime.Minute * -1).AddSeconds(tempRefreshTime.Second * -1);
            RefreshDate = tempRefreshTime;
        }
        else if (timeUnit == E_TIME_UNIT.WEEKLY)
        {
            DateTime tempRefreshTime = System.DateTime.UtcNow;
            // Moves forward 7 - currentDay days before trimming to midnight; with currentDay 3 the
            // reset falls four days ahead at 00:00:00. The text form of currentDay must parse as a
            // number.
            tempRefreshTime = tempRefreshTime.AddDays(7 - double.Parse(LeaderboardLogic.currentDay.ToString()));

            tempRefreshTime = tempRefreshTime.AddHours(tempRefreshTime.Hour * -1).AddMinutes(tempRefreshTime.Minute * -1).AddSeconds(tempRefreshTime.Second * -1);
            RefreshDate = tempRefreshTime;
        }

        // Fills the localized "clubs_place" template with the rank plus its ordinal suffix as
        // argument 0 and the player's contribution as argument 1.
        playerRank.text = string.Format(Localization.Localize("clubs_place", string.Empty), (ClubManager.clubUserRank + UIClub.GetOrdinal(ClubManager.clubUserRank)), ClubManager.clubUserContribution);
        playerAvatarSprite.spriteName = AvatarManager.Instance.PlayerAvatar;

        for(int i =0; i< plateList.Count; i++)
        {
            // Plates beyond the current entry count are hidden, not destroyed, so a later, longer
            // list can reuse them.
            if(ClubManager.rankedClubUsers.Count <= i)
            {
                NGUITools.SetActive(plateList[i].gameObject, false);
                continue;
            }
            NGUITools.SetActive(plateList[i].gameObject, true);

            // Each entry must be a dictionary holding "me" (bool), "avatar", "contribution" and
            // "vip" (int) and "name" (string); a missing key or a different type throws in the
            // casts below.
            Dictionary<string, object> x = ClubManager.rankedClubUsers[i] as Dictionary<string, object>;

            if(Application.isEditor)
            {
                Debug.LogWarning("~~~~ USER ~~~~");

                foreach(System.Collections.Generic.KeyValuePair<string,object> entry in x)
                {
                    Debug.LogWarning(entry.Key+", "+entry.Value);
                }
                Debug.LogWarning("^^^^^^^^^^^^^^^");
            }

            // The "me" flag chooses the source: other members use the entry's avatar and name,
            // while the player's own row uses the local avatar and profile name. In both cases the
            // rank shown is the list position plus one.
            UIClubPlate temp = plateList[i];

            //if not me
            if(!(bool)x["me"])
            {
                temp.SetParams((int)x["avatar"], i+1, -1, (int)x["contribution"], (string) x["name"], (int)x["vip"], this);
            }else{
                //me
                temp.SetParams(AvatarManager.Instance.GetIndexFromSprite(AvatarManager.Instance.PlayerAvatar), i+1, -1, (int)x["contribution"], App.Player.Properties.profile_name, (int)x["vip"], this);
            }
        }

        // Re-lays out the grid after plates were shown or hidden.
        Grid.Reposition();
    }

    public void RefreshTimeLeft()
    {
        TimeSpan left = RefreshDate - System.DateTime.UtcNow;

        // The label shows days:hours:minutes:seconds, so 1 day, 2 h, 3 min, 4 s becomes
        // "1:02:03:04". At or past the reset, the label is left unchanged and
        // LeaderboardLogic.Update(true) is called instead; this can also happen from the
        // RefreshDate setter.
        if (left.TotalSeconds > 0)
        {
            string tempReset = string.Empty;

            tempReset += left.Days + ":";

            tempReset += left.Hours.ToString("00") + ":";

            tempReset += left.Minutes.ToString("00") + ":";

            tempReset += left.Seconds.ToString("00");
            timeLeft.text = tempReset;
        }
        else
        {
            LeaderboardLogic.Update(true);
        }
    }

    public void PressDaily()
    {
        ControlButtonVisibility(dailyOverlay);
        RefreshDisplay(E_TIME_UNIT.DAILY);
    }

    public void PressHourly()
    {
        ControlButtonVisibility(hourlyOverlay);
        RefreshDisplay(E_TIME_UNIT.HOURLY);
    }

    public void PressWeekly()
    {
        ControlButtonVisibility(weeklyOverlay);
        RefreshDisplay(E_TIME_UNIT.WEEKLY);
    }

    /// <summary>
    /// The chosen tab's overlay is hidden and its label drawn at full alpha; the other two overlays
    /// are shown and their labels drawn at half alpha.
    /// </summary>
    private void ControlButtonVisibility(GameObject overlay)
    {
        hourlyOverlay.SetActive(overlay == hourlyOverlay ? false : true);
        dailyOverlay.SetActive(overlay == dailyOverlay ? false : true);
        weeklyOverlay.SetActive(overlay == weeklyOverlay ? false : true);

        hourlyLabel.alpha = overlay == hourlyOverlay ? 1 : .5f;
        dailyLabel.alpha = overlay == dailyOverlay ? 1 : .5f;
        weeklyLabel.alpha = overlay == weeklyOverlay ? 1 : .5f;

    }
}
