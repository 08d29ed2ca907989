/*
 * Unity singleton that converts between server Award records and ConsumableAmountPair values. When
 * data becomes ready, and after AddAward sends each pair to ServerHandler, it queues a store
 * receipt for ServerHandler.Awards. Instance finds or creates the component, and Initialize keeps
 * the first initialized copy alive across scene loads while destroying later ones.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class AwardController : OnDataReadySubscriber{
	private static bool initialized =false;
	
	#region singleton
	private static AwardController _instance = null;
	
	protected override void DoOnDataReady()
	{
		TryRetrieveAwards();
		base.DoOnDataReady();
	}
	
	private void TryRetrieveAwards()
	{
		StoreReceiptTrigger.QueueStoreReceipt(ServerHandler.Awards, 0, false, 2);
	}
	
	public static ConsumableAmountPair GeneratePairFromAward(Award award)
	{
		// An empty kind is written back to the passed award as credits, so the caller's object
		// changes.
		if(string.IsNullOrEmpty(award.kind))award.kind = "credits";
		
		// Only free_cards is renamed (to freecards); any other kind must match a Consumable name
		// exactly, or Enum.Parse throws.
		string key = (award.kind=="free_cards")? "freecards":award.kind;
		
		Consumable c = (Consumable)System.Enum.Parse(typeof(Consumable), key);
		
		ConsumableAmountPair cap = new ConsumableAmountPair(c, award.amount, 4, ReceiptType.AWARD);
		
		return cap;
	}
	
	public static Award GenerateAwardFromPair(ConsumableAmountPair cap)
	{
		Award award = new Award ();
		
		award.kind = cap.Key.ToString();
		award.amount = cap.Value;
		
		// The id has the form year-month-day_millisecond-random, built from local time;
		// distinctness rests on the millisecond and random parts.
		string id =  	DateTime.Now.Year.ToString() + "-" + DateTime.Now.Month.ToString("00") + "-" +DateTime.Now.Day.ToString("00") + "_" +
						DateTime.Now.Millisecond + "-" + UnityEngine.Random.Range (0,999999999);
		
		award.id = id;
		
		return award;
	}
	
	public void AddAward(List<ConsumableAmountPair> someAwards)
	{
		for (int i = 0; i < someAwards.Count; i++)
		{
			ServerHandler.Instance.AddAward(GenerateAwardFromPair(someAwards[i]));
		}
		
		TryRetrieveAwards();
	}
	
	public static AwardController Instance
	{
		get
		{
			if(_instance == null)
			{
				_instance = (AwardController)FindObjectOfType(typeof(AwardController));
				
				if(_instance == null)
				{
					GameObject parent = new GameObject("AwardController");
					_instance = parent.AddComponent(typeof(AwardController)) as AwardController;
				}
			}
			return _instance;
		}
	}
	#endregion
	
	protected override void DoAwake()
	{
		base.DoAwake();
		Initialize();
	}
	
	void Initialize()
	{
		// A second AwardController that wakes after one is initialized destroys its own
		// GameObject.
		if(initialized && gameObject != _instance.gameObject)
		{
			Destroy(gameObject);
			return;
		}
		
		_instance = this;
		gameObject.transform.parent = null;
		DontDestroyOnLoad(gameObject); 
		initialized = true;
	}
}
