using UnityEngine;
using System.Linq;
using System;

/// <summary>
/// Keys work with packages.json.
/// 
/// Values are meant to respond to having a key in packages being purchased and handle delivery.
/// 
/// This gets the Special Purchase Handler attached to the purchased product, and calls handler.HandlePurchase()
/// </summary>
[Serializable]
public class SerializableIAP : SerializableKeyValuePair<string, SpecialPurchaseHandler> {}

public class SpecialPurchaseManager : MonoSingleton<SpecialPurchaseManager>
{
    private SpecialPurchaseHandler[] SPHs;
    private bool hasInitialized;

    void Awake()
    {
        if (SpecialPurchaseManager.Instance != null && SpecialPurchaseManager.Instance.gameObject != this.gameObject)
        {
            NGUITools.Destroy(this.gameObject);
            return;
        }

        NotificationCenter.DefaultCenter.AddObserver(this, "OnDataReady"); //listen for early storage setup. Needed for new users.
        SPHs = gameObject.GetComponents<SpecialPurchaseHandler>();
    }

    private SpecialPurchaseHandler GetHandler(string id)
    {
        return SPHs.First((b) => b.CanHandlePurchase(id));
	}

    void OnDataReady()
    {
        Initialize();
    }

    private void Initialize()
    {
        if (!hasInitialized)
        {
            hasInitialized = true;
        }
    }

    public void ErrorInPurchase(string errorMessage)
    {
        Debug.LogError("FAILED: " + errorMessage);

        foreach (SpecialPurchaseHandler handler in SPHs)
        {
            handler.HandlePurchaseFailed();
       }
    }

    public void HandlePurchased(ref PurchaseModel p)
    {
        DelegatePurchaseToHandler(ref p);
    }

    public void DelegatePurchaseToHandler(ref PurchaseModel p)
    {
        string id = p.Id;
        Debug.LogWarning("~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~");
        Debug.LogWarning("PURCHASED SPECIAL, ID: " + id);

        GetHandler(id).HandlePurchase(ref p);
    }
}
