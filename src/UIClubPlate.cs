/*
 * Fills one club member row with rank, name, optional VIP and level labels, formatted contribution
 * and avatar, marking ranks 1 to 10 as MVPs. One overload takes a numeric id that is also used as
 * the avatar index; the other takes a sprite name and leaves clubID unchanged.
 */
using UnityEngine;

public class UIClubPlate : MonoBehaviour
{
    public UILabel clubRank;
    public UILabel clubName;
    public UILabel clubLevel;
    public UILabel clubContribution;
    public int clubID;
    public UISprite avatarSprite;

    public GameObject mvpThing;//I dont even care
    public GameObject mvpSprite;
    
    public UILabel vipLevel;

    public void SetParams(int ID, int rankNum, int level, int contribution, string Name, int vipLvl, UIClubsBoard cb = null)
    {
        clubID = ID;
        clubRank.text = rankNum.ToString() + ".";
        // Zero-padded rank names such as '005_ClubPlate' keep rows ordered by rank when sorted by
        // name.
        gameObject.name = rankNum.ToString("000") + "_ClubPlate";
        clubName.text = Name;
        if (null != vipLevel)
        {
            vipLevel.text = "VIP: " + vipLvl.ToString();
        }
        if (null != clubLevel)
        {
            clubLevel.text = level.ToString();
            // A level of 0 or below hides the level label.
            if (level <= 0)
            {
                NGUITools.SetActive(clubLevel.gameObject, false);
            }
        }
        // The '#,##0' format groups thousands, so 1234567 shows as '1,234,567' with the current
        // culture's separator.
        clubContribution.text = contribution.ToString("#,##0");
        avatarSprite.spriteName = AvatarManager.Instance.GetSpriteFromIndex(ID);
        if (null != mvpThing && null != mvpSprite)
        {
            // Only ranks 1 through 10 show the MVP markers; both objects must be assigned for
            // either to change.
            NGUITools.SetActive(mvpThing, (rankNum <= 10 && rankNum >0));
            NGUITools.SetActive(mvpSprite, (rankNum <= 10 && rankNum > 0));
        }
    }

	public void SetParams(string spriteName, int rankNum, int level, int contribution, string Name, int vipLvl, UIClubsBoard cb = null){
		clubRank.text = rankNum.ToString() + ".";
		gameObject.name = rankNum.ToString("000") + "_ClubPlate";
		clubName.text = Name;
		if (null != vipLevel)
		{
			vipLevel.text = "VIP: " + vipLvl.ToString();
		}
		if (null != clubLevel)
		{
			clubLevel.text = level.ToString();
			if (level <= 0)
			{
				NGUITools.SetActive(clubLevel.gameObject, false);
			}
		}
		clubContribution.text = contribution.ToString("#,##0");
		avatarSprite.spriteName = spriteName;
		if (null != mvpThing && null != mvpSprite)
		{
			NGUITools.SetActive(mvpThing, (rankNum <= 10 && rankNum >0));
			NGUITools.SetActive(mvpSprite, (rankNum <= 10 && rankNum > 0));
		}
	}
	

    public void OpenProfile()
    {
        OpenProfileFromLeaderboard(clubID);
    }

    private void OpenProfileFromLeaderboard(int ID)
    {
    }
}
