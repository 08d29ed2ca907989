using UnityEngine;

// This component is intended to trigger color scheme for an object,
// per game.  Every object in the game that may benefit from a
// color scheme change with each game skin should include this script.
public class SetTextureFromGUIScheme : MonoBehaviour {
	[SerializeField]
	Texture currentTexture;
	[SerializeField]
	bool makePixelPerfect;

	void Awake () {
		

		GameColorTheme currentTheme = GameColorTheme.currentGameColorTheme;
		if( currentTheme == null ) {
			Debug.LogError("No current color scheme for " + gameObject.name + " in game " + App.Config.gamePathName);
			return;
		}
	}
}
