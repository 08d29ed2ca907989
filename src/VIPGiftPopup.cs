using UnityEngine;

/// <summary>
/// Popup that shows a gift amount, the VIP bonus added to it and the total. It grants the total
/// when collected. SetData must run before CollectReward, because CollectReward adds the
/// totalAmount that SetData computes.
/// </summary>
public class VIPGiftPopup : ConnectionlessPopupSingleton<VIPGiftPopup>
{
	[SerializeField] private UILabel giftAmountLabel;
	[SerializeField] private UILabel vipAmountLabel;
	[SerializeField] private UILabel totalAmountLabel;
	[SerializeField] private UILabel vipDescLabel;
	[SerializeField] private PopupCloseAnimation closeAnimator;
    
	private int totalAmount;
	private StatViewReplicator statViewDisplay;

	private void Awake()
	{
		statViewDisplay = GetComponent<StatViewReplicator>();
	}

	public void SetData(int giftCredit)
	{
		// "##,##0" groups thousands and always shows at least one digit, e.g. 1500 becomes
		// "1,500".
		giftAmountLabel.text = giftCredit.ToString("##,##0");

		// The bonus is cast to int, dropping any fraction, before it is shown and added to the
		// total.
		int additionalAmout = (int) VipHandler.Instance.GetAdditionalAmountByAmount(giftCredit, false);
		vipAmountLabel.text = additionalAmout.ToString("##,##0");

		totalAmount = giftCredit + additionalAmout;
		totalAmountLabel.text = totalAmount.ToString("##,##0");

		vipDescLabel.text =
			string.Format(Localization.Localize("vip_bonus_with_variable_upper", "(VIP {0} BONUS +{1}%)"),
			                                                VipHandler.Instance.GetVIPLevel().ToString("##,##0"),
			                                                (VipHandler.Instance.GetPurchasePercentWithoutFirst() * 100).ToString("##,##0"));
	}

	void CollectReward()
	{
		statViewDisplay.SetStatViewActive(true, true);
		
		// Credits are saved right after they are added. The notification then makes the stat views
		// refresh their labels.
		App.Player.AddCredits(totalAmount);
		App.Player.SaveState();

		NotificationCenter.DefaultCenter.PostNotification(this, "UpdatePlayerStats");
		
		if(closeAnimator)
		{
			closeAnimator.DoCloseAnimation(true);
		}
		
		VipRecognitionFriday.HandleCollected();
	}
}
