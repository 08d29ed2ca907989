/*
 * Coordinates several coin stacks. BuildStacks turns an amount into a coin count per stack, starts
 * their fall, the glow and the sparkles, and schedules landing sounds with Invoke. CashOutStacks
 * sends every stack to its target and posts a reward notification. PlayStackAnimation does both
 * with a 1.35 second gap, and CancelAutoCashOut cancels that gap's pending call. CancelInvoke
 * clears every pending Invoke on this component, so it also drops the scheduled sounds.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(AudioSource))]
public class GeneralCoinStackManager : MonoBehaviour {

	public AudioClip coinEndSound;

	//the way the coins are chosen, from 0 - max per stack
	public int minAmt = 25;
	public int maxAmt = 600;
	public float stackVariance = 5f;
	
	public float particleStrength = 10f;
	
	public GeneralCoinStack[] coinStacks; 
	
	public float defaultCoins = 0; //if default coins if over 0, it will play 1 coin stack
	public ParticleSystem sparkles;
	public GameObject coinGlow;
	public GameObject buttonGlow;
	public UIPanel parentPanel;
	public bool disableParentPanelWhenFinished = false;
	
	public GameObject SendCoinReachedEventTo = null;
	
	
	//sound control
	float coinStackGroundHitDelay;
	/// <summary>
	/// Delay before StopSound; together with coinStackGroundHitDelay, it is recalculated on each
	/// build.
	/// </summary>
	float coinStackLastCoinDelay;
	
	private bool firstStackReachedDestination = false; 
	/// <summary>
	/// Keeps the stacks' existing coin counts and leaves the sparkle rate alone; nothing in this
	/// class sets it back to false.
	/// </summary>
	private bool keepDefaultCoins = false;
	
	public void PlayDefaultStackAnimation(){
		
		keepDefaultCoins = true;
		
		BuildStacks(defaultCoins, 1.7f);
	}
	
	public void PlayStackAnimation(float amt){
		
		BuildStacks(amt, 1f);
		
		// Automatic cash-out, which CancelAutoCashOut can remove before it fires.
		Invoke ("CashOutStacks", 1.35f);
	}

	public void CancelAutoCashOut()
	{
		StartCoroutine(CancelAutoCashOutDelayed());
	}

	private IEnumerator CancelAutoCashOutDelayed () {
		// Waiting one frame means an Invoke scheduled later in the same frame is cancelled as
		// well.
		yield return null;
		CancelInvoke();
	}
	
	// Use this for initialization
	private void Start () {
		if (sparkles) {
			sparkles.Stop();
		}

		if (defaultCoins > 0)
			PlayDefaultStackAnimation();
	}
	
	private void BuildStacks(float amt, float glowStrength) {
		
		//hack to turn off sparkles between stacks...
		if (sparkles) {
			sparkles.Clear();
			sparkles.Play();
		}

		// Drops any cash-out or sound call still pending from a previous build.
		CancelInvoke();
		
		//make amt smaller
		float compareScale = 0.04f;
		
		amt *= compareScale;
		
		// The amount is scaled twice, with minAmt as a floor in between: 1000 becomes 40, stays
		// 40, then 1.6; 400 becomes 16, is raised to 25, then 1.0.
		amt = Mathf.Max(amt, minAmt) * compareScale;
		
		coinStackGroundHitDelay = 320f;
		coinStackLastCoinDelay = 0f;
		
		for(int i = 0; i < coinStacks.Length; i++){
			
			if(!keepDefaultCoins){
				// The first stack gets the largest share: with three stacks, an amt of 1.6 and
				// stackVariance 5, the stacks receive 8, 5 and 2 coins.
				float differencePercent = (float)(coinStacks.Length - i) / (0f + (float)coinStacks.Length);
				
				int amtToAccept = (int) (amt * (differencePercent * stackVariance));
				if(amtToAccept > maxAmt){
					// Counts above maxAmt are capped at a value from maxAmt - 5 to maxAmt.
					amtToAccept = Mathf.Min (amtToAccept, maxAmt - Random.Range (0, 6));
				}
				
				coinStacks[i].numberOfCoins = amtToAccept;
			}
			
			//update sound
			if(coinStackGroundHitDelay > (coinStacks[i].cashOutDelay + coinStacks[i].fallTime)){
				// Takes the earliest landing time among the stacks for the ground-hit sound.
				coinStackGroundHitDelay  = (coinStacks[i].cashOutDelay + coinStacks[i].fallTime);
			}
			
			if(coinStackLastCoinDelay < coinStacks[i].cashOutDelay + coinStacks[i].fallTime)
			{
				// For example, cashOutDelay 0, fallTime 1 and 8 coins give 1 + 0.16 - 0.2 = 0.96
				// seconds.
				coinStackLastCoinDelay = coinStacks[i].cashOutDelay + coinStacks[i].fallTime + ( 0.02f * coinStacks[i].numberOfCoins) - 0.2f;
			}
			
			coinStacks[i].Init();
			
		}
		
		
		SetCoinGlow(glowStrength);
		
		if(buttonGlow){
			buttonGlow.SendMessage("GlowOn", SendMessageOptions.DontRequireReceiver); 
		}
		
		//play sound
		if( this.audio )
		{
			CancelInvoke ();
			audio.Stop();
			// This needs the AudioSource that the RequireComponent attribute ensures.
			Invoke("PlayGroundHitSound", coinStackGroundHitDelay);
			Invoke("StopSound", coinStackLastCoinDelay);
		}
	}
	
	
	//presedents call
	public void BuildStacks1(){
		BuildStacks(400f, 0.5f);
	}
	
	public void BuildStacks2(){
		BuildStacks(700f, 1f);
	}
	
	public void BuildStacks3(){
		BuildStacks(1000f, 1.5f);
	}
	
	public void BuildStacks4(){
		BuildStacks(1500f, 1.7f);
	}
	
	public void BuildStacks5(){
		BuildStacks(2200f, 1.9f);
	}
	
	public void BuildStacks6(){
		BuildStacks(3500f, 2.4f);
	}
	
	//extra command to build stacks, for presedent's sake
	
	public void BuildStacksPreset(int num){
		// Calls the matching preset by name on the Invoke schedule; only 1 to 6 match a method
		// here.
		Invoke ("BuildStacks"+ num.ToString (), 0f);
	}
	
	public void CashOutStacks()
	{
		if(sparkles){
			sparkles.Stop();
		}

		//cash out
		float longestTime = 0f;
		for(int i = 0; i < coinStacks.Length; i++){
			
			if(coinStacks[i].flyTime > longestTime){
				// The margin is added only when a larger flyTime is found: flyTimes of 0.8 and 0.8
				// give 1.05, since the second is not greater.
				longestTime = coinStacks[i].flyTime + 0.25f;
			}
			coinStacks[i].CashOut();
		}
		
		if(disableParentPanelWhenFinished){
			Invoke("DisableParentPanel", longestTime + 1f);
		}
		
		if(coinGlow){
			SetCoinGlow(0.001f);
		}
		
		if(sparkles){
			sparkles.Stop();
		}
		
		// Re-arms the one-time first-arrival event for this cash-out.
		firstStackReachedDestination = false;
		
		//all stacks are for reward
		NotificationCenter.DefaultCenter.PostNotification(this, "CollectLevelReward");
	}
	
	public void ClearStacks(){
		
		for(int i = 0; i < coinStacks.Length; i++){
			coinStacks[i].Clear();
		}
		
		if(coinGlow){
			SetCoinGlow(0.001f);
		}
		
		if(sparkles){
			sparkles.Stop();
			sparkles.Clear();
		}
	}
	
	private void SetCoinGlow(float strength)
	{
		if(coinGlow){
			// The glow grows from near zero to the given strength, starting after 0.45 seconds.
			coinGlow.transform.localScale = new Vector3(0.001f, 0.001f, 1f);
			
			TweenScale scaleT = TweenScale.Begin(coinGlow, 0.8f, new Vector3(strength, strength, 1f));
			scaleT.delay = 0.45f;

			Vector3 tempOffset = coinGlow.transform.localPosition;
			// Indexes stacks 2 and 0, so a glow object needs at least three stacks; with offsets
			// of 400 it starts at y 432 and settles at 32 + 15 * strength.
			tempOffset.y = coinStacks[2].fallStartOffset.y + 32f;
			coinGlow.transform.localPosition = tempOffset;
			
			
			TweenPosition positionCoinGlowT = TweenPosition.Begin(coinGlow, coinStacks[2].fallTime + 0.3f, new Vector3(0f, coinGlow.transform.localPosition.y - coinStacks[0].fallStartOffset.y + (strength * 15f), 0f) );
			positionCoinGlowT.method = UITweener.Method.EaseIn;
		}
		
		if(!keepDefaultCoins && sparkles){
			// For example, a strength of 1.7 with particleStrength 10 gives 17 particles per
			// second.
			sparkles.emissionRate = strength * particleStrength;
		}
	}
	
	void DisableParentPanel()
	{
		
		if(parentPanel){
			NGUITools.SetActive(parentPanel.gameObject, false);
		} else{
			NGUITools.SetActive(transform.parent.gameObject, false);
		}
	}

	void PlayGroundHitSound(){
		
		audio.Play();
		
	}
	
	void StopSound(){
		
		audio.Stop();
		AudioSource.PlayClipAtPoint(coinEndSound, transform.position);
		
	}


	//call from sub-coinstacks
	void FirstCoinInAStackReachedDestination(){
		
		// Later arrivals are ignored until CashOutStacks resets the flag.
		if(!firstStackReachedDestination){
			
			firstStackReachedDestination =  true;
			
			// A configured receiver gets the event directly; otherwise it is broadcast through
			// NotificationCenter.
			if(SendCoinReachedEventTo != null){
				
				SendCoinReachedEventTo.SendMessage("FirstCoinHasReachedDestination");
				
				
			} else{
				
				NotificationCenter.DefaultCenter.PostNotification(this, "FirstCoinHasReachedDestination");
				
			}
			NotificationCenter.DefaultCenter.PostNotification(this, "UpdatePlayerStats");
			
		}
	}
	
	
	public void SetCoinPrefab(UISprite coinPrefab){
		
		
	}
	
	
}
