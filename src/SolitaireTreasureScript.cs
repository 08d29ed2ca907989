/*
 * Shows the key count, the power-up counts and the out-of-keys popup, and plays the chest sequence
 * that reveals the power-up at a given index. Labels refresh on enable, on the DoRenderLabels
 * notification and near the end of each reward animation. PlayPowerupReward resets the scene and
 * fades the key out. AnimateOpenChest opens the chest once that fade is done, and WaitAndTweenXfm
 * shows the reward, refreshes the labels, then closes the chest. The chest collider stays off for
 * the whole sequence.
 */
using UnityEngine;
using System.Collections;

public class SolitaireTreasureScript : MonoBehaviour 
{
	[SerializeField]
	private float clickTimeDealy = 0.5f;
	[SerializeField]
	private float openChestTimeDelay = 0.3f;
	[SerializeField]
	private float rewardRevealDelay = 0.25f;
	[SerializeField]
	private float rewardSitDelay = 1.0f;
	
	[SerializeField]
	private GameObject closedSprite;
	[SerializeField]
	private GameObject openSprite;
	
	[SerializeField]
	private UILabel keyCount;
	[SerializeField]
	private TweenTransform keyXfmTween;
	[SerializeField]
	private TweenAlpha keyAlphaTween;
		
	[SerializeField]
	private ParticleSystem chestParticleSystem;
	
	/// <summary>
	/// These three arrays are indexed in step with Solitaire.POWERUP_NAMES and must be at least
	/// that long.
	/// </summary>
	[SerializeField]
	private UILabel[] powerupCounts;
	[SerializeField]
	private GameObject[] powerupEnabledSprites;
	[SerializeField]
	private GameObject[] powerupDisabledSprites;
	
	[SerializeField]
	private TweenAlpha[] powerupRewardFadeIns;
	[SerializeField]
	private TweenTransform[] powerupRewardTweens;
	
	[SerializeField]
	private GameObject outOfKeysPopup;
	private int powerupIndex = -1;
	
	void Start () 
	{
		foreach(TweenTransform tween in powerupRewardTweens)
		{
			tween.gameObject.SetActive(false);
		}
		
		UpdateGachaponLabels();
		NotificationCenter.DefaultCenter.AddObserver(this, "DoRenderLabels");		
	}
	
	void DoRenderLabels()
	{
		UpdateGachaponLabels();
	}
	
	/// <summary>
	/// A power-up count of zero or less shows the disabled sprite and the text "0", so negative
	/// counts never appear.
	/// </summary>
	void UpdateGachaponLabels()
	{
		keyCount.text = App.Player.Properties.keys.ToString();
        if (App.Player.Properties.keys <= 0)
        {
            NGUITools.SetActive(outOfKeysPopup, true);
		}
        else
        {
            NGUITools.SetActive(outOfKeysPopup, false);
        }
		for(int i=0; i<Solitaire.POWERUP_NAMES.Length; i++)
		{
			int count = App.Player.Properties.powerups[Solitaire.POWERUP_NAMES[i]];
			if (count > 0)
			{
				// enabled
				powerupCounts[i].text = count.ToString();
				powerupEnabledSprites[i].SetActive(true);
				powerupDisabledSprites[i].SetActive(false);
			}
			else
			{
				// disabled
				powerupCounts[i].text = "0";
				powerupEnabledSprites[i].SetActive(false);
				powerupDisabledSprites[i].SetActive(true);
			}
		}
	}
	
	public void handleClick()
	{
	}
	
	/// <summary>
	/// The collider is turned off after ResetEverything, because ResetEverything turns it back on,
	/// and it stays off until the sequence ends.
	/// </summary>
	public void PlayPowerupReward(int index) 
	{
		ResetEverything();
		closedSprite.collider.enabled = false;
		powerupIndex = index;
		keyCount.text = App.Player.Properties.keys.ToString();
		
		keyXfmTween.enabled = true;
		keyAlphaTween.enabled = true;
		// The chest opens only once the key has faded, for example 0.2 s delay plus 0.5 s duration
		// gives an opening at 0.7 s.
		StartCoroutine(AnimateOpenChest(keyAlphaTween.duration + keyAlphaTween.delay));
	}
	
	IEnumerator AnimateOpenChest(float delay)
	{
		yield return new WaitForSeconds(delay);
		SetChestOpen(true);
		chestParticleSystem.Play();
		AnimatePowerupReward(powerupIndex);
	}
	
	void SetChestOpen(bool becomeOpen)
	{
		if (becomeOpen)
		{
			openSprite.SetActive(true);
			closedSprite.SetActive(false);
		}
		else
		{
			openSprite.SetActive(false);
			closedSprite.SetActive(true);
		}
	}
	
	void AnimatePowerupReward(int index)
	{
		StartCoroutine(WaitAndTweenXfm(index));
	}
	
	/// <summary>
	/// Total time is 0.1 s, plus the reward tween's delay and duration, plus 0.5 s. Labels refresh
	/// before the chest closes, so the new count appears while the reward is still shown.
	/// </summary>
	IEnumerator WaitAndTweenXfm(int index)
	{
		yield return new WaitForSeconds(0.1f);
		NGUITools.SetActive(powerupRewardTweens[index].gameObject, true);
		yield return new WaitForSeconds(powerupRewardTweens[index].duration + powerupRewardTweens[index].delay);
		UpdateGachaponLabels();
		yield return new WaitForSeconds(0.5f);
		SetChestOpen(false);
		NGUITools.SetActive(powerupRewardTweens[index].gameObject, false);
		closedSprite.collider.enabled = true;
	}
	
	void ResetEverything() 
	{
		closedSprite.collider.enabled = true;
		chestParticleSystem.Stop();
		keyXfmTween.Reset();
		keyAlphaTween.Reset();
		for(int i=0; i<powerupRewardTweens.Length; i++)
		{
			NGUITools.SetActive(powerupRewardTweens[i].gameObject, false);
		}
	}
	
	void OnEnable()
	{
		UpdateGachaponLabels();
		ResetEverything();
		SetChestOpen(false);
	}
	
	/// <summary>
	/// Stopping the coroutines mid-sequence leaves the chest as it was, and OnEnable then closes it
	/// and resets the tweens.
	/// </summary>
	void OnDisable()
	{	
		StopAllCoroutines();		
	}
}
