/*
 * A bet-choice button. Refresh syncs the level label, lock overlay, amount labels and clickability
 * from isLocked, betAmount, betIndex and the grey state. GreyOut dims the button. ShowXpMultiplier
 * swaps the plain amount label for the XP bonus group.
 */
using UnityEngine;

public class Betting : MonoBehaviour {
	
	public bool isLocked = false;
	public UILabel betAmountLabel;
	public UILabel lockedAtLevelLabel;
	public Color activeColor = Color.green;
	public UISprite bg;
	public Collider buttonCollider;
	public GameObject lockGroup;
	
	public decimal betAmount;
	public int betIndex;

	private bool isGrey = false;
	
	//EOTW XP Multiplier
	[SerializeField] private GameObject xpMultiplierGroup;
	[SerializeField] private UILabel xpMultiplierLabel;
	[SerializeField] private UILabel betAmountLabelMoreXP;
	
	void Start () {
		bettingLock();
	}
	
	public void Refresh()
	{
		lockedAtLevelLabel.text = betIndex + string.Empty;
		bettingLock();
		// The format groups thousands and shows no decimals, so 1234567.8 shows as "1,234,568".
		betAmountLabel.text = string.Format("{0:###,##0}", betAmount);
		betAmountLabelMoreXP.text = string.Format("{0:###,##0}", betAmount);

		// GreyOut only sets isGrey, so a greyed button stops taking clicks only once Refresh runs.
		if(isLocked || isGrey)
			buttonCollider.enabled = false;
		else
			buttonCollider.enabled = true;
	}
	
	public void GreyOut(bool trueFalse)
	{
		isGrey = trueFalse;
		// This hides the lock overlay even for a locked bet until bettingLock runs again.
		lockGroup.SetActive(false);
		betAmountLabel.alpha = trueFalse ? .5f : 1f;
		bg.color = trueFalse ? Color.grey : activeColor;
	}
	
	public void bettingLock()
	{
		lockGroup.gameObject.SetActive(isLocked);
	}
	
	public void ShowXpMultiplier(float multiplier)
	{
		// A multiplier of 0.25 becomes 25 and shows "BIG BET +25%".
		float xpMultiplier = multiplier*100;
		xpMultiplierLabel.text = string.Format("BIG BET +{0}%",xpMultiplier);
		// The plain label and the XP group are never both shown: the group needs a positive
		// multiplier on an unlocked bet.
		NGUITools.SetActive(betAmountLabel.gameObject, !(multiplier > 0 && isLocked == false));
		NGUITools.SetActive(xpMultiplierGroup, multiplier > 0 && isLocked == false);
	}
}
