/*
 * Presents the secret bonus while enabled and grants it when disabled. OnEnable captures
 * Economy.secretBonusType into prevType, shows the matching logo, sprite and formatted amount, and
 * hides the indicator's present group. OnDisable grants the reward for that captured type, posts a
 * stats refresh, and restores the indicator's present group and level label. Each amount is read
 * from Economy at the moment of use, so the displayed and granted amounts can differ if Economy
 * changes in between.
 */
using UnityEngine;

public class SecretGiftAnimation : MonoBehaviour 
{
    public UILabel giftLabel;
    public GameObject[] logos;

    [SerializeField] private UISprite currencyLogo;
    //Label offset for aesthetic purposes.
    private string offset = "  ";

    private Economy.SecretBonusType prevType;

    private void OnEnable()
    {
        string bonusAmount = string.Empty;
        prevType = Economy.secretBonusType;

        switch (prevType)
        {
            case Economy.SecretBonusType.Credits:
                ActivateLogo(0);
                // "#,##0" groups thousands and drops decimals, so 12500 shows as "12,500" with the
                // culture's separator and 0 shows as "0".
                bonusAmount = Economy.secretCreditBonus.ToString("#,##0");
                break;
            case Economy.SecretBonusType.FreeCards:
                ActivateLogo(1);
                bonusAmount = Economy.secretFreeCardBonus.ToString("#,##0");
                break;
            case Economy.SecretBonusType.Powerups:
                ActivateLogo(2);
                bonusAmount = Economy.secretPowerupBonus.ToString("#,##0");
                break;
        }

        // For a type outside the three cases, the amount stays empty and the label shows only the
        // offset.
        giftLabel.text = offset + bonusAmount;

        SecretGiftIndicator.Instance.TogglePresentGroup(false);

    }

    private void ActivateLogo(int index)
    {
        // Only the logo at the given index stays active; an index past the array hides all of
        // them.
        for (int i = 0; i < logos.Length; i++)
        {
            logos[i].SetActive(i == index);
        }
        
        // Indexes other than 1 and 2 keep the chips sprite.
        string spriteName = "chips_64";

        switch (index)
        {
            case 0:
                spriteName = "chips_64";
                break;

            case 1:
                // The upper bound is exclusive, so values 0 to 3 reach all four suits; 2 gives
                // "freeCard_Diamond".
                int suitRandom = UnityEngine.Random.Range(0,4);
                string suit = "Club";

                switch (suitRandom)
                {
                    case 0:
                        suit = "Spade";
                        break;
                    case 1:
                        suit = "Heart";
                        break;
                    case 2:
                        suit = "Diamond";
                        break;
                    case 3:
                        suit = "Club";
                        break;
                }

                spriteName = "freeCard_" + suit;
                break;

            case 2:
                spriteName = "sprite_store_powerups_1";
                break;

        }

        currencyLogo.spriteName = spriteName;

    }

    private void OnDisable()
    {
        // Granting by prevType keeps the reward matched to what OnEnable showed; Unity calls
        // OnDisable on deactivation and on destroy, so each enable and disable pair grants once.
        switch (prevType)
        {
            case Economy.SecretBonusType.Credits:
                App.Player.AddCredits(Economy.secretCreditBonus);
                break;
            case Economy.SecretBonusType.FreeCards:
                Solitaire.addFreeCards(Economy.secretFreeCardBonus, ReceiptType.GIFT, true);
                break;
            case Economy.SecretBonusType.Powerups:
                Solitaire.AddPowerups(Economy.secretPowerupBonus);
                break;

        }

        // Posted after the grant so listeners refresh the updated totals.
        NotificationCenter.DefaultCenter.PostNotification(this, "UpdatePlayerStats");

        SecretGiftIndicator.Instance.TogglePresentGroup(true);
        SecretGiftIndicator.Instance.ToggleLevelLabel(true);

    }

}
