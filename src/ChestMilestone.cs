/*
 * Holds the UI references, sprite names and reward amount for one chest milestone; it has no
 * behaviour.
 */
using UnityEngine;

public class ChestMilestone : MonoBehaviour 
{
	public UILabel rewardLabel;
	public UISprite chestIcon;
	public UIAtlas atlas;
	private int rewardAmount;
	public string closedSpriteName = "gift2";
	private string openSpriteName = "sprite_store_credits_6";
}
