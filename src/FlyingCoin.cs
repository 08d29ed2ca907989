/*
 * Animates one coin of a stack. Init must supply the owning GeneralCoinStack before SetupEnter or
 * SetupExit, because both read its spacing, timing, depth and target settings. SetupEnter drops
 * the coin onto its slot, SetupExit flies it to the cash-out target, and OnTweenComplete then
 * triggers the stack's effect and hides the coin.
 */
using UnityEngine;

public class FlyingCoin : MonoBehaviour {

	public UISprite sprite;
	public ChangeFlatChipColor chipColorChanger;
	private GeneralCoinStack mGeneralCoinStack;
	

	 
	public void Init (GeneralCoinStack generalCoinStack)
	{
		mGeneralCoinStack = generalCoinStack;
	}

	
	public void SetupEnter(UITweener.Method tweenType, float fallIntervalTime, bool chipColorChange, int index){
		
		// Higher coins get a larger depth and so draw over the coins below them.
		sprite.depth = mGeneralCoinStack.baseDepth + index;

		if (chipColorChange && chipColorChanger != null) {
			// Integer Random.Range excludes its upper bound, so this picks a colour index from 0
			// to 5.
			chipColorChanger.ChangeColor (Random.Range (0,6));
		} 
		
		
		// The sideways scatter narrows toward the top: with 15 coins, randomX 3 and index 5,
		// indexPercent is 1/3 and indexRandomX is 2, so x is drawn from -2 to 3 before the offset
		// is added.
		float indexPercent = (float)index / (float)mGeneralCoinStack.numberOfCoins;
		
		float indexRandomX = mGeneralCoinStack.randomX * (1f - indexPercent);
		
		//set the start position
		Vector3 newStartPosition = transform.localPosition;
		newStartPosition.x = Random.Range (-indexRandomX, indexRandomX+1) + mGeneralCoinStack.fallStartOffset.x;
		// Starts fallStartOffset.y above the coin's slot; the end position below keeps this x and
		// sits at index * coinSpacing.
		newStartPosition.y = transform.localPosition.y + (index * mGeneralCoinStack.coinSpacing) + mGeneralCoinStack.fallStartOffset.y; 
		
		transform.localPosition = newStartPosition;
		
		//set the end position 
		Vector3 newEndPosition = new Vector3(transform.localPosition.x, index * mGeneralCoinStack.coinSpacing, transform.localPosition.z);
		
		//set the delay
		float delay = (index+1) * fallIntervalTime + Random.Range (0.01f, 0.05f);
		
		//play tweener
		TweenPosition tween = TweenPosition.Begin (gameObject, mGeneralCoinStack.fallTime, newEndPosition);
		
		tween.method = tweenType;
		tween.delay = delay;
		tween.ignoreTimeScale = false;
		tween.callWhenFinished = string.Empty;
	}
	
	public void SetupExit(UITweener.Method tweenType, int index){
		float difTime = mGeneralCoinStack.flyTime + Random.Range (-0.1f,0.1f);
		// TweenPosition moves in local space, so the world target is converted into the parent's
		// coordinates.
		Vector3 localTarget = transform.parent.InverseTransformPoint(mGeneralCoinStack.cashOutTarget.position);
		
		TweenPosition tween = TweenPosition.Begin(gameObject, difTime, localTarget);
		tween.method = tweenType;
		// The int numerator is divided by a float, so the result is fractional: with 15 coins and
		// CashOutSpeed 5, index 14 waits 1/75 seconds and index 0 waits 0.2 seconds, so the top
		// coin leaves first.
		tween.delay = mGeneralCoinStack.cashOutDelay + (mGeneralCoinStack.numberOfCoins - index) / (mGeneralCoinStack.CashOutSpeed * mGeneralCoinStack.numberOfCoins) + Random.Range (0f, 0.06f);
		tween.callWhenFinished = "OnTweenComplete";
		tween.ignoreTimeScale = false;
		tween.eventReceiver = gameObject;
	}

	void OnTweenComplete ()
	{
		mGeneralCoinStack.PlayEffect ();
		NGUITools.SetActive (gameObject, false);
	}

	void CleanTweens (GameObject coinObject) {
		// Removes every tween component on the given coin, including any still running.
		UITweener[] allTweens = coinObject.GetComponents<UITweener>();
		for (int i = 0; i < allTweens.Length; i++) {
			Destroy (allTweens[i]);
		}
	}
}
