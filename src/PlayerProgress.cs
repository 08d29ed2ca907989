/*
 * Keeps each location's progress in a static dictionary. init builds it once from JSON saved in
 * PlayerPrefs, then merges in the built-in default card lists, and storeData writes it back. Saved
 * data loads first and defaults second, so LocationReward.load keeps the saved progress while
 * taking the targets and names from the defaults. storeData does nothing until init has finished.
 * getLocationProgress returns null for a location that neither source defines. resetData deletes
 * the saved string and rebuilds from the defaults alone.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MiniJSON;

// Handles the data of the map for the current player's progress
// Getting and storing data from prior sessions.
public class PlayerProgress
{
	/// <summary>
	/// Guards init against running twice and storeData against saving before loading.
	/// </summary>
	static bool initialized = false;
	static string prefkey = "PlayerProgress";

	/// <summary>
	/// Maps each location name to its progress. Names come from saved JSON keys and createData
	/// keys.
	/// </summary>
	static Dictionary<string, LocationProgress> locationProgresses = new Dictionary<string, LocationProgress> ();

	public static void init()
	{
		if(initialized)
			return;

		if(PlayerPrefs.HasKey(prefkey))
		{
			string jsonData = PlayerPrefs.GetString(prefkey);
			// The stored string is cast to an object whose values are cast to lists, and each key
			// becomes a location name. Text of any other shape throws here.
			IDictionary progressTmp = (IDictionary) Json.Deserialize(jsonData);

			Debug.LogWarning("loading player progress data...");
			Debug.LogWarning(PrettyPrint.printJSON(progressTmp, false));

			foreach(string locationName in progressTmp.Keys)
			{
				IList data = (IList) progressTmp[locationName];
				LocationProgress progress = new LocationProgress();
				progress.load(data);
				locationProgresses.Add(locationName, progress);
			}
		}

		// Runs after the saved data loads, so every default location exists even with no save.
		// Saved cards beyond the default count stay appended.
		loadData();

		// Set only after both loads complete, so storeData cannot write a half-built state.
		initialized = true;
	}

	private static void loadData()
	{
		Dictionary<string, List<Dictionary<string, object>>> data = createData();
		
		foreach(string locationName in data.Keys)
		{
			LocationProgress progress;

			// Reuses the saved progress when one exists, so the defaults merge into it instead of
			// replacing it.
			if(locationProgresses.ContainsKey(locationName))
				progress = locationProgresses[locationName];
			else
				locationProgresses.Add(locationName, progress = new LocationProgress());
	
			progress.load(data[locationName] as IList);
		}
	}

	/// <summary>
	/// Defines the default cards for the single location "standard", the key that PlayerProgressMap
	/// looks up. Each card gives only g and ts. Because there is no p, merging never lowers saved
	/// progress. Position is identity: card i is matched to saved entry i and gets cardNo i+1, so
	/// inserting or reordering entries attaches saved progress to different cards.
	/// </summary>
	private static Dictionary<string, List<Dictionary<string, object>>> createData()
	{
		Dictionary<string, List<Dictionary<string, object>>> data =
			new Dictionary<string, List<Dictionary<string, object> > >();

		// The first card needs 15 steps, the second 20, and the rest 25.
		data.Add("standard",
			new List<Dictionary<string,object>>()
			{
				new Dictionary<string, object>()
				{
					{ "g", "miami_beach" }, 
					{ "ts", 15 }, 
				},
				new Dictionary<string, object>()
				{
					{ "g", "key_west" }, 
					{ "ts", 20 }, 
				},
				new Dictionary<string, object>()
				{
					{ "g", "the_everglades" }, 
					{ "ts", 25 }, 
				},
				new Dictionary<string, object>()
				{
					{ "g", "big_sur" }, 
					{ "ts", 25 }, 
				},
				new Dictionary<string, object>()
				{
					{ "g", "sunset_boulevard" }, 
					{ "ts", 25 }, 
				},
				new Dictionary<string, object>()
				{
					{ "g", "malibu" }, 
					{ "ts", 25 }, 
				},
				new Dictionary<string, object>()
				{
					{ "g", "acapulco" }, 
					{ "ts", 25 }, 
				},
				new Dictionary<string, object>()
				{
					{ "g", "cabo_san_lucas" }, 
					{ "ts", 25 }, 
				},
				new Dictionary<string, object>()
				{
					{ "g", "chichen_itza" }, 
					{ "ts", 25 }, 
				},
				new Dictionary<string, object>()
				{
					{ "g", "maui" }, 
					{ "ts", 25 }, 
				},
				new Dictionary<string, object>()
				{
					{ "g", "honolulu" }, 
					{ "ts", 25 }, 
				},
				new Dictionary<string, object>()
				{
					{ "g", "kauai" }, 
					{ "ts", 25 }, 
				},
				new Dictionary<string, object>()
				{
					{ "g", "monteverde" }, 
					{ "ts", 25 }, 
				},
				new Dictionary<string, object>()
				{
					{ "g", "mal_pais" }, 
					{ "ts", 25 }, 
				},
				new Dictionary<string, object>()
				{
					{ "g", "puerto_viejo" }, 
					{ "ts", 25 }, 
				},
				new Dictionary<string, object>()
				{
					{ "g", "athens" }, 
					{ "ts", 25 }, 
				},
				new Dictionary<string, object>()
				{
					{ "g", "mykonos" }, 
					{ "ts", 25 }, 
				},
				new Dictionary<string, object>()
				{
					{ "g", "mt_olympus" }, 
					{ "ts", 25 }, 
				},
				new Dictionary<string, object>()
				{
					{ "g", "rio_de_janeiro" }, 
					{ "ts", 25 }, 
				},
				new Dictionary<string, object>()
				{
					{ "g", "the_amazon" }, 
					{ "ts", 25 }, 
				},
				new Dictionary<string, object>()
				{
					{ "g", "porto_alegre" }, 
					{ "ts", 25 }, 
				},
				new Dictionary<string, object>()
				{
					{ "g", "the_great_barrier_reef" }, 
					{ "ts", 25 }, 
				},
				new Dictionary<string, object>()
				{
					{ "g", "the_outback" }, 
					{ "ts", 25 }, 
				},
				new Dictionary<string, object>()
				{
					{ "g", "sydney_harbour" }, 
					{ "ts", 25 }, 
				},
				new Dictionary<string, object>()
				{
					{ "g", "montego_bay" }, 
					{ "ts", 25 }, 
				},
				new Dictionary<string, object>()
				{
					{ "g", "seven_mile_beach" }, 
					{ "ts", 25 }, 
				},
				new Dictionary<string, object>()
				{
					{ "g", "ocho_rios" }, 
					{ "ts", 25 }, 
				},
				new Dictionary<string, object>()
				{
					{ "g", "seminyak" }, 
					{ "ts", 25 }, 
				},
				new Dictionary<string, object>()
				{
					{ "g", "borobudur_temple" }, 
					{ "ts", 25 }, 
				},
				new Dictionary<string, object>()
				{
					{ "g", "sanur_beach" }, 
					{ "ts", 25 }, 
				},
				new Dictionary<string, object>()
				{
					{ "g", "paris" }, 
					{ "ts", 25 }, 
				},
				new Dictionary<string, object>()
				{
					{ "g", "nice" }, 
					{ "ts", 25 }, 
				},
				new Dictionary<string, object>()
				{
					{ "g", "bordeaux" }, 
					{ "ts", 25 }, 
				},
				new Dictionary<string, object>()
				{
					{ "g", "big_ben" }, 
					{ "ts", 25 }, 
				},
				new Dictionary<string, object>()
				{
					{ "g", "the_london_bridge" }, 
					{ "ts", 25 }, 
				},
				new Dictionary<string, object>()
				{
					{ "g", "buckingham_palace" }, 
					{ "ts", 25 }, 
				},
				new Dictionary<string, object>()
				{
					{ "g", "cairo" }, 
					{ "ts", 25 }, 
				},
				new Dictionary<string, object>()
				{
					{ "g", "temple_of_luxor" }, 
					{ "ts", 25 }, 
				},
				new Dictionary<string, object>()
				{
					{ "g", "alexandria" }, 
					{ "ts", 25 }, 
				},
				new Dictionary<string, object>()
				{
					{ "g", "colosseum" }, 
					{ "ts", 25 }, 
				},
				new Dictionary<string, object>()
				{
					{ "g", "trevi_fountain" }, 
					{ "ts", 25 }, 
				},
				new Dictionary<string, object>()
				{
					{ "g", "vatican_city" }, 
					{ "ts", 25 }, 
				},
				new Dictionary<string, object>()
				{
					{ "g", "mumbai" }, 
					{ "ts", 25 }, 
				},
				new Dictionary<string, object>()
				{
					{ "g", "the_red_fort" }, 
					{ "ts", 25 }, 
				},
				new Dictionary<string, object>()
				{
					{ "g", "oriental_pearl_tower" }, 
					{ "ts", 25 }, 
				},
				new Dictionary<string, object>()
				{
					{ "g", "city_god_temple" }, 
					{ "ts", 25 }, 
				},
				new Dictionary<string, object>()
				{
					{ "g", "niagara_falls" }, 
					{ "ts", 25 }, 
				},
				new Dictionary<string, object>()
				{
					{ "g", "vancouver" }, 
					{ "ts", 25 }, 
				},
				new Dictionary<string, object>()
				{
					{ "g", "bourbon_street" }, 
					{ "ts", 25 }, 
				},
				new Dictionary<string, object>()
				{
					{ "g", "the_bayou" }, 
					{ "ts", 25 }, 
				},
				new Dictionary<string, object>()
				{
					{ "g", "boardwalk_at_night" }, 
					{ "ts", 25 }, 
				},
				new Dictionary<string, object>()
				{
					{ "g", "times_square" }, 
					{ "ts", 25 }, 
				},
				new Dictionary<string, object>()
				{
					{ "g", "statue_of_liberty" }, 
					{ "ts", 25 }, 
				},
				new Dictionary<string, object>()
				{
					{ "g", "seven_mile_beach" }, 
					{ "ts", 25 }, 
				},
				new Dictionary<string, object>()
				{
					{ "g", "frankfurt" }, 
					{ "ts", 25 }, 
				},
				new Dictionary<string, object>()
				{
					{ "g", "middle_rhine" }, 
					{ "ts", 25 }, 
				},
				new Dictionary<string, object>()
				{
					{ "g", "canal_grande" }, 
					{ "ts", 25 }, 
				},
				new Dictionary<string, object>()
				{
					{ "g", "plazza_san_marco" }, 
					{ "ts", 25 }, 
				},
			}
		);

		return data;
	}

	/// <summary>
	/// The key is deleted and the flag cleared before init, so init finds no save and rebuilds from
	/// createData only.
	/// </summary>
	public static void resetData()
	{
		PlayerPrefs.DeleteKey(prefkey);
		locationProgresses.Clear();
		initialized = false;
		init();
	}

	/// <summary>
	/// Writes every location's list under its name as one JSON object. init reads back that same
	/// shape.
	/// </summary>
	public static void storeData ()
	{
		if(!initialized)
			return;

		Dictionary<string, object> data = new Dictionary<string, object>();

		foreach(string locationName in locationProgresses.Keys)
		{
			LocationProgress progress = locationProgresses[locationName];
			data.Add(locationName, progress.serialize());
		}

		string jsonData = Json.Serialize(data);
		
		Debug.LogWarning("storing player progress data...");
		Debug.LogWarning(jsonData);

		PlayerPrefs.SetString(prefkey, jsonData);
	}

	/// <summary>
	/// Callers such as PlayerProgressMap dereference the result directly, so an unknown name or a
	/// call before init returns null.
	/// </summary>
	public static LocationProgress getLocationProgress(string name)
	{
		if(locationProgresses.ContainsKey(name))
			return locationProgresses[name];
		else
			return null;

	}
}
