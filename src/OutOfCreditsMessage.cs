/*
 * Localized out-of-credits banner that fades itself out timeToDisableSelf seconds after showing.
 * The first Update after each enable or fade schedules DisableSelf through Invoke. Disabling
 * resets the header to the default key and, while OOCFlow is showing, enables the store
 * placeholder window.
 */
using UnityEngine;
using System;
using com.playhaven;
using com.pririto.mjs;

[RequireComponent(typeof(FadeOutWhenTriggered))]
public class OutOfCreditsMessage : MonoBehaviour {
	public UILabel header;
	bool reset = false;
	public bool isInStore;
	private FadeOutWhenTriggered fadeOutWhenTriggered;
	private bool isQuitting = false;

	public float timeToShowWindow = 4.2f;
	public float timeToDisableSelf = 4.3f;

	void Awake(){
		fadeOutWhenTriggered = this.GetComponent<FadeOutWhenTriggered>();
		Setup(string.Empty);
	}

	public bool showStore = true;
	public void Setup(string messageKey)
	{		
		if(String.IsNullOrEmpty(messageKey))
		{
			messageKey = "out_of_credits";
		}

		this.header.text = Localization.Localize(messageKey);
	}
	
	void Update(){
		// reset is cleared by DisableSelf and OnDisable, so each new showing schedules a fresh
		// timer.
		if(!reset){
			Reset();
		}
	}
	
	void DisableSelf(){
		fadeOutWhenTriggered.FadeOut();
		reset = false;
	}

	void OnDisable()
	{
		reset = false;
		// On quit, pending invokes are cancelled and the header is left as is.
		if(isQuitting){
			CancelInvoke();
		}
		else{
			this.header.text = Localization.Localize("out_of_credits");
		}

		if(OOCFlow.Showing)
		{
			ConnectionlessPopupManager.EnableWindow<StoreQueuePlaceHolder>(12, true);
		}
	}
	
	void OnApplicationQuit(){
		isQuitting = true;
	}
	
	void Reset(){
		CancelInvoke();
		reset = true;
		Invoke("DisableSelf", timeToDisableSelf);
	}
		
}
