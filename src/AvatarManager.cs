/*
 * Builds a list of avatar sprite names from an atlas and converts the player's stored avatar index
 * to and from those names. Other scripts reach it through a lazily found single instance. Awake
 * fills the list, shows the saved avatar on both profile icons and sets IsReady, which callers
 * poll before reading the list. Setting PlayerAvatar saves the new index to the player and
 * refreshes the icons.
 */
using System.Collections.Generic;
using UnityEngine;

public class AvatarManager : MonoBehaviour
{
	public UIAtlas avatarAtlas;
	public UISprite playerIcon;
	public UISprite playerIcon2;
	public GameObject avatarSelection;

	private static AvatarManager mIntance = null;
	public static AvatarManager Instance
	{
		get
		{
			// Found once by scene search and cached; while no AvatarManager exists it stays null
			// and the search repeats on the next call.
			if(mIntance == null)
			{
				mIntance = (AvatarManager)FindObjectOfType(typeof(AvatarManager));
			}

			return mIntance;
		}
	}
	
	void Awake()
	{
		GetAvatarList();
	}
	
	bool isReady;
	public bool IsReady { get { return isReady; } }
	
	List<string> avatarList = new List<string>();
	string playerAvatar = string.Empty;
	
	public string PlayerAvatar
	{
		get
		{
			// A stored id outside the list yields an empty name, so the lookup is simply retried
			// on the next read.
			if(string.IsNullOrEmpty(playerAvatar) && App.Player != null)
			{
				playerAvatar = GetSpriteFromIndex(App.Player.Properties.profile_avatar_id);
			}
				
			return playerAvatar;
		}
		
		set
		{
			if(App.Player != null)
			{
				// Stored ids are positions in avatarList, so they depend on the atlas sprite order
				// and on the removal in GetAvatarList.
				App.Player.Properties.profile_avatar_id = GetIndexFromSprite(value);
				App.Player.SaveState();
			}

			playerAvatar = value;
			SetProfileIcon(value);
		}
	}



    public List<string> AvatarList
    {
        get { return avatarList; }
    }
	
	public string GetSpriteFromIndex(int index)
	{
		string s = string.Empty;
		
		if(index >= avatarList.Count || index < 0)
		{
			return s;
		}
		
		s = avatarList[index];
		
		return s;
	}
	
	public int GetIndexFromSprite(string spriteName)
	{
		int i = 0;
		
		// Returns the first match; a name not in the list gives 0, the same as the first avatar.
		for(int n=0; n<avatarList.Count; n++)
		{
			if(avatarList[n] == spriteName)
			{
				i = n;
				break;
			}
		}
		
		return i;
	}
		
	void SetProfileIcon(string SpriteName)
	{
		playerAvatar = SpriteName;

		if(null != playerIcon)
		{
			playerIcon.spriteName = SpriteName;
		}
		else
		{
			Debug.LogWarning("playerIcon is null. Make sure this is correct!");
		}
		
		if(null != playerIcon2)
		{
			playerIcon2.spriteName = SpriteName;
		}
		else
		{
			Debug.LogWarning("playerIcon2 is null. Make sure this is correct!");
		}
	}
	
	public void SelectionWindowSetActive(bool isActive)
	{
		avatarSelection.SetActive(isActive);
	}
	
	void GetAvatarList()
	{
		for(int i=0; i<avatarAtlas.spriteList.Count; i++)
		{
			avatarList.Add(avatarAtlas.spriteList[i].name);
		}
		
		// Removing this entry shifts every later sprite down one index.
		avatarList.Remove("bigstar");
		
		if(avatarList.Count > 0)
		{
            SetProfileIcon(PlayerAvatar);
			isReady = true;
		}		
	}
}
