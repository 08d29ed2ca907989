/*
 * Fills a club member plate's avatar and its three labels at fixed indices into the labels array.
 */
using UnityEngine;

public class UIClubMemberPlate : UIPlateBase {

    const int NAME_INDEX = 0;
    const int RANK_INDEX = 1;
    const int POINTS_INDEX = 2;

    public UISprite avatarSprite;

    public void SetInfo(string avatarName, string profileName, int rankNumber, int eventPoints)
    {
        avatarSprite.spriteName = avatarName;
        avatarSprite.MakePixelPerfect();

        labels[NAME_INDEX].text = profileName;
        labels[RANK_INDEX].text = rankNumber.ToString() + ".";
        // For example, 1337777 shows as "1,337,777", and rank 3 names the object "clubMember_03".
        labels[POINTS_INDEX].text = eventPoints.ToString("#,##0");

        gameObject.name = "clubMember_" + rankNumber.ToString("00");
    }
}
