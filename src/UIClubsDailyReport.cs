/*
 * Shows a report of the player's club: its name, score and rank, plus plates for at most the first
 * ten ranked members. OnEnable turns the object off when there is no ranking data. Otherwise,
 * unless the player is new to clubs or no rollover has happened (both checks are skipped on
 * company devices), it tops up the plates, refreshes them and swaps the loading screen for the
 * main one.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIClubsDailyReport : MonoBehaviour
{
	public UIGrid Grid;
	public GameObject clubPlate;
	public UILabel clubName;
	public UILabel clubRank;
	public UILabel clubPoints;
	public UIAtlas avatarAtlas;
	public GameObject clubsReportPopup;


	public GameObject mainScreen;
	public GameObject spinnyLoadyScreen;
	
	private List<UIClubPlate> plateList = new List<UIClubPlate>();

	/// <summary>
	/// Hides the main screen, shows the loading screen if one is set, and opens the report popup.
	/// </summary>
	private void showScreen()
	{
		mainScreen.SetActive(false);
		if (spinnyLoadyScreen != null)
		{
			NGUITools.SetActive(spinnyLoadyScreen, true);
		}
		clubsReportPopup.SetActive(true);
	}
	
	void OnEnable ()
	{
		if(ClubManager.rankedClubUsers == null)
		{
			NGUITools.SetActive(gameObject, false);
			return;
		}
		
		// Returning here leaves the plates and screens in whatever state they were already in.
		if((UIClub.UserIsClubsNoob || ClubManager.hasRolledOver == false) && !AllowedDevices.CompanyDevice())
		{
			return;
		}

		//if you don't have enough plates, create plates, otherwise refresh display
		int needed = ClubManager.rankedClubUsers.Count > 10 ? 10 : ClubManager.rankedClubUsers.Count;
		// needed is capped at 10: with 25 ranked members only 10 plates are needed, with 4 members
		// only 4.
		if (plateList.Count < needed)
		{
			CreatePlates(needed - plateList.Count);
		}
		else
		{
			RefreshDisplay();
		}
		
		
		if (spinnyLoadyScreen != null)
		{
			NGUITools.SetActive(spinnyLoadyScreen, false);
		}
		
		if (mainScreen != null)
		{
			mainScreen.SetActive(true);
		}
	}

	//creates plates
	public void CreatePlates (int num)
	{
		Debug.Log("Creating " + num + " plates");
		
		for (int i = 0; i < num; i++)
		{
			GameObject temp = NGUITools.AddChild(Grid.gameObject, clubPlate);
			UIClubPlate ftemp = temp.GetComponent<UIClubPlate>();
			
			plateList.Add(ftemp);
		}
		
		RefreshDisplay();
	}
	
	//refreshes everything
	public void RefreshDisplay ()
	{
		clubName.text = ClubManager.clubName;
		// 12345 becomes "12,345" under a culture that groups digits with commas.
		clubPoints.text = ClubManager.clubScore.ToString("#,##0");
		SetClubRank();


		Dictionary<string, object> x;
		
		for (int i = 0; i < plateList.Count; i++)
		{
			if (ClubManager.rankedClubUsers.Count <= i)
			{
				NGUITools.SetActive(plateList[i].gameObject, false);
				continue;
			}
			NGUITools.SetActive(plateList[i].gameObject, true);
			
			x = ClubManager.rankedClubUsers[i] as Dictionary<string, object>;
			
			if (Application.isEditor)
			{
				Debug.LogWarning("~~~~ USER ~~~~");
				
				foreach (System.Collections.Generic.KeyValuePair<string,object> entry in x)
				{
					Debug.LogWarning(entry.Key + ", " + entry.Value);
				}
				
				Debug.LogWarning("^^^^^^^^^^^^^^^");
			}
			
			UIClubPlate temp = plateList[i];
			
			//if not me
			if (!(bool)x["me"])
			{
				// The avatar int is an index into avatarAtlas.spriteList, and the plate receives
				// that sprite's name; an index outside the list throws. The player's own row uses
				// profile_avatar_id the same way.
				temp.SetParams(avatarAtlas.spriteList[(int)x["avatar"]].name, i + 1, -1, (int)x["contribution"], (string) x["name"], (int)x["vip"], null);
			}
			else
			{
				//me
				temp.SetParams(avatarAtlas.spriteList[App.Player.Properties.profile_avatar_id].name, i + 1, -1, (int)x["contribution"], App.Player.Properties.profile_name, (int)x["vip"], null);
			}
		}

		Grid.Reposition();
	}
	
	public void SetClubRank ()
	{
		clubRank.text = ClubManager.clubRank + UIClub.GetOrdinal(ClubManager.clubRank);
	}
}
