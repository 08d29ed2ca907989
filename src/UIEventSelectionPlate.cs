/*
 * Shows an event's name, club rank and a countdown. SetInfo sets initialized, after which
 * UIPlateBase's Update calls UpdateTimer every frameSkipper frames.
 */
using UnityEngine;
using System;

public class UIEventSelectionPlate : UIPlateBase 
{
    const int NAME_INDEX = 0;
    const int TIME_INDEX = 1;
    const int CLUB_RANK_INDEX = 2;

    DateTime expiration;

    protected override void Start () 
    {
	
    }

    protected override void Update () 
    {
        base.Update();
    }

    protected override void UpdateTimer()
    {		
        // Compared with UtcNow, so expirationDate is treated as UTC. For example, 1 day, 2 h, 3
        // min and 4 s left shows "01:02:03:04"; after expiry the parts turn negative and show a
        // minus sign.
        TimeSpan ts = expiration - DateTime.UtcNow;
        string expString = ts.Days.ToString("00") + ":" + ts.Hours.ToString("00") + ":" + ts.Minutes.ToString("00") + ":" + ts.Seconds.ToString("00");
		
        labels[TIME_INDEX].text = expString; 
    }

    public void SetInfo(string eventName, int clubRank, DateTime expirationDate)
    {
        labels[NAME_INDEX].text = eventName;
        labels[CLUB_RANK_INDEX].text = clubRank.ToString();
        expiration = expirationDate;
        initialized = true;
    }

    void NextPage()
    {
        UIClubEventHandler.Instance.ViewPage<UIEventDetailsPage>();
    }
}
