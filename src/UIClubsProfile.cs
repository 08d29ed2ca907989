/*
 * Shows the local player's profile name and lets it be edited through one button that alternates
 * between edit and save. changeEditButton recolours the button, relabels it and rewrites its
 * UIButtonMessage function name, so presses call OnEditButton and OnSaveButton in turn. Saving
 * copies the input label's text into the profile name and the name label.
 */
using UnityEngine;

public class UIClubsProfile : MonoBehaviour {

	public UISprite playerAvatar;
	public UILabel nameLabel;
	public UILabel totalEarnedLabel;
	public UIInput editButton;

	private int playerID;

	/// <summary>
	/// Every enable puts the button back in its white edit state, routed to OnEditButton.
	/// </summary>
	void OnEnable ()
	{
		changeEditButton(Color.white, Localization.Localize("edit_name", string.Empty), "OnEditButton");
		OpenProfile (-1);
	}

	public void OpenProfile(int ID = -1)
	{
		playerID = ID;

		Debug.Log("Loading Player ID "+ playerID +": stats");
	
		gameObject.SetActive(true);
		nameLabel.text = App.Player.Properties.profile_name;
	}

	public void OnEditButton()
	{
		changeEditButton(Color.green, Localization.Localize("save_name", string.Empty), "OnSaveButton");
	}

	public void OnSaveButton()
	{
		changeEditButton(Color.white, Localization.Localize("edit_name_lower", string.Empty), "OnEditButton");

		editButton.selected = false;
		App.Player.Properties.profile_name = editButton.label.text;
		OnSubmit(editButton.label.text);
	}

	private void changeEditButton(Color color, string text, string functionName)
	{
		// Each lookup takes the first matching component under the button, so the sprite and label
		// to change must be the first of their type found there.
		editButton.gameObject.GetComponentInChildren<UISlicedSprite>().color = color;
		editButton.gameObject.GetComponentInChildren<UILabel>().text = text;
		editButton.gameObject.GetComponent<UIButtonMessage>().functionName = functionName;
	}

	//sets the name to the input the player entered
	public void OnSubmit(string newName)
	{
		App.Player.Properties.profile_name = newName;
		nameLabel.text = newName;
	}

	public void SetAvatarSprite (string mName, bool makePixelPerfect)
	{
		SetSprite(playerAvatar, mName, makePixelPerfect);
	}
	
	private void SetSprite (UISprite mSprite, string mName, bool makePixelPerfect)
	{
		//check for the sprite in the atlas
		if (mSprite.atlas.GetSprite(mName) != null)
		{
			// Component.name is the GameObject's name, so the object is renamed to match the
			// sprite.
			mSprite.name = mName;
			mSprite.spriteName = mName;
		}
		else
		{
			Debug.LogWarning("Sprite " + mName + " does not exist in atlas " + mSprite.atlas.name + " Check to see if the correct atlas is being used");
			// A sprite missing from the atlas leaves the old sprite in place and skips
			// MakePixelPerfect.
			return;
		}
		
		if (makePixelPerfect)
		{
			mSprite.MakePixelPerfect();
		}
	}
	
	private void SetAtlas (UISprite mSprite, UIAtlas mAtlas)
	{
		mSprite.atlas = mAtlas;
	}
}
