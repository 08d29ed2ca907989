/*
 * Rank page: fills rank plates with fixed sample values and shows the club's summary labels. Next
 * leads to the points page, and back leads to the details page.
 */
using UnityEngine;

public class UIEventRankPage : UIPlateGridBase 
{
    public UILabel clubNameLabel;
    public UILabel clubPointsLabel;
    public UILabel rankLabel;
    public UILabel prizeLabel;
    public UILabel infoLabel;

    public override void SortAndUpdateInfo()
    {
        for (int i = 0; i < plateList.Count; i++)
         {
             UIEventRankPlate plate = (UIEventRankPlate)plateList[i];
             // Plate i gets rank i, so only the eleventh plate (rank 10) gets the gold background
             // and options button.
             plate.SetInfo("MO CLUBS MO CHALLENGE", i, 10234, 1320450);
         } 
    }

    public void SetInfo(string clubName, int clubPoints, int rank, int prize)
    {
        clubNameLabel.text = clubName;
        clubPointsLabel.text = clubPoints.ToString("#,##0");
        rankLabel.text = rank.ToString() + ".";
        prizeLabel.text = prize.ToString("#,##0");

        // The [fff662]...[-] markup tints the prize in that colour and then restores the previous
        // colour.
        infoLabel.text = "You've earned [fff662]" + prize.ToString("#,##0") + "[-] points for your Club.";
    }

    protected override void NextPage()
    {
        UIClubEventHandler.Instance.ViewPage<UIEventPointsPage>();
    }

    protected override void PreviousPage()
    {
        UIClubEventHandler.Instance.ViewPage<UIEventDetailsPage>();
    }

}
