/*
 * Builds a fresh list of store product identifiers on each call, with ad removal first and then
 * more flips.
 */
using System.Collections.Generic;

public class InGamePurchasesSettings
{
	public static List<string> GetInGamePurchases()
	{
		List<string> purchases = new List<string>();
		
		//	remove ads
		string productId = "vegas_solitaire_removeads1";
		purchases.Add(productId);
		
		//	more flips
		purchases.Add("vegas_solitaire_moreflip1");
		
		return purchases;
	}
}
