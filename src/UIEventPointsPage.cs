/*
 * Lists club member plates filled with fixed sample values; back leads to the rank page.
 */
using UnityEngine;

public class UIEventPointsPage : UIPlateGridBase 
{
    public override void SortAndUpdateInfo()
    {
        for (int i = 0; i < plateList.Count; i++)
        {
            UIClubMemberPlate plate = (UIClubMemberPlate)plateList[i];
            // The rank is the index starting at 0, so the first plate shows "0." and is named
            // "clubMember_00".
            plate.SetInfo("zombie-m", "ROSEBEAST the Magnificent", i, 1337777);
        } 
    }

    protected override void PreviousPage()
    {
        UIClubEventHandler.Instance.ViewPage<UIEventRankPage>();
    }
}
