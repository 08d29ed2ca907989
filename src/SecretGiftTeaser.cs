/*
 * Fills a localized teaser and a level label with the next secret bonus level on each enable;
 * OnFinished deactivates its own GameObject.
 */
using UnityEngine;

public class SecretGiftTeaser : MonoBehaviour 
{
    public UILabel textLabel;
    public UILabel lvlLabel;

    private void OnEnable()
    {
        textLabel.text = string.Format(Localization.Localize("earn_gift_color"), Economy.nextSecretCreditBonusLevel.ToString());
        lvlLabel.text = Economy.nextSecretCreditBonusLevel.ToString();  
    }

    private void OnFinished()
    {
        NGUITools.SetActive(this.gameObject, false);
    }
}
