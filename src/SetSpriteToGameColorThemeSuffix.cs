using UnityEngine;

/// <summary>
/// Add to UI buttons that need to conform to teh color theme usign _ colors suffix convention. 
/// </summary>
[RequireComponent(typeof(UISprite))]
[ExecuteInEditMode]
public class SetSpriteToGameColorThemeSuffix : MonoBehaviour
{
	public string baseSpriteName = string.Empty;

	// Use this for initialization
	void Start () {

		// No base set, so we assume used as component on spawned object.
		// I replaced set with default if not user specified.
		if(Application.isEditor && !Application.isPlaying && baseSpriteName == string.Empty)
		{
			var renderer = this.GetComponent<UISprite>();
			baseSpriteName = renderer.spriteName;
		}

		Refresh();
	}

	public void Refresh()
	{
		var renderer = this.GetComponent<UISprite>();
		var spriteNameToCheck = baseSpriteName + GameColorTheme.currentGameColorTheme.GetSpriteSuffix();
		if(renderer.atlas.GetSprite(spriteNameToCheck) != null)
		{
			renderer.spriteName = spriteNameToCheck;
		}
		else if(renderer.atlas.GetSprite(baseSpriteName) != null) // if the themed one didn't exist, default to base
		{
			renderer.spriteName = baseSpriteName;
		}
		else
		{
			Debug.LogError("Sprites: " + "'" + spriteNameToCheck + "'" + " & " + "'" + baseSpriteName + "'"  
			               + " not found in atlas " + renderer.atlas.name);
		}
	}
}
