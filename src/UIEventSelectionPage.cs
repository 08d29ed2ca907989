/*
 * First page of the event menu: next opens the details page and back exits the menu.
 */
using UnityEngine;

public class UIEventSelectionPage : UIPlateGridBase 
{
    public override void SortAndUpdateInfo()
    {
        for (int i = 0; i < plateList.Count; i++)
        {
        }
    }

    protected override void NextPage()
    {
        UIClubEventHandler.Instance.ViewPage<UIEventDetailsPage>();
    }

    protected override void PreviousPage()
    {
        // Back from the first page hides the whole menu instead of switching pages.
        UIClubEventHandler.Instance.ExitMenu();
    }
}
