/*
 * Refreshes five "Remaining:" labels from the player's stored powerup counts each time the window
 * is enabled, so the counts reflect use made while it was hidden.
 */
using UnityEngine;

public class PowerupHelpWindow : MonoBehaviour {
	public UILabel xRayLabel;
	public UILabel shuffleLabel;
	public UILabel pluckACardLabel;
	public UILabel freeAceLabel;
	public UILabel oneMoreFlipLabel;

	void OnEnable () {
		updateLabels();
	}
	
	void updateLabels () {
		xRayLabel.text ="Remaining: " + App.Player.Properties.getPowerupQuantity("xray");
		shuffleLabel.text = "Remaining: " + App.Player.Properties.getPowerupQuantity("shuffle");
		pluckACardLabel.text ="Remaining: " + App.Player.Properties.getPowerupQuantity("pluck");
		// The free-ace label reads the count stored under the reveal key.
		freeAceLabel.text = "Remaining: " + App.Player.Properties.getPowerupQuantity("reveal");
		oneMoreFlipLabel.text = "Remaining: " + App.Player.Properties.getPowerupQuantity("onemoreflip");
	}
}
