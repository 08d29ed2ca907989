using System.Collections;
using System.Collections.Generic;

namespace pririto.storage
{
	public class StoreItemsModel : DefaultModel
	{
	    public const string COINS		=	"Coin Packs";
		public const string KEYS		=	"Key Packs";
		public const string POWERUPS	=	"PowerUp Packs";
		public const string DAUBERS		=	"Daubers";
		static Dictionary<string, int> fx = null;
		
		public StoreItemsModel() : base() {}
		
		public StoreItemsModel(IDictionary data) : base(data) {}
		
		
		/* ********************************** ALL DAUBERS ********************************** */
		public IDictionary getDauber(string id) 
		{
			IList daubers = mainDataSource["Dauber"] as IList;
			for(int i = 0; i < daubers.Count; i++) 
			{
				Dictionary<string, object> pack = daubers[i] as Dictionary<string, object>;
				if(pack.ContainsKey(id))
					return pack;
			}
			return null;
		}
		
		/* ********************************** ALL PACKS ********************************** */
	    public Dictionary<string, object> getPacks()
        {            
			return processPacks();
		}
			
			
		/* ********************************** PROCESSING PACKS FROM MODEL ********************************** */
		Dictionary<string, object> processPacks()
		{
			Dictionary<string, object> finalResult = new Dictionary<string, object>();
			
			//addd coins             
			finalResult.Add(COINS, processList(mainDataSource["CoinPack"] as IList, COINS));
			//add keys
			finalResult.Add(KEYS, processList(mainDataSource["KeyPack"] as IList, KEYS));
			//add pups
			finalResult.Add(POWERUPS, processList(mainDataSource["PowerUpPack"] as IList, POWERUPS));
			//add dauber packs
			finalResult.Add(DAUBERS, processList(mainDataSource["Dauber"] as IList, DAUBERS));
			
			return finalResult;
		}
				
		//  NEW METHOD MUST BE VERSION INDEPENDENT!!!
		List<JsonDictionary> processList(IList objects, string itemType)
		{	
			List<JsonDictionary> result = new List<JsonDictionary>();	
			
			for(int i = 0; i < objects.Count; i++)
			{
				
				IDictionary item = objects[i] as IDictionary;
				JsonDictionary info = new JsonDictionary();
				string name;
								
				//Set the name and the other properties differently depending on whether it's a dauber or not
				//NOTE: we can cover this better, but currently there is no need to because the model
				//is not going to be used for anything besides coins/packs/daubers
				if(itemType != StoreItemsModel.DAUBERS)
				{
					name = itemType + "_" + (i+1);
					info.Add("price", int.Parse(item["price"].ToString()));
					info.Add("amount", int.Parse(item["count"].ToString()));
				}
				else
				{
					//set the name to the count number key as defined in the model
					name = getDataName(item);
					//pick out the count number and set it as the cost of the item
					info.Add("price", (int.Parse(item[name].ToString())));
				}
				
				info.Add("name",name);
				info.Add("sprite", getImageforItem(itemType,name));
				result.Add(info);								
			}
			
			return result;
		}
		
		string getImageforItem(string itemType, string itemName){
			string result;
			switch(itemType){
			case StoreItemsModel.COINS:
				result = "coin";
				break;
			case StoreItemsModel.KEYS:
				result = "key3";
				break;
			case StoreItemsModel.POWERUPS:
				result = "bolt3";
				break;
			default:
				result = itemName; // we are using full names for Daubers.	
				break;
			}
			
			return result;
		}
	}
}
