/*
 * The store's VIP status window, shown after a purchase: the player's VIP level and the VIP
 * points the purchase added.
 */
using UnityEngine;

public class VipStatusWindow : MonoBehaviour
{
	[SerializeField] private UILabel vipLevelLabel;
	[SerializeField] private UILabel vipPointsLabel;

	public void Setup(PurchaseModel purchased)
	{
		vipLevelLabel.text = VipHandler.Instance.GetVIPLevel().ToString();
		vipPointsLabel.text = (purchased != null && purchased.VipApplied) ? "+" + purchased.VipContribution.ToString(Game.numberFormat) : string.Empty;
	}
}
