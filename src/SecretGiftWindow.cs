/*
 * Shows the next secret bonus level both as a counter and inside the localized details text. The
 * labels are refilled on every enable, and UpdateLabels can be called to refresh them while the
 * window is open.
 */
using UnityEngine;

public class SecretGiftWindow : MonoBehaviour {

    public UILabel levelCounterLabel;
    public UILabel levelDetailsLabel;

	void Start () 
    {
	}
	
	// Update is called once per frame
	void Update () 
    {
	}

    private void OnEnable()
    {
        UpdateLabels();
    }

    public void UpdateLabels()
    {
        levelCounterLabel.text = Economy.nextSecretCreditBonusLevel.ToString();
        levelDetailsLabel.text = string.Format(Localization.Localize("secret_gift_details"), Economy.nextSecretCreditBonusLevel);
    }

}
