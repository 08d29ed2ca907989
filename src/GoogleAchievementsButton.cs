/*
 * On click, opens the leaderboards for leaderboardId, or for the fixed default identifier when
 * that field is null or empty.
 */
using UnityEngine;
using pririto.plugins;


public class GoogleAchievementsButton : MonoBehaviour
{
	public string leaderboardId = "YOUR_LEADERBOARD_ID";
	
	void OnClick()
	{
		if (string.IsNullOrEmpty(leaderboardId))
		{
		    GameServicesPlugin.DisplayLeaderboards("YOUR_DEFAULT_LEADERBOARD_ID");
		}
		else
		{
			GameServicesPlugin.DisplayLeaderboards(leaderboardId);	
		}
	}
}
