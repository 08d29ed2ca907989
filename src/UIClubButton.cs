/*
 * Keeps a club summary button current: it listens for an OnDataReady notification, and from then
 * on requests a ClubManager sync, passing itself, whenever five minutes have passed since the last
 * one. callback switches between a no-clubs view and reward or no-reward views, and shows the
 * user's MVP rank and club rank.
 */
using UnityEngine;
using System;

public class UIClubButton : MonoBehaviour
{
    [SerializeField] private GameObject RewardsAvailableStuff;
    [SerializeField] private UILabel mvpLabel;
	[SerializeField] private UILabel clubLabel;
    [SerializeField] private GameObject NoRewardsAvailableStuff;
    [SerializeField] private bool keepClubInfoShown;
    [SerializeField] private GameObject NoClubsAvailableStuff;

    private void Awake()
    {
		NotificationCenter.DefaultCenter.AddObserver(this, "OnDataReady");
        callback(false, false);
    }

    private bool _dataReady = false;
    private void Update()
    {
        if (_dataReady)
        {
            if ((DateTime.UtcNow - _lastSync).TotalMinutes >= 5.0)
            {
                _lastSync = DateTime.UtcNow;
                ClubManager.sync(null, this);
            }
        }
    }

    /// <summary>
    /// Starts at DateTime's default minimum value, so the first Update after data is ready syncs at
    /// once.
    /// </summary>
    private DateTime _lastSync;
    
    private void OnDataReady()
    {
        _dataReady = true;
    }
    
    public void callback(bool success, bool rewards)
    {
        if (success)
        {
            ShowSuccessfulResults(rewards);
        }
        else
        {
            // Without a no-clubs object a failure falls back to the no-reward view, as if a sync
            // had succeeded with no rewards.
            if (null != NoClubsAvailableStuff)
            {
                NGUITools.SetActive(NoClubsAvailableStuff, true);
                NGUITools.SetActive(RewardsAvailableStuff, false);
                NGUITools.SetActive(NoRewardsAvailableStuff, false);
            }
            else
            {
                ShowSuccessfulResults(false);
            }
        }
    }

    private void ShowSuccessfulResults(bool rewards)
    {
        if (null != NoClubsAvailableStuff)
        {
            NGUITools.SetActive(NoClubsAvailableStuff, false);
        }
        NGUITools.SetActive(RewardsAvailableStuff, rewards);
        if (!keepClubInfoShown)
        {
            NGUITools.SetActive(NoRewardsAvailableStuff, !rewards);
        }
        // A rank of 0 is shown as an empty value after the prefix.
        mvpLabel.text = "MVP: " + (ClubManager.clubUserRank == 0 ? String.Empty : ClubManager.clubUserRank.ToString());
		clubLabel.text = "Club Rank: " + (ClubManager.clubRank == 0 ? String.Empty : ClubManager.clubRank.ToString());
    }
}
