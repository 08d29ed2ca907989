/*
 * Singleton indicator that shows the level of the next secret credit bonus, refreshed on enable
 * and on every present-group toggle. SecretGiftAnimation hides and restores its present group and
 * level label around a gift.
 */
using UnityEngine;

public class SecretGiftIndicator : MonoSingleton<SecretGiftIndicator>
{
    public UILabel levelCounterLabel;
    public GameObject presentGroup;

	void OnEnable () 
    {
        UpdateLevelCounter();    
	}

    public void UpdateLevelCounter()
    {
        levelCounterLabel.text = Economy.nextSecretCreditBonusLevel.ToString();
    }

    public void ToggleLevelLabel(bool state)
    {
        NGUITools.SetActive(levelCounterLabel.gameObject, state);
    }

    public void TogglePresentGroup(bool state)
    {
        // Unity's bool conversion skips a missing or destroyed group, and the counter is still
        // refreshed.
        if (presentGroup)
            NGUITools.SetActive(presentGroup, state);

        UpdateLevelCounter();
    }

    public void ShowSecretGiftPopUp()
    {
        ConnectionlessPopupManager.EnableWindow<SecretGiftWindow>();
    }

}
