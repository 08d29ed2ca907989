/*
 * Draws one receipt: a currency sprite, the formatted amount and a title chosen by receipt type.
 * Clicking collect posts UpdatePlayerStats and hides the display. StoreReceiptQueue watches for
 * that hidden state to advance to the next receipt.
 */
using UnityEngine;

public class StoreReceiptDisplay : MonoBehaviour
{
    [SerializeField] private ItemDisplay itemDisplay;
    [SerializeField] private UIButton collectButton;
    [SerializeField] private UILabel receiptTitle;

    private void Awake()
    {
        // The handler is added in Awake, so each instance subscribes once, and collectButton must
        // be assigned before Awake.
        UIEventListener.Get(collectButton.gameObject).onClick += onCollectButtonClicked;
    }

    public void Show(Consumable consumable, decimal amount, int scale, ReceiptType receiptType)
    {
        NGUITools.SetActive(this.gameObject, true);
        itemDisplay.SetSprite(consumable, scale);
        // The "##,##0" format groups thousands and always shows at least one digit, for example
        // 1234567 gives "1,234,567" and 0 gives "0".
        itemDisplay.SetValue(amount.ToString("##,##0"));
        receiptTitle.text = TranslateReceiptTypeToTitle(receiptType);
    }

    private string TranslateReceiptTypeToTitle(ReceiptType type)
    {
        switch (type)
        {
            case ReceiptType.PURCHASE:
                return Localization.Localize("Great Purchase!", string.Empty);

            case ReceiptType.AWARD:
            case ReceiptType.GIFT:
                // The game name is placed directly before the localized text, whose default begins
                // with a newline, so the title spans two lines.
                return (App.Config.gameName + Localization.Localize("has_given_you_lower", "\nHas Given You"));

            // Any other receipt type falls back to the purchase title.
            default:
                return Localization.Localize("Great Purchase!", string.Empty);
        }
    }

    private void onCollectButtonClicked(GameObject sender)
    {
        NotificationCenter.DefaultCenter.PostNotification(this, "UpdatePlayerStats");
        NGUITools.SetActive(this.gameObject, false);
    }
}
