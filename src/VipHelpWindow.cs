/*
 * The store's VIP help window: Init shows the player's VIP level and the purchase bonus it gives.
 */
using UnityEngine;

public class VipHelpWindow : MonoBehaviour
{
	[SerializeField] private UILabel vipLevelLabel;
	[SerializeField] private UILabel purchaseBonusLabel;

	public void Init()
	{
		vipLevelLabel.text = VipHandler.Instance.GetVIPLevel().ToString();
		purchaseBonusLabel.text = "+" + (VipHandler.Instance.GetPurchasePercentByLevel() * 100f) + "%";
	}
}
