/*
 * Swaps an NGUI sprite's atlas or sprite name, and accepts a name only if the current atlas
 * contains it.
 */
using UnityEngine;

public class SpriteChange : MonoBehaviour {
	public UISprite sprite;
	
	public bool makePixelPerfect = false;
	
	public void SetSprite(string mName)
	{
		if(sprite.atlas.GetSprite(mName) != null)
		{
			// Also renames the GameObject to match the sprite.
			sprite.name = mName;
			sprite.spriteName = mName;
		}
		else
		{
			Debug.LogWarning("Sprite " + mName + " does not exist in atlas " + sprite.atlas.name + " Check to see if the correct atlas is being used");
		}

		// Runs whether or not the name was accepted.
		if(makePixelPerfect)
		{
			sprite.MakePixelPerfect();

		}
	}

	public void SetAtlas (UIAtlas mAtlas)
	{
		sprite.atlas = mAtlas;
	}
}
