/*
 * Typed accessors over the knob configuration dictionary held in mainDataSource. Each getter wraps
 * a named section in a JsonDictionary and reads one key, often with a fallback default. A knob id
 * listed in StorageManager.RequiredUpdatedKnobs can instead be served from JSON cached in
 * PlayerPrefs under that id. The leaderboard and update-prompt getters check that cache first.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace pririto.storage
{
	public class KnobsModel : DefaultModel
	{
		public KnobsModel() : base() {}
		
		public KnobsModel(IDictionary data) : base(data)
		{
			this.mainDataSource = data;
		}
		
		/*** Keeping all dynamic knob handlers here ***/
		// this method tests a knob id to see if its a dynamic knob
		// and tries to load it from prefs
		private object IsDynamicKnob(string knobId)
		{
			// Only ids that the storage manager flags are looked up in prefs. Others return null,
			// so the caller falls back to mainDataSource.
			if(StorageManager.RequiredUpdatedKnobs.Contains(knobId))
			{
				return GetDynamicKnob(knobId);
			}
			return null;
		}
		
		// this method tries to load a dynamic knob from prefs
		private object GetDynamicKnob(string knobId)
		{
			string knobData = UnityEngine.PlayerPrefs.GetString(knobId, null);
			// Missing or empty prefs give null. Otherwise the stored text is parsed with MiniJSON
			// into the same object shapes as the main data.
			if(knobData != null && knobData != string.Empty)
			{
				return MiniJSON.Json.Deserialize(knobData);
			}
			return null;
		}
		
		/**** Knob Interface below ****/
		public JsonDictionary getCouponsDefinition()
		{	
			return new JsonDictionary(mainDataSource["coupon"] as IDictionary);
		}
		
		// strings need no converting
		public string getVipEmailAddress()
		{
			// Falls back to a fixed address when the vip section has no email key.
			return (new JsonDictionary(mainDataSource["vip"] as IDictionary)).getString("email", "support@game.com");
		}
		
		// bool
		public bool getCouponsEnabled()
		{	
			return (new JsonDictionary(mainDataSource["coupon"] as IDictionary)).getBool("enabled");
		}
		
		// ints
		public int getCouponsRefreshTime()
		{	
			// Each coupon getter rebuilds a JsonDictionary over the coupon section. The defaults
			// are 40 for refresh, 12 for purchase, 6 for max and 48 for escalation.
			return (new JsonDictionary(mainDataSource["coupon"] as IDictionary)).getInt("refresh", 40);
		}
		public int getPurchaseCouponRefreshTime()
		{	
			return (new JsonDictionary(mainDataSource["coupon"] as IDictionary)).getInt("purchase", 12);
		}
		public int getMaximumCoupons()
		{	
			return (new JsonDictionary(mainDataSource["coupon"] as IDictionary)).getInt("max", 6);
		}
		public int getFirstTimeBuyerCouponRefresh()
		{
			return (new JsonDictionary(mainDataSource["coupon"] as IDictionary)).getInt("escalation", 48);
		}

        public JsonDictionary getLeaderboardConfiguration()
        {
			// A cached prefs copy takes precedence over the shipped leaderboard section.
			object dynamicKnob = IsDynamicKnob("leaderboard");
			if(dynamicKnob != null)
			{
				return new JsonDictionary(dynamicKnob as IDictionary);
			}
            return new JsonDictionary(mainDataSource["leaderboard"] as IDictionary);
        }
		
		public JsonDictionary getProgressiveJackpotConfiguration()
		{
			return new JsonDictionary(mainDataSource["progressive_jackpot"] as IDictionary);
		}
		
		public JsonDictionary getNewsFlashConfiguration()
		{
			// Unlike most getters, a missing news_flash section returns null instead of being
			// wrapped.
			if(!mainDataSource.Contains("news_flash"))
			{
				return null;
			}
			
			return new JsonDictionary(mainDataSource["news_flash"] as IDictionary);
		}
		
		public JsonDictionary getLevelUpGiftConfiguration()
        {
            return new JsonDictionary(mainDataSource["level_up_gift"] as IDictionary);
        }
		
		public JsonDictionary getBribeCycleConfiguration()
		{
			return new JsonDictionary(mainDataSource["bribe_cycle"] as IDictionary);
		}
		
		public JsonDictionary getUpdatePromptConfiguration()
		{
			object dynamicKnob = IsDynamicKnob("update_prompt");
			if(dynamicKnob != null)
			{
				return new JsonDictionary(dynamicKnob as IDictionary);
			}
			return new JsonDictionary(mainDataSource["update_prompt"] as IDictionary);
		}
		
		public bool isFeatureEnabled(string featureKey)
		{
			// Casts to the generic dictionary to use ContainsKey, so mainDataSource must be a
			// Dictionary<string, object> here. Absent features read as disabled.
			if(((Dictionary<string,object>)mainDataSource).ContainsKey(featureKey))
			{
				return (new JsonDictionary(mainDataSource[featureKey] as IDictionary)).getBool("enabled");	
			}
			return false;
		}
		
		// Player Card Game
		public bool isPlayerCardEnabled()
		{
			return (new JsonDictionary(mainDataSource["playercard"] as IDictionary)).getBool("enabled");
		}
		
		public List<object> getPlayerCardConfiguration()
		{
			return (new JsonDictionary(mainDataSource["playercard"] as IDictionary)).getList("values");
		}
		
		public int getPlayerCardBonusByIndex(int index)
		{
			// Reads the raw list directly rather than through JsonDictionary. The index must fall
			// inside values, and each entry needs a bonus field that parses as an int.
			IList values = (mainDataSource["playercard"] as IDictionary)["values"] as IList;
			return int.Parse((values[index] as IDictionary)["bonus"].ToString());
		}
		
		public int getPlayerCardAmountByIndex(int index)
		{
			IList values = (mainDataSource["playercard"] as IDictionary)["values"] as IList;
			// Same lookup as the bonus getter, reading the amount field of the indexed entry.
			return int.Parse((values[index] as IDictionary)["amount"].ToString());
		}
		
		public int getScrapbookCompletionValue()
		{
			return (new JsonDictionary(mainDataSource["scrapbook"] as IDictionary)).getInt("completion_value", 0);
		}
			
		// Returns bool for master enable
		public bool IsRNGGodEnabled()
		{
			return (new JsonDictionary(mainDataSource["rnggod"] as IDictionary)).getBool("masterenable");
		}
				
		// Returns configurable definition of a high balance which is used to react to large credit balances
		public int highBalanceThreshold()
		{
			// Yields 0 when the rnggod section omits the threshold.
			return (new JsonDictionary(mainDataSource["rnggod"] as IDictionary)).getInt("highbalancethreshold", 0);
		}
				
		// Returns configurable definition of a drain on high balance
		public float highBalanceDrain()
		{
			return (new JsonDictionary(mainDataSource["rnggod"] as IDictionary)).getFloat("highbalancedrain", 0);
		}
        public int ftuxBetChangeCount()
        {
            // The ad_display defaults are 12 bet changes and, below, a 5-day tolerance.
            return (new JsonDictionary(mainDataSource["ad_display"] as IDictionary)).getInt("ftux_bet_change_count", 12);
        }
        public int ftuxBetChangeDayTolerance()
        {
            return (new JsonDictionary(mainDataSource["ad_display"] as IDictionary)).getInt("ftux_bet_change_day_tolerance", 5);
        }
    }
}
