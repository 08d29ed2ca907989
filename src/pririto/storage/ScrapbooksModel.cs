/*
 * Holds scrapbook definitions and turns their server-relative availability times into absolute UTC
 * dates. update rebuilds the scrapbooks entry from fresh server data and records the version.
 * PostPlayerCreation then registers each scrapbook the player does not have yet, with its
 * available date. The data constructor sets mainDataSource directly, with version 0.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

namespace pririto.storage
{
	public class ScrapbooksModel : DefaultModel
	{
		public ScrapbooksModel() : base() {}
		
		public ScrapbooksModel(IDictionary data) 
		{
			mainDataSource = data;
			version = 0;
		}
		
		public override void update (IDictionary data, int version)
		{
			// With no existing data source, update ignores both the data and the version.
			if(mainDataSource != null){
				if(data != null)
					ProcessScrapbooksFromServer(data);
				
				if(!mainDataSource.Contains("version"))
					mainDataSource.Add("version", version);
				else
					mainDataSource["version"] = version;
			}
		}
	
	    public override void PostPlayerCreation(Player player){
			try{
				if(mainDataSource != null && mainDataSource["scrapbooks"] != null)
				{
					foreach(var entry in mainDataSource["scrapbooks"] as Dictionary<string,object>)
                    {
						string daysToKey = entry.Key;
						
						if (isDictionary(entry.Value) == true)
						{
	                        Dictionary<string, object> entryData = entry.Value as Dictionary<string, object>;
							// Scrapbooks the player already has keep their stored dates; only
							// missing keys are added.
							if(player.Properties.Scrapbooks.ContainsKey(daysToKey) == false) //new player
							{
								player.Properties.AddScrapbook(daysToKey, DateTime.Parse(entryData["available"].ToString()));
							}
                        }
					}//od foreach
				}
			}catch(Exception e){
				// Any failure, such as an unparsable date, is logged here, and the remaining
				// entries are skipped.
				Debug.LogError("Scrapbooks Error :: " + e.Message + " STACK: " + e.StackTrace);
			}
			
		}
		
		bool isDictionary(object obj)
		{
			Dictionary<string, object> tmp = new Dictionary<string, object>();
	        Type t1 = obj.GetType();
	        Type t2 = tmp.GetType();
	
	        // True when the value's type and Dictionary<string, object> are assignable in either
	        // direction.
	        if (t1.IsAssignableFrom(t2) || t2.IsAssignableFrom(t1))
	        {
	            return true;
	        }
	        else
	        {
	            return false;
	        }
		}	
		
		void ProcessScrapbooksFromServer(IDictionary data)
        {
			// Replaces the whole set, so scrapbooks missing from the new data are dropped.
			mainDataSource["scrapbooks"] = new Dictionary<string,object>();
            foreach (var entry in data as Dictionary<string, object>)
            {
				Dictionary<string, object> tmp = entry.Value as Dictionary<string, object>;
				// The server sends seconds from now; for example, 3600 becomes the current UTC
				// time plus one hour. Each input entry is changed in place and stored.
				tmp["available"] = DateTime.UtcNow.AddSeconds(double.Parse(tmp["available"].ToString()));
                Debug.LogWarning("Scrapbook " + tmp["tag"] + " will be available " + tmp["available"].ToString());
				(mainDataSource["scrapbooks"] as Dictionary<string,object>)[entry.Key] = tmp;
				
            }
        }
	}
}
