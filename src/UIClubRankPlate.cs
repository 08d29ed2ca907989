/*
 * Fills one club row of a ranking list from a ClubStat: rank 3 becomes "3.", and a prize of zero
 * or less shows "-". The player's own club is drawn with the highlight colour and a fixed tile
 * sprite instead of the sprite name passed in.
 */
using UnityEngine;

public class UIClubRankPlate : MonoBehaviour 
{
	[SerializeField]
	private UILabel rankLabel;

	[SerializeField]
	private UILabel nameLabel;

	[SerializeField]
	private UILabel pointsLabel;

	[SerializeField]
	private UILabel prizePointsLabel; 

	[SerializeField]
	private UISprite bgSprite;

	[SerializeField]
	private Color NormalColor;

	[SerializeField]
	private Color HighlightedColor;

	public void Init (ClubStat club, string bgSpriteName)
	{
		this.rankLabel.text = club.rank + ".";
		this.nameLabel.text = club.name;
		this.pointsLabel.text = club.points.ToString ();
		this.prizePointsLabel.text = club.prizePoints > 0 ? club.prizePoints.ToString () : "-";

		this.bgSprite.color = club.myClub ? HighlightedColor : NormalColor;
		this.bgSprite.spriteName = club.myClub ? "tile_color_03" : bgSpriteName;
	}
}
