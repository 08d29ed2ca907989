/*
 * Details page for one event, shown between the selection page and the rank page. SetInfoPage
 * fills the name and club place, stores the expiration and turns on the frame-throttled timer tick
 * that Update drives.
 */
using UnityEngine;
using System;

public class UIEventDetailsPage : UIPlateGridBase 
{
    public UILabel eventNameLabel;
    public UILabel daysLabel;
    public UILabel hoursLabel;
    public UILabel minutesLabel;
    public UILabel secondsLabel;
    public UILabel prizeTierMaxLabel;
    public UILabel prizeTierMinLabel;
    public UILabel placeLabel;

    DateTime expiration;
	
    int currentFrame;
    bool initialized;

    int frameSkipper = 20;

    public override void SortAndUpdateInfo()
    {
        // Only renames plates by index, so the third plate becomes "task_02". The cast throws if
        // the grid's prefab is not a UIEventDetailPlate.
        for (int i = 0; i < plateList.Count; i++)
        {
            UIEventDetailPlate plate = (UIEventDetailPlate)plateList[i];
            plate.gameObject.name = "task_" + i.ToString("00");
        }
    }
	
    public void SetInfoPage(string eventName, DateTime expirationDate, int clubRank)
    {
        eventNameLabel.text = eventName;
        expiration = expirationDate;
        placeLabel.text = YourClubPlace(clubRank);
        initialized = true;
    }

    void OnEnable()
    {

    }
	
    protected override void Update()
    {
        // The base call comes first, so the grid's test trigger still runs before SetInfoPage. The
        // tick starts only after initialized is set.
        base.Update();
		
        if (!initialized)
        {
            return;
        }
		
        currentFrame++;
        // With frameSkipper 20, UpdateTimer runs on frames 20, 40 and so on; the reset keeps the
        // counter small.
        if (currentFrame % frameSkipper == 0)
        {
            UpdateTimer();
            currentFrame = 0;
        }
    }
	
    void UpdateTimer()
    {
		
    }
	
    string YourClubPlace(int rank)
    {
        // Appends the suffix from UIClub.GetOrdinal to the number.
        return rank + UIClub.GetOrdinal(rank);
    }

    protected override void NextPage()
    {
        UIClubEventHandler.Instance.ViewPage<UIEventRankPage>();
    }
	
    protected override void PreviousPage()
    {
        UIClubEventHandler.Instance.ViewPage<UIEventSelectionPage>();
    }
}
