/*
 * Delivers free-card packs bought by in-app purchase and tells the purchase system which product
 * ids are such packs. A static table of five packages maps each product id to a card count and
 * prices, and both CanHandlePurchase and HandlePurchase look ids up in it. HandlePurchase writes
 * the sale price and a freecards reward onto the PurchaseModel passed by reference, then credits
 * the cards through Solitaire.addFreeCards. SpecialPurchase starts a purchase by id through
 * App.Purchases.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Gives the player a set amount of free cards for IAP.
/// 
/// Not sure why this is a MonoBehaviour / when it's attached to anything.
/// </summary>
public class BuyFreeCardsPurchaseHandler : SpecialPurchaseHandler {
	#region Fields
    /// <summary>
    /// Each entry is keyed by string: id is the product id, freeCards the count granted and
    /// sale_price a boxed float; HandlePurchase reads only freeCards and sale_price, while
    /// regular_price is kept as a string.
    /// </summary>
    public static List<Dictionary<string,object>> FreeCardsPackages = new List<Dictionary<string,object>> {
         new Dictionary<string, object>{
             {"id","vegas_solitaire_free_card1"},
             {"freeCards",5},
             {"regular_price","4.99"},
             {"on_sale",false},
             {"sale_price",4.99f}, // fallback value
         }
        ,new Dictionary<string, object>{
             {"id","vegas_solitaire_free_card2"},
             {"freeCards",15},
             {"regular_price","9.99"},
             {"on_sale",false},
             {"sale_price",9.99f}, // fallback value
        }
        ,new Dictionary<string, object>{
             {"id","vegas_solitaire_free_card3"},
             {"freeCards",40},
             {"regular_price","19.99"},
             {"on_sale",false},
             {"sale_price",19.99f}, // fallback value
        }
        ,new Dictionary<string, object>{
             {"id","vegas_solitaire_free_card4"},
             {"freeCards",120},
             {"regular_price","49.99"},
             {"on_sale",false},
             {"sale_price",49.99f}, // fallback value
        }
        ,new Dictionary<string, object>{
             {"id","vegas_solitaire_free_card5"},
             {"freeCards",250},
             {"regular_price","99.99"},
             {"on_sale",false},
             {"sale_price",99.99f}, // fallback value
        }
    };
	#endregion

	#region Properties
    public override string PackageId
    {
		get { return "vegas_solitaire_free_card"; }
    }
	#endregion

	#region Methods
    public override void HandlePurchase(ref PurchaseModel purchase)
    {
        string id = purchase.Id;

        // A null or empty id logs an error and returns before any price, reward or cards are set.
        if (string.IsNullOrEmpty(id))
        {
            Debug.LogError("Purchase id is null!");
            return;
        }

		//fallback values in case we can't find the package below
        int freeCards = 0;
		// When no entry matches, the purchase ends with a zero sale price and zero cards are
		// granted.
		float salePrice = 0.0f;

        foreach (Dictionary<string,object> dict in FreeCardsPackages)
        {
            // ContainsValue matches the id against every value in the entry, not just the id key,
            // and the loop does not break, so a later match would overwrite an earlier one;
            // vegas_solitaire_free_card3 yields 40 cards at 19.99.
            if (dict.ContainsValue(id) && dict.ContainsKey("freeCards"))
            {
                freeCards = (int)dict["freeCards"];
				// The unboxing cast needs a float, which every entry supplies as sale_price.
				salePrice = (float)dict["sale_price"];
            }
        }

		purchase.SalePrice = salePrice;
        purchase.AddReward(Consumable.freecards.ToString(), freeCards);
		// Cards are credited with a PURCHASE receipt type after the model has been updated.
		Solitaire.addFreeCards(freeCards, ReceiptType.PURCHASE, false);
    }

    public static void SpecialPurchase(string id)
    {
        App.Purchases.Purchase(id);
    }

    /// <summary>
    /// Returns true when any package holds the id among its values, which covers all five product
    /// ids in the table.
    /// </summary>
    public override bool CanHandlePurchase(string id)
    {
        foreach (Dictionary<string, object> dict in FreeCardsPackages)
        {
            if (dict.ContainsValue(id))
            {
                return true;
            }
        }
		
		return false;
	}
	#endregion

}
