using UnityEngine;

public class UIProfile : MonoBehaviour
{
	public UISprite playerAvatar;		// Player's Avatar
	public UILabel levelLabel;			// Label for Player's Level
	public UILabel playerName;			// Player's name
	private int playerID;				// Player ID # to communicate with server

	private void Start()
	{
		playerName.text = PlayerPrefs.GetString("ProfileName","Guest"); // Grabs the player's name from the prefs
	}

	public void OnSubmit()
	{
		PlayerPrefs.SetString("ProfileName",playerName.text); // Caches player's name once submitted to prefs
	}

	public void OpenProfile(int ID)						// Retrieve and set all of the player's information to display
	{
		playerID = ID;
		
		Debug.Log("Loading Player ID " + playerID + ": stats");
		
		gameObject.SetActive(true);
	}
	
	// Helper functions sprites and texturs to change name/reference
	public void SetAvatarSprite(string mName, bool makePixelPerfect)
	{
		SetSprite(playerAvatar, mName, makePixelPerfect);
	}
	
	private void SetSprite(UISprite mSprite, string mName, bool makePixelPerfect)
	{
		if (mSprite.atlas.GetSprite(mName) != null)
		{
			mSprite.name = mName;
			mSprite.spriteName = mName;
		}
		else
		{
			Debug.LogWarning("Sprite " + mName + " does not exist in atlas " + mSprite.atlas.name + " Check to see if the correct atlas is being used");
			return;
		}

		if (makePixelPerfect)
		{
			mSprite.MakePixelPerfect();
		}
	}

	private void SetAtlas(UISprite mSprite, UIAtlas mAtlas)
	{
		mSprite.atlas = mAtlas;
	}
}
