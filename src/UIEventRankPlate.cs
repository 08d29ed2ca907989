/*
 * Fills a rank plate's four labels and picks its background and options button from the rank.
 */
using UnityEngine;

public class UIEventRankPlate : UIPlateBase {

    const int NAME_INDEX = 0;
    const int POINTS_INDEX = 1;
    const int PRIZE_INDEX = 2;
    const int RANK_INDEX = 3;

    const string goldSprite = "bg_collect01";
    const string silverSprite = "button_white01";

    public UISprite background;
    public GameObject optionsButton;

    int rank;

    public void SetInfo(string clubName, int rankNum, int points, int prize)
    {
        rank = rankNum;

        labels[NAME_INDEX].text = clubName;
        labels[POINTS_INDEX].text = points.ToString("#,##0");
        labels[PRIZE_INDEX].text = prize.ToString("#,##0");
        labels[RANK_INDEX].text = rank.ToString();

        CheckPlateOptions();

        gameObject.name = "rankPlate_" + rankNum.ToString("00");
    }

    void CheckPlateOptions()
    {
        // Only rank exactly 10 gets goldSprite and a visible options button; every other rank gets
        // silverSprite with the button hidden.
        background.spriteName = (rank == 10) ? goldSprite : silverSprite;

        NGUITools.SetActive(optionsButton, (rank == 10));
    }

    void NextPage()
    {
        UIClubEventHandler.Instance.ViewPage<UIEventPointsPage>();
    }
}
