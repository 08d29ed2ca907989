/*
 * After a data-ready notification, subscribes once to purchase results. Each completed purchase
 * opens the VIP feedback popup, but only for a whale player who has not yet been prompted, a flag
 * kept in PlayerPrefs.
 */
using UnityEngine;

public class VipRecognitionFeedback : MonoBehaviour
{
	[SerializeField] private bool debug = false;

	#region Public: Properties:
	public static bool HasPromptedFeedback
	{
		get
		{
			// Any stored value of 1 or more counts as prompted. The setter writes 1 or 0 without
			// calling PlayerPrefs.Save.
			return PlayerPrefs.GetInt("vip_feedback", 0) >= 1;
		}
		set
		{
			int valueAsInteger = value ? 1 : 0;
			PlayerPrefs.SetInt("vip_feedback", valueAsInteger);
		}
	}
	#endregion

	#region Lifecycle
	void Awake()
	{
		NotificationCenter.DefaultCenter.AddObserver(this, "OnDataReady");
	}
	void OnDataReady()
	{
		if(debug == true)
		{
			Debug.LogWarning("DATA READY");
		}
		Initialize();
	}
	#endregion
	#region Private: Initialization
	
	/// <summary>
	/// Prevents a second purchase listener when data-ready notifications repeat.
	/// </summary>
	private bool isInitialized = false;
	
	private void Initialize()
	{
		if(isInitialized)
			return;

		App.Purchases.addPurchaseListener(OnPurchaseCompleted,OnPurchaseFailed);

		if(debug == true)
		{
			Debug.LogWarning("SET PURCHASE CALLBACK");
		}

		isInitialized = true;
	}

	private void OnPurchaseCompleted(NativePurchase purchase)
	{
		string sku = purchase.Sku;
		if(debug == true)
		{
			Debug.LogWarning("CHEEEEEECK");
		}
		DoCheckFeedback();
	}

	public void OnPurchaseFailed(NativePurchase purchaseFailed)
	{
		
	}
	
	#endregion
	#region Private: Helper Functions
	private void DoCheckFeedback()
	{
		if(VipRecognitionManager.PlayerIsWhale && !HasPromptedFeedback)
		{
			ConnectionlessPopupManager.EnableWindow<VipFeedbackPopup>(128, true);
		}
	}
	#endregion
}
