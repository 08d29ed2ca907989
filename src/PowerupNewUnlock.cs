/*
 * showWindow records the powerup index and queues this window, and OnEnable reads that index to
 * set the sprite, name and unlock description.
 */
using UnityEngine;

public class PowerupNewUnlock : MonoBehaviour {

	public UISprite powerupSprite;
	public UILabel powerupLabel;
	public UILabel powerupDescLabel;
	int powerupIndex;

	public void showWindow(int index) {
		powerupIndex = index;
		AbstractWindowsManager.Instance.AddToQueue(this.gameObject);
	}
	void OnEnable() {
		powerupSprite.spriteName = Solitaire.POWERUPS_SPRITES_NAMES[powerupIndex];
		powerupSprite.MakePixelPerfect();
		powerupLabel.text = Localization.Localize(Solitaire.POWERUPS_LOCALIZE[powerupIndex]);
		powerupDescLabel.text = Localization.Localize(Solitaire.POWERUPS_LOCALIZE[powerupIndex]+"_unlocked_desc");
	}
	/// <summary>
	/// Writing -1 clears the pending unlock that UIController.showNewPowerup checks for.
	/// </summary>
	void closePowerup() {
		PlayerPrefs.SetInt("new_powerup_unlock", -1);
	} 
}
