/*
 * Builds one stack of coin sprites that fall into place and later fly to a cash-out target, with
 * the ready flag ordering the two. Start resolves the prefab, the parent GeneralCoinStackManager
 * and the target. Init replaces the coins, starts their fall tweens and marks the stack ready.
 * CashOut sends the coins off, or, if the stack is not ready, waits until Update sees it become
 * ready. Each arriving coin destroys itself and triggers PlayEffect, whose first call per cash-out
 * messages the parent object.
 */
using UnityEngine;

public class GeneralCoinStack : MonoBehaviour {
	public float cashOutDelay;
	
	[System.NonSerialized]
	private GoEaseType fallInTweenType;	
	public bool theseAreBonusCoins = false;
	
	
	[System.NonSerialized]
	public UISprite[] coins;
	public GameObject coinPrefab;
	public Transform cashOutTarget;
	public ParticleSystem coinCollectedParticle;
	
	public int  numberOfCoins = 15;
	public int baseDepth = 16;
	public bool chipColorChange;
	private int chipColorIndex;
	
	public float coinSpacing = 8f;
	public float CashOutSpeed = 5f;
	public float flyTime = 0.8f;
	public float fallTime = 1f, fallInterval = 0.05f;
	public Vector3 fallStartOffset = new Vector3(0f, 400f, 0f);
	
	public int randomX = 3;
	
	private float fallIntervalTime;

	private bool ready;
	bool cashOutASAP;

	bool firstCoinReachedDestination = false;

	GeneralCoinStackManager GCS;
	
	
	// Use this for initialization
	void Start () {

        if (theseAreBonusCoins) { 
            // Bonus stacks build themselves only when the OnCollectBonusReady notification
            // arrives.
            NotificationCenter.DefaultCenter.AddObserver(this, "OnCollectBonusReady"); 
		}

		GCS = NGUITools.FindInParents<GeneralCoinStackManager>(gameObject);
		
	
		
		if(coinPrefab == null){
			
			coinPrefab = App.StoreConfig.CurrencyTheme.GetCurrencyStackPrefab().gameObject;
			
		}
		
		if(cashOutTarget == null){
			
			GameObject sparkleHolder = GameObject.FindGameObjectWithTag("CoinDestinationParticle");

			if (sparkleHolder) 
				cashOutTarget = sparkleHolder.transform;
			
		}else{
			
			// A clone of the given target is made under the same parent and used instead, so later
			// changes here, such as the scale set below, land on the clone and not on the shared
			// original.
			var clone = NGUITools.AddChild(cashOutTarget.parent.gameObject, 
				cashOutTarget.gameObject);
			
			clone.transform.localPosition = cashOutTarget.transform.localPosition;
				
			clone.name = cashOutTarget.name + " clone";
			
			NGUITools.SetActive(clone, true);
				
			this.cashOutTarget = clone.transform;
		}

		if(this.cashOutTarget != null)
			this.cashOutTarget.localScale = coinPrefab.transform.localScale;
	}

	public void Init(){
		
		cashOutASAP = false;
		
		// Destroys the previous build's coins first, so a repeated Init never leaves stale sprites
		// behind.
		if(coins != null && coins.Length > 0){
			foreach(UISprite loopCoin in coins){
				if(loopCoin != null){
					NGUITools.Destroy (loopCoin.gameObject);
				}
			}
		}
		
		// A count of zero gives an empty array; no coins are spawned, but the stack still becomes
		// ready.
		coins = new UISprite[numberOfCoins];
		
		if(chipColorChange){
			// One colour is chosen per stack, so every coin in it shares that colour.
			chipColorIndex = Random.Range (0, 6);
		}
		if(coinPrefab == null){
			coinPrefab = App.StoreConfig.CurrencyTheme.GetCurrencyStackPrefab().gameObject;
		}
		
		
		for(int i = 0; i < numberOfCoins; i++){
			
			GameObject newCoin = NGUITools.AddChild(gameObject, coinPrefab);
			
			//make sure scale works
			newCoin.transform.localScale = coinPrefab.transform.localScale;
			
			coins[i] = newCoin.GetComponent<UISprite>();
			
			
			coins[i].MakePixelPerfect();
			
			coins[i].depth = baseDepth + i;
			
			// Spreads the start of the fall evenly across the stack: 0.05 / 15 is about 0.0033
			// seconds between coins, plus 0.01 to 0.05 seconds of jitter each.
			fallIntervalTime = fallInterval/numberOfCoins;
			
			if(chipColorChange){
				
				ChangeFlatChipColor chipColorChanger = newCoin.GetComponent<ChangeFlatChipColor>();
				
				if(chipColorChanger != null){
					
					chipColorChanger.ChangeColor(chipColorIndex);
				}else{
					Debug.LogError("no ChaneFlatChipColor on coin, not changing color");
				}
			}
			
			float indexPercent = (float)i / (float)numberOfCoins;
			
			float indexRandomX = randomX * (1f - indexPercent);
			
			//set the start position
			Vector3 newStartPosition = coins[i].transform.localPosition;
			newStartPosition.x = Random.Range (-indexRandomX, indexRandomX+1) + fallStartOffset.x;
			// The start is fallStartOffset.y above the coin's slot at i * coinSpacing, which the
			// fall tween below ends on.
			newStartPosition.y += (i * coinSpacing) + fallStartOffset.y; 
			
			coins[i].transform.localPosition = newStartPosition;
			
			//set the end position 
			Vector3 newEndPosition = new Vector3(coins[i].transform.localPosition.x, i * coinSpacing, coins[i].transform.localPosition.z);
			
			//set the delay
			float delay = (i+1) * fallIntervalTime + Random.Range (0.01f, 0.05f);
			
			//play tweener
			TweenPosition tween = TweenPosition.Begin (coins[i].gameObject, fallTime, newEndPosition);
			
			tween.method = UITweener.Method.Linear;
			tween.delay = delay;
			tween.callWhenFinished = string.Empty;
		}
		
		ready = true;
	}
	
	void Update(){
		// Runs a deferred cash-out once Init has made the stack ready.
		if(cashOutASAP && ready){	
			cashOutASAP = false;
			CashOut();		
		}
	}
	
	public void CashOut(){
		if(!ready){
			// Remembers the request instead of dropping it; it also applies after a finished
			// cash-out, since that clears ready until the next Init.
			cashOutASAP = true;
			return;
		}
		
		firstCoinReachedDestination = false;
		
		for(int i = 0; i < numberOfCoins; i++)
		{
			TweenTransform tween = TweenTransform.Begin(coins[i].gameObject, 
				flyTime + Random.Range (-0.1f,0.1f), cashOutTarget);
			
			tween.method = UITweener.Method.EaseIn;
			// Same stagger as FlyingCoin.SetupExit: higher coins leave first, up to 1 /
			// CashOutSpeed seconds earlier than the bottom coin.
			tween.delay = cashOutDelay + (numberOfCoins - i) / (CashOutSpeed * numberOfCoins) + Random.Range (0f, 0.06f);
			// Each coin's tween calls ReachedDestination on this stack's object, passing the
			// tween.
			tween.callWhenFinished = "ReachedDestination";
			tween.eventReceiver = gameObject;
		}
		
		// A second CashOut before the next Init is deferred rather than re-tweening coins that are
		// already moving.
		ready = false;

		if(GCS != null && GCS.sparkles)
			GCS.sparkles.Stop();

	}

	void ReachedDestination (UITweener coin)
	{
		// Coins are children of this stack's object, so the PlayEffect message comes back to this
		// object.
		coin.transform.parent.SendMessage("PlayEffect", SendMessageOptions.DontRequireReceiver);
		NGUITools.Destroy (coin.gameObject);
	}
	
	public void Clear(){
		if(coins == null){
			return;
		}
		foreach(UISprite coin in coins){
			if(coin != null){
				NGUITools.Destroy (coin.gameObject);
			}
		}
		// Clearing also drops any deferred cash-out.
		ready = false;
		cashOutASAP = false;
	}
	
	public void PlayEffect()
	{
		//hm, could double-up so check this
		if(coinCollectedParticle)
			coinCollectedParticle.Play();
		
		// firstCoinReachedDestination is reset by CashOut, so the parent hears of only the first
		// arrival of each cash-out.
		if(!firstCoinReachedDestination){

			firstCoinReachedDestination = true;
			transform.parent.SendMessage("FirstCoinInAStackReachedDestination");
		}
	}

    public void OnCollectBonusReady() {

		if(GCS.sparkles)
			GCS.sparkles.Play();

        if (theseAreBonusCoins) {
            Init();
        }
    }
}
