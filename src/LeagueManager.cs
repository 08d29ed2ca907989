/*
 * Keeps a list of League entries, persisted as a JSON array in PlayerPrefs. init first restores
 * saved entries, then merges five built-in descriptions with zero medals, adding only ids not yet
 * present, so saved medal counts survive. Callers change a League obtained from getLeague and then
 * call storeData to write the list back.
 */
using System.Collections;
using System.Collections.Generic;
using P31RestKit;
using UnityEngine;
using MiniJSON;

public class LeagueManager : MonoSingleton<LeagueManager> {

	private bool initialized = false;
	
	//all contents here will be stored as serialized data
	private string prefkey = "LeagueData";
	private List<League> leagueList = new List<League>();

	// Use this for initialization
	void Start () {
		init();
	}
		
	public void init()
	{
		// Makes repeated calls, from Start and elsewhere, do nothing; resetData clears the flag to
		// force a fresh load.
		if (initialized) return;

		if (PlayerPrefs.HasKey(prefkey))
		{
			string sd = PlayerPrefs.GetString(prefkey);

			List<object> jdec = (List<object>) Json.Deserialize(sd);
			
			foreach (IDictionary leagueData in jdec)
			{
				League li = new League();
				li.deserialize(leagueData);
				leagueList.Add(li);
			}
		}

		loadDescs(
			(IList) Json.Deserialize(
			"[{\"id\":1,\"type\":\"BRONZE\",\"medals\":0},"+
			"{\"id\":2,\"type\":\"SILVER\",\"medals\":0},"+
			"{\"id\":3,\"type\":\"GOLD\",\"medals\":0},"+
			"{\"id\":4,\"type\":\"PLATINUM\",\"medals\":0},"+
			"{\"id\":5,\"type\":\"DIAMOND\",\"medals\":0}]"));
		
		initialized = true;
	}

	public void resetData()
	{
		PlayerPrefs.DeleteKey(prefkey);
		leagueList.Clear();
		initialized = false;
		init();
	}

	public void storeData()
	{
		// Before init the list may be empty or partial, and saving it would overwrite the stored
		// data.
		if (!initialized)
		{
			return;
		}
		
		List<object> sdata = new List<object> ();
		foreach (League li in leagueList)
		{
			sdata.Add(li.serialize());
		}
		
		string s = Json.Serialize(sdata);
		
		Debug.LogWarning("storing league data...");
		Debug.LogWarning(s);
		
		PlayerPrefs.SetString(prefkey, s);
	}

	public void loadDescs(IList descs)
	{
		foreach (IDictionary desc in descs)
		{
			League li = new League();
			li.init(desc);
			
			bool found = false;
			foreach (League existingLi in leagueList)
			{
				if (existingLi.id == li.id)
				{
					found = true;
					break;
				}
			}
			if (!found)
			{
				leagueList.Add(li);
			}
		}
		NotificationCenter.DefaultCenter.PostNotification (this, "OnLeaguesLoaded");
	}

	public League getLeague(League.Type leagueType)
	{
		foreach (League league in leagueList)
		{
			if (league.type == leagueType)
			{
				return league;
			}
		}
		// Returns null when no entry has that type; otherwise the first match.
		return null;
	}

	public List<League> getLeagues()
	{
		return leagueList;
	}
}
