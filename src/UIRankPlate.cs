/*
 * Fills one leaderboard row from player data, swaps its avatar sprite and passes a click back to
 * the owning leaderboard to open that player's profile. SetParams must run before OpenProfile,
 * because it stores the id and the leaderboard that the click uses.
 */
using UnityEngine;

public class UIRankPlate : MonoBehaviour 
{
	public UISprite playerAvatar;					// Player's Avatar

	public UILabel playerRank;						// Player's Rank
	public UILabel playerName;						// Player's Name
	public UILabel playerWinnings;					// Player's Winnings
	public UILabel playerLevel;						// Player's Level

	public int playerID;							// Player id

	private UILeaderboard leaderboard;				// UILeaderboard

	public void SetParams(int ID, int rankNum, int level, string Name, 
		int Winnings, UILeaderboard lb)
	{
		playerID = ID;
		leaderboard = lb;

		playerRank.text = rankNum.ToString() + ".";
		// Ranks below 10 get a leading zero so plate names sort in rank order: rank 7 gives
		// "07_RankPlate" and rank 100 gives "100_RankPlate".
		gameObject.name = rankNum >= 10 ? rankNum.ToString() + "_RankPlate" : "0" 
						+ rankNum.ToString() + "_RankPlate";
		playerLevel.text = level.ToString();
		playerName.text = Name;
		playerWinnings.text = Winnings.ToString();
	}

	public void OpenProfile()
	{
		OpenProfileFromLeaderboard(playerID);
	}

	private void OpenProfileFromLeaderboard(int ID)
	{
		leaderboard.OpenProfileWindow(ID);
	}

	public void SetAvatarSprite(string mName, bool makePixelPerfect)
	{
		SetSprite(playerAvatar, mName, makePixelPerfect);
	}

	private void SetSprite(UISprite mSprite, string mName, bool makePixelPerfect)
	{
		// If the sprite is missing, the current sprite stays and pixel-perfect sizing is skipped.
		if(mSprite.atlas.GetSprite(mName) != null)
		{
			// The sprite's GameObject is renamed to the sprite name as well.
			mSprite.name = mName;
			mSprite.spriteName = mName;
		}
		else
		{
			Debug.LogWarning("Sprite " + mName + " does not exist in atlas " 
			+ mSprite.atlas.name + " Check to see if the correct atlas is being used");
			return;
		}
		
		if(makePixelPerfect) mSprite.MakePixelPerfect();
	}

	private void SetAtlas(UISprite mSprite, UIAtlas mAtlas)
	{
		mSprite.atlas = mAtlas;
	}

	/// <summary>
	/// count grows tenfold while number exceeds it, so i ends as the digit count. For example, 1500
	/// stops at i=4 and gives "1.5K", while 1000 stops at i=3 and stays "1000". Numbers above 10^15
	/// return "error".
	/// </summary>
	public string ConvertToMetric(float number)
	{
		string convertedNum = "error";
		float count = 10;

		for(int i=1;i<16;i++)
		{
			if(number > count && number != count)
			{
				count = count*10;
				continue;
			}
			else
			{
				Debug.Log(" i = " + i);

				if(i <= 3) 
				{
					convertedNum = number.ToString();
					break;
				}
				if(i>12)
				{
					convertedNum = (number/Mathf.Pow(10, 12)).ToString("###.#T");		// Trillion

					break;
				}
				if(i>9)
				{
					convertedNum = (number/Mathf.Pow(10, 9)).ToString("###.#B");		//Billion

					break;
				}
				if(i>6)
				{
					convertedNum = (number/Mathf.Pow(10, 6)).ToString("###.#M");	//Million

					break;
				}
				if(i>3)
				{
					convertedNum = (number/Mathf.Pow(10, 3)).ToString("###.#K");		//Thousand

					break;
				}	
			}
		}

		return convertedNum;
	}
}
