/*
 * Purchase handler that accepts no product id: PackageId and HandlePurchase throw, and a failure
 * only runs the base class's empty default.
 */
using System;
using UnityEngine;

public class LevelUpDualRewardHandler : SpecialPurchaseHandler {
	public override string PackageId {
		get {
			throw new NotSupportedException();
		}
	}

	public override void HandlePurchase(ref PurchaseModel p) {
		throw new NotSupportedException();
	}

	public override void HandlePurchaseFailed() {
		base.HandlePurchaseFailed();
	}

	public override bool CanHandlePurchase(string id) {
		return false;
	}
}
