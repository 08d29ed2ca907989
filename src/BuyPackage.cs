/*
 * Button that is shown whenever it is enabled and starts a purchase of the package id in
 * packageToBuy when clicked. It hides itself when PurchasedInGame reports that same package id;
 * any other id is ignored.
 */
using UnityEngine;

public class BuyPackage : MonoBehaviour 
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
		Show();
	}

	private void Initialize()
	{

	}

	private void OnClick()
	{		
		App.Purchases.Purchase(packageToBuy);
	}

	private void Show()
	{		
		if(!gameObject.activeSelf)
		{
			NGUITools.SetActive(gameObject, true);
		}		
	}

	public void PurchasedInGame(string purchased)
	{		if(purchased != packageToBuy)
			return;
		Hide();

	}


	private void Hide()
	{		
		NGUITools.SetActive(gameObject, false);
	}





}
