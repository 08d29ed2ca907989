/*
 * Shows or hides its own GameObject by purchase status once a player exists: purchasers get
 * enableInstead and others get its opposite. It runs on awake, on data ready and on enable.
 */
using UnityEngine;

public class IfPurchaserDisable : OnDataReadySubscriber {


	[SerializeField]
	private bool enableInstead = false;

	
	protected override void DoAwake ()
	{
		CheckToDisable ();
		base.DoAwake ();
	}

	protected override void DoOnDataReady ()
	{
		CheckToDisable ();
		base.DoOnDataReady ();
	}

	void OnEnable ()
	{
		CheckToDisable ();
	}

	void CheckToDisable()
	{
		if (App.Player != null)
		{
			if (AdsWrapper.IsPurchaser())
			{
				NGUITools.SetActive(gameObject, enableInstead);
			}
			else
			{
				NGUITools.SetActive(gameObject, !enableInstead);
			}
		}
	}
}
