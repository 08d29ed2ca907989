/*
 * Decides the scratch-card reward attached to a credit purchase and runs the follow-up upsell.
 * ProcessPurchase picks a card type and stores its credit amount on the model. An instant-bonus
 * upsell remembers the purchase id; PurchaseCurrentUpsell later buys that id again with an extra
 * amount, and the next credit purchase then takes the upsell branch to grant it. Clear resets that
 * shared state after a failed purchase. Award is a plain record of an id, a kind and an amount.
 */
using UnityEngine;
using pririto.storage;
using P31Utility;
using P31Utility.Utilities;

public struct Award 
{
	public string id;
	public string kind;
	public decimal amount;

	public override string ToString() 
	{
		return "Award: id=" + this.id + ", kind=" + this.kind + ", amount=" + this.amount;
	}
}

public class ScratchCardHandler : DefaultHandler
{

	private decimal currentExtraAmount;
	private string currentUpsellId;
	
	//Temporary variables for testing purposes
	private int iter;
	
	public ScratchCardHandler()
	{
		
	}	
	
	#region Private init
	private static bool _initialized = false;
	private static ScratchCardHandler _instance;
	#endregion
	
	private RandomSet weights = new RandomSet();
	
	public static bool toggleIter = false;
	
	#region public
	public void ProcessPurchase(ref PurchaseModel currentPurchase)
	{
		// Non-credit purchases and zero-price purchases get no card.
		if(!currentPurchase.PurchaseType.Equals(Consumable.credits) || currentPurchase.SalePrice == 0)
		{
			currentPurchase.TypeOfScratchcard = ScratchCardType.NONE; 
			return;
		}
		
		//---------------------------------------------
		// Normal behaviour
		//---------------------------------------------
		if(this.currentUpsellId == null)
		{
			var cardType = this.GetTypeOfScratchcard();
			
			currentPurchase.TypeOfScratchcard = cardType;
			
			decimal amountSpecific = new decimal(0);
			switch(currentPurchase.TypeOfScratchcard)
			{
				case ScratchCardType.INSTANT_BONUS_UPSELL:
					// Example: 1000 credits with 200 VIP credits gives 1000 + 400 = 1400.
					amountSpecific = (currentPurchase.Credits + (currentPurchase.VipAddedCredits*2));
					this.currentUpsellId = currentPurchase.Id;
					break;
				case ScratchCardType.FREE_CREDITS_10:
					// The decimal constructor with scale 1 makes 0.1, so 1000 credits plus 200 VIP
					// credits give 120. The 25 and 50 cases use 0.25 and 0.5.
					amountSpecific = ((currentPurchase.Credits + currentPurchase.VipAddedCredits) * (new decimal(1, 0, 0, false, 1)));
					break;
				case ScratchCardType.FREE_CREDITS_25:
					amountSpecific = ((currentPurchase.Credits + currentPurchase.VipAddedCredits) * 
							(new decimal(25, 0, 0, false, 2)));
					break;
				case ScratchCardType.FREE_CREDITS_50:
					amountSpecific = ((currentPurchase.Credits + currentPurchase.VipAddedCredits) * (new decimal(5, 0, 0, false, 1)));
					break;
				case ScratchCardType.JACKPOT:
					amountSpecific = new decimal(1200000);
					Debug.LogError("JACKPOT! " + amountSpecific);
					break;
				default:
					break;
			}
			
			// The cast to int drops any fraction, so 0.25 × 1201 = 300.25 becomes 300.
			currentPurchase.ScratchCardAmount = (int)amountSpecific;
		}
		else
		{
			//---------------------------------------------
			// Upsell behaviour
			//---------------------------------------------
			currentPurchase.TypeOfScratchcard = ScratchCardType.NONE;
			
			// Grants the amount passed to PurchaseCurrentUpsell and takes back the VIP credits
			// recorded on this purchase. It then clears the upsell state so the next credit
			// purchase is handled normally again.
			currentPurchase.AddReward(DefaultHandler.CREDITS, (int)this.currentExtraAmount);
			
			this.RewardPlayer(Consumable.credits, (int)this.currentExtraAmount);
			this.RewardPlayer(Consumable.credits, (-currentPurchase.VipAddedCredits));
			currentPurchase.VipAddedCredits = 0;
			this.currentUpsellId = null;
			
			this.currentExtraAmount = new decimal(0);
		}
	}

	public void Clear() {
		this.currentExtraAmount = new decimal(0);
		this.currentUpsellId = null;
	}
	
	/// <summary>
	/// Stores the extra credits before re-buying the remembered id, so they are in place when that
	/// purchase's completion reaches the upsell branch.
	/// </summary>
	public void PurchaseCurrentUpsell(decimal param1)
	{
		this.currentExtraAmount = param1;
		App.Purchases.Purchase(this.currentUpsellId);
	}
	#endregion
	
	#region private
	private ScratchCardType GetTypeOfScratchcard()
	{
		// In the editor, or when toggleIter is set, cycles through the 10%, 25%, 50% and jackpot
		// cards in turn instead of rolling.
		if(Application.isEditor || toggleIter)
		{
			switch((int)Mathf.Repeat(this.iter++, 4))
			{
				case 0:
					return ScratchCardType.FREE_CREDITS_10;
				case 1:
					return ScratchCardType.FREE_CREDITS_25;
				case 2:
					return ScratchCardType.FREE_CREDITS_50;
				case 3:
					return ScratchCardType.JACKPOT;
				default:
					Debug.LogError("ScratchCardHandler.GetTypeOfScratchcard(). This should never happen.");
					return ScratchCardType.NONE;
			}
		}
		
		switch(this.weights.roll())
		{
			case 1:
				return ScratchCardType.FREE_CREDITS_10;
			case 2:
				return ScratchCardType.FREE_CREDITS_25;
			case 3:
				return ScratchCardType.FREE_CREDITS_50;
			case 4:
				return ScratchCardType.JACKPOT;
			default:
				Debug.LogError("ScratchCardHandler.GetTypeOfScratchcard(). This should never happen.");
				return ScratchCardType.NONE;
		}
	}
	
	/// <summary>
	/// Outcome ids 1 to 4 match the cases in GetTypeOfScratchcard. Their weights total 5000, with
	/// the jackpot given 1.
	/// </summary>
	private void SetupWeights()
	{
		this.weights.replacement = true;
		this.weights.clear();
		
		this.weights.add(1, 2500);
		this.weights.add(2, 1500);
		this.weights.add(3, 999);
		this.weights.add(4, 1);
	}
	#endregion
	
	private void Awake()
	{
		this.gameObject.transform.parent = null;
		DontDestroyOnLoad(this.gameObject);
		_instance = this;
		_initialized = true;
		this.SetupWeights();
	}
	
	public static ScratchCardHandler Instance
	{
		get
		{
			if (_instance == null) {
				GameObject prefab = new GameObject("ScratchCardHandler");
				_instance = prefab.AddComponent<ScratchCardHandler>();
			}
			return _instance;
		}
	}
}
