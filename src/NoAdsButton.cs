using UnityEngine;

public class NoAdsButton : MonoBehaviour 
{
	public string packageToBuy = "solitaire_no_ads";

	private void Start () 
	{
		
	}
	
	// Update is called once per frame
	private void Update () 
	{			
		
	}

	
	private void OnEnable()
	{		
		Initialize();
	}

	private void Initialize()
	{
		int coins = AdsWrapper.InterstitialAdsEnabled()? 1:2;

		if(PlayerPrefs.GetInt("player_no_ads") > 1)
			Hide();
		else
			Show();	
	}

	private void OnClick()
	{		
		App.Purchases.Purchase(App.Config.Key("noAdsUpgrade"));
	}

	/// <summary>
	/// Subscribe to Purchase event.
	/// </summary>
	private void Show()
	{		
		if(!gameObject.activeSelf)
		{
			NGUITools.SetActive(gameObject, true);
		}	

		App.Purchases.addPurchaseListener(PurchasedInGame);
	}

	
	/// <summary>
	/// Recieves from purchase manager the information that a product was puchased)
	///  and decides whether to remove the no ads option
	/// </summary>
	/// <param name="purchase">Purchase.</param>
	public void PurchasedInGame(NativePurchase purchase)
	{
		string sku = purchase.Sku;
		
		if(sku != App.Config.Key("noAdsUpgrade"))
			return;

		PlayerPrefs.SetInt("player_no_ads", 2);
		PlayerPrefs.Save();	

		App.Player.no_ads = 2;
		ServerHandler.Instance.RequestDataFlush();

		Hide();

	}




	private void Hide()
	{		
		NGUITools.SetActive(gameObject, false);
	}







}
