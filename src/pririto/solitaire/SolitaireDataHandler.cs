/*
 * Holds the storage manager and a key map for Solitaire data. The map turns text keys such as
 * "player_level" or "credit_store_price" into display strings from player and store package data.
 * The handler also gives the player's credits as a tagged string and reads the specials model from
 * storage.
 */
using System.Collections.Generic;
using pririto.storage;

namespace pririto.solitaire
{
	public class SolitaireDataHandler
	{
		SolitaireDataKeysMap dataMap;
		StorageManager manager;
		
		
			
		public SolitaireDataHandler (StorageManager manager, Dictionary<string,object> gameConfig)
		{
			this.dataMap = new SolitaireDataKeysMap(this);
			this.manager = manager;
		}

		protected class SolitaireDataKeysMap
		{
			SolitaireDataHandler dataHandler;
			private static Dictionary<string,int> io;
			public SolitaireDataKeysMap(SolitaireDataHandler dataHandler)
			{
				this.dataHandler = dataHandler;
			}
			
			/// <summary>
			/// An unknown key returns an empty string; innerIndex is never read.
			/// </summary>
			public string findDataForKey(string key, string index, string innerIndex)
			{
				string retVal = string.Empty;
				
				switch(key)
				{
					case "player_level":
					{
						retVal = App.Player.level.ToString();
						break;
					}
					
					case "player_experience":
					{
						retVal = App.Player.experience.ToString();
						break;
					}
					case "level_credits":
					{
						// Shown with a leading plus, so a bonus of 50 becomes "+50".
						retVal = "+" + Economy.levelCreditBonus.ToString();
						break;
					}
					
					case "credit_store_price":
					{
						// index is 1-based, so "1" reads package 0; int.Parse throws if index is
						// null or not a number.
						retVal = PackagesManager.GetPriceByIndex("credits", int.Parse(index) - 1) + string.Empty;
						break;
					}
					
					case "credit_store_sale_price":
					{
						retVal = PackagesManager.GetSalePriceByIndex("credits", int.Parse(index) - 1) + string.Empty;
						break;
					}
					
					case "credit_store_credits":
					{
						retVal = PackagesManager.GetCreditsAmountByIndex("credits", int.Parse(index) - 1) + string.Empty;
						break;
					}
					
					case "credit_store_id":
					{
						retVal = PackagesManager.GetIdByIndex("credits", int.Parse(index) - 1);
						break;
					}
				}
				
				return retVal;
			}

			
		}
		
		public string getPlayerVirtualCurrencies()
		{
			// 500 credits gives "C=500".
			return "C=" + App.Player.credits;
		}
		
		public SpecialsModel getSpecials()
		{
			// The cast throws if the stored object has another type; a null entry comes back as
			// null.
			return (SpecialsModel) manager.getData(SolitaireApp.SPECIALS);
		}
	
	}
}
