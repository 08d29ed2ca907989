/*
 * Shows a purchase-failed window when a purchase fails, while accepting no product id for
 * delivery.
 */
using System;
using UnityEngine;

/// <summary>
/// Purchase error put up for IAP payments
/// </summary>
public class GeneralPurchaseFailedHandler : SpecialPurchaseHandler {

	#region Fields
	[SerializeField] GameObject _purchaseFailedWindow;
	#endregion

	#region Properties
	/// <summary>
	/// PackageId and HandlePurchase throw NotSupportedException, and CanHandlePurchase returns
	/// false for every id, so selection by id never picks this handler.
	/// </summary>
	public override string PackageId {
		get {
			throw new NotSupportedException();
		}
	}
	#endregion

	#region Methods
	public override void HandlePurchase(ref PurchaseModel p) {
		throw new NotSupportedException();
    }

    public override void HandlePurchaseFailed()
    {
        // Activates the serialized window, which has to be assigned in the inspector.
        NGUITools.SetActive(_purchaseFailedWindow, true);
    }

    public override bool CanHandlePurchase(string id) {
		return false;
	}
	#endregion
}
