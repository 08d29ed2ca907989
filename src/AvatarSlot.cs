/*
 * A clickable avatar tile: SetAvatarSprite shows an avatar from the icon's atlas, and a click
 * makes the shown sprite the player's avatar, closes the selection window and opens the
 * edit-profile panel if one is set.
 */
using UnityEngine;

public class AvatarSlot : MonoBehaviour
{
	public UISprite icon;
	public int selectionIndex;
	[HideInInspector]
	public GameObject editProfilePanel;
	
	void OnClick()
	{
		SendSelection();
		
		if(editProfilePanel)
		{
			editProfilePanel.SetActive(true);
		}
	}

	// SEND SELECTION
	public void SendSelection()
	{    
		// Reads the sprite currently shown, so the avatar chosen is whatever SetAvatarSprite last
		// set successfully.
		AvatarManager.Instance.PlayerAvatar = icon.spriteName;
		AvatarManager.Instance.SelectionWindowSetActive(false);
	}
	
	public void SetAvatarSprite(string mName, bool makePixelPerfect)
	{
		SetSprite(icon, mName, makePixelPerfect);
	}
	
	void SetSprite(UISprite mSprite,string mName, bool makePixelPerfect)
	{
		if(mSprite.atlas.GetSprite(mName) != null )
		{
			(mSprite as UnityEngine.Object).name = mName;
			mSprite.spriteName = mName;
		}
		else
		{
			// An unknown name leaves the sprite as it was and skips pixel-perfect sizing.
			Debug.LogWarning("Sprite " + mName + " does not exist in atlas " + (mSprite.atlas as UnityEngine.Object).name + " Check to see if the correct atlas is being used");
			return;
		}
		
		if(makePixelPerfect)
			mSprite.MakePixelPerfect();
	}
	
	void SetAtlas(UISprite mSprite, UIAtlas mAtlas)
	{
		mSprite.atlas = mAtlas;
	}
}
