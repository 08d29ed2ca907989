/*
 * Closes the welcome-back bonus popup with the vapour effect: after the flash, coins fly when
 * something was collected, and the popup closes delayClosePopup seconds later.
 */
using UnityEngine;

public class LoginBonusCloseAnimation : VaporCloseAnimation
{
	public float delayClosePopup = 1.6f;

	void OnEnable()
	{
		ResetCloseAnimation();
	}

	protected override void PlayFlash()
	{
		base.PlayFlash();
		if (canEmitCoins)
			coinParticles.Play();
		PostLoadCollectBonus.Instance.DelayDeactivatWindow(delayClosePopup);
	}
}
