using UnityEngine;

/// <summary>
/// Pass different payment processing in here for IAP.
/// </summary>
public abstract class SpecialPurchaseHandler : MonoBehaviour {

	#region Properties
	[SerializeField]
	public abstract string PackageId { get; }
	#endregion

	#region Methods
    public abstract void HandlePurchase(ref PurchaseModel p);

	public virtual void HandlePurchaseFailed() { }

    public abstract bool CanHandlePurchase(string id);
	#endregion
}
