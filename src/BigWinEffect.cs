/*
 * Shows a big-win panel that counts a coin label up from zero with iTween and runs two fireworks,
 * then hands off to the coin stack manager. DoEffect tells the manager to cancel its pending
 * automatic cash-out. After the count it tells the manager to cash out and hides the panel. The
 * manager is reached only through SendMessage by method name, so those names must match its
 * methods.
 */
using UnityEngine;
using System.Collections;

public class BigWinEffect : MonoBehaviour {
	
	public UILabel coinLabel;
	public float countDuration = 5f;
	public FireworkColorChanger firework1;
	public FireworkColorChanger firework2;
	public GameObject panel;
	public GameObject coinStackManager;
	public float timeOffset = 1f;
		
	// Use this for initialization
	void Start () {
		
	}
	
	public void Play( int targetValue ) {
		panel.SetActive(true);
		StartCoroutine(DoEffect(targetValue));

	}
	
	/// <summary>
	/// A target of zero or less hides the panel again and skips the cancel, the count, the
	/// fireworks and the cash-out.
	/// </summary>
	public IEnumerator DoEffect( int targetValue ) {
		if ( targetValue <= 0 ) {
			panel.SetActive(false);
			yield break;
		}
		coinStackManager.SendMessage("CancelAutoCashOut");
		LabelScoreCounter(targetValue);
		firework1.SetActive(true);
		firework2.SetActive(true);
		// With the defaults this waits 5 + 1 = 6 seconds, so the label settles one second before
		// the stacks cash out.
		yield return new WaitForSeconds(countDuration+timeOffset);
		coinStackManager.SendMessage("CashOutStacks");
		panel.SetActive(false);
	}

	
	#region Methods

	//-------------------------------------------------------------------------
	private void UpdateCoinLabel (int currentValue)
	// callback to handle score changes through iTween
	//-------------------------------------------------------------------------
	{
		// iTween calls this by name with each intermediate value; 12345 shows as "12,345.00".
		coinLabel.text = currentValue.ToString("#,##0.00");
	}

	//-------------------------------------------------------------------------
	private void LabelScoreCounter (int targetValue)
	//-------------------------------------------------------------------------
	{
		int initvalue = 0;
		
		// Tweens from 0 to targetValue over countDuration seconds, calling UpdateCoinLabel on this
		// object on each update.
		Hashtable scoreConfig = new Hashtable() {
			{ "from", initvalue },
			{ "to", targetValue },
			{ "onupdatetarget", gameObject },
			{ "onupdateparams", initvalue },
			{ "onupdate", "UpdateCoinLabel" },
			{ "time", countDuration }
		};
		
		iTween.ValueTo(gameObject, scoreConfig);
	}
	
	#endregion // Methods
}
