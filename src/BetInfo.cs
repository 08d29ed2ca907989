/*
 * Shows a bet button's amount and a locked or greyed state. The locked state shows the lock icon
 * and background, while the greyed state shows only the background. Both halve the label's alpha.
 */
using UnityEngine;

public class BetInfo : MonoBehaviour
{
	public int betAmount;
	public UILabel betLabel;
	public GameObject levelLock;
	public GameObject lockBg;
	public bool isLocked = false;
	
	public void Refresh()
	{
		// Refresh applies only isLocked, so a greyed state is replaced by the locked or plain
		// look.
		SetLock(isLocked);
		betLabel.text = betAmount.ToString();
	}
	
	public void SetLock(bool trueFalse)
	{
		levelLock.SetActive(trueFalse);
		lockBg.SetActive(trueFalse);
		betLabel.alpha = trueFalse ? 0.5f : 1f;
	}
	
	public void GreyOut(bool trueFalse)
	{
		levelLock.SetActive(false);
		lockBg.SetActive(trueFalse);
		betLabel.alpha = trueFalse ? 0.5f : 1f;
	}
}
