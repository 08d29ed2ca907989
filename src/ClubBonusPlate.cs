/*
 * Shows a club reward entry and hands it back to the club once the player acts on it. Each SetInfo
 * overload fills the labels for one kind of message and re-arms the plate. CollectBonus, ThankYou
 * and DismissOK each fire once per arming and run their handler after a short delay, while
 * CloseOnly reports at once. Every path ends in the club's HandleClubBonusCollect with the stored
 * reward type; ThankYou first commends every stored contributor id.
 */
using UnityEngine;
using System.Collections.Generic;

public class ClubBonusPlate : MonoBehaviour 
{
	public UILabel nameLabel;
	public UILabel amountLabel;
	public UISprite avatarSprite;
	
	string name = string.Empty;
	string id = string.Empty;
	int amount;
	UIClub club;
	bool isClicked = false;
	ClubRewardType rewardType;
	
	public void SetInfo(
	    string Name, 
	    int Amount, 
	    UIClub Club,
	    ClubRewardType rewardType)
	{
		name = Name;
		amount = Amount;
		club = Club;
	
		nameLabel.text = name;
		// Formatted with group separators, so 12500 shows as +12,500.
		amountLabel.text = "+" + amount.ToString("#,##0");
		
		this.rewardType = rewardType;
		
		isClicked = false;
	}
	
	public void SetInfo(
	    List<string> Ids, 
	    List<string> Names, 
	    int Amount, 
	    string SpriteName, 
	    UIClub Club, 
	    ClubRewardType rewardType)
	{
		// With no names, name keeps its value from an earlier call, or stays empty. Each name is
		// wrapped in colour tags. Four or more names are cut to two plus a count, so five names
		// give the first two and 3 others.
		if(Names.Count > 0)
		{
			
			switch(Names.Count)
			{
				case 1:
					name = "[003399]" + Names[0] + "[FFFFFF]";
					break;
				case 2:
					name = "[003399]" + Names[0] + " [FFFFFF]" + Localization.Localize("thank_and") + " [003399]" + Names[1] + "[FFFFFF]";
					break;
				case 3:
					name = "[003399]" + Names[0] + "[FFFFFF], [003399]" + Names[1] + " [FFFFFF]" + Localization.Localize("thank_and") + " [003399]" + Names[2] + "[FFFFFF]";
					break;
				default:
					name = "[003399]" + Names[0] + "[FFFFFF], [003399] " + Names[1] + " [FFFFFF]" + Localization.Localize("thank_and") + " [003399]" + (Names.Count - 2).ToString() + " [FFFFFF]" + Localization.Localize("thank_others");
					break;				
			}
			
			
		}
		
		amount = Amount;
		club = Club;
	
		nameLabel.text = name + " " + Localization.Localize("thank_contribute") + "\n" + "+" + amount.ToString("#,##0") + " " + Localization.Localize("thank_club");
		
		// The ids are copied, so later changes to the caller's list do not change who gets
		// commended. Only this overload sets ids; the others leave it as it was.
		ids.Clear();
		
		for(int i=0; i<Ids.Count; i++)
		{
			ids.Add(Ids[i]);
		}

		avatarSprite.spriteName = SpriteName;
		
		this.rewardType = rewardType;
		
		isClicked = false;
	}
	
	public void SetInfo(
	    List<string> Names, 
	    int Amount, 
	    string ClubName, 
	    UIClub Club, 
	    ClubRewardType rewardType)
	{
		if(Names.Count > 0)
		{
			switch(Names.Count)
			{
				case 1:
					name = "[003399]" + Names[0] + "[FFFFFF]";
					break;
				case 2:
					name = "[003399]" + Names[0] + " [FFFFFF]" + Localization.Localize("thank_and") + " [003399]" + Names[1] + "[FFFFFF]";
					break;
				case 3:
					name = "[003399]" + Names[0] + "[FFFFFF], [003399]" + Names[1] + " [FFFFFF]" + Localization.Localize("thank_and") + " [003399]" + Names[2] + "[FFFFFF]";
					break;
				default:
					name = "[003399]" + Names[0] + "[FFFFFF], [003399] " + Names[1] + " [FFFFFF]" + Localization.Localize("thank_and") + " [003399]" + (Names.Count - 2).ToString() + " [FFFFFF]" + Localization.Localize("thank_others");
					break;				
			}
		}
		
		amount = Amount;
		club = Club;
	
		nameLabel.text = name + ":\n" + Localization.Localize("thank_for_1") + "\n" + Localization.Localize("thank_for_2") + " " + "+" + amount.ToString("#,##0") + " " + Localization.Localize("thank_to") + "\n" + Localization.Localize("thank_go") + " " + ClubName + "!";
		
		this.rewardType = rewardType;
		
		isClicked = false;
	}
	
	public void CollectBonus()
	{
		if(!isClicked)
		{
			isClicked = true;
			// Invoke calls the target by method name after 0.8 seconds, so renaming the target
			// stops the call without an error. isClicked stays set until the next SetInfo.
			Invoke("DoClubBonusCollect", 0.8f);
		}
	}
	
	void DoClubBonusCollect()
	{
		Debug.LogWarning("~~~ COLLECT DAT PONUS!");
		club.HandleClubBonusCollect(rewardType);
	}
		
	List<string> ids = new List<string>();
	
	public void ThankYou()
	{
		if(!isClicked)
		{
			isClicked = true;
			Invoke("DoThankYou", 0.8f);
		}
	}
	
	void DoThankYou()
	{
		Debug.LogWarning("~~~ COMMEND!");
		// Each contributor is commended separately before the reward is passed on.
		for(int i=0; i<ids.Count; i++)
		{
			ClubManager.commend(ids[i]);
		}

		club.HandleClubBonusCollect(rewardType);
	}
	
	public void DismissOK()
	{
		if(!isClicked)
		{
			isClicked = true;
			Invoke("DoDismissOK", 0.8f);
		}
	}
	
	void DoDismissOK()
	{		
		Debug.LogWarning("~~~ DISMISSSSSS!");
		club.HandleClubBonusCollect(rewardType);
	}
	
	/// <summary>
	/// This has no isClicked guard, so each call reports again.
	/// </summary>
	public void CloseOnly()
	{
		Debug.LogWarning("CLOSE!!!");
		club.HandleClubBonusCollect(rewardType);
	}
}
