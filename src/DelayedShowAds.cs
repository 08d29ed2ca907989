using System;
using UnityEngine;
using System.Collections;
using SPPAndroidMarket;
using SPPAppStore;

/// <summary>
/// A script to attach to an enabled game object. The script shows an interstitial ad for the given context
/// and then disables the game object this script is attached to after a short delay.
/// </summary>
public class DelayedShowAds : MonoBehaviour
{
	private InterstitialContext contexto;

	public void SetContext(InterstitialContext contexto)
	{
		this.contexto = contexto;
	}
	void OnEnable()
	{
		try
		{
			bool showed = AdsWrapper.ShowInterstitial(this.contexto);

			float delay = showed ? 2.0f : 0.1f;
			
			StartCoroutine(DelayedDisable(delay)); 
		}
		catch (Exception)
		{
			NGUITools.SetActive(base.gameObject, false);
		}
	}
	
	private IEnumerator DelayedDisable(float delay)
	{
		yield return new WaitForSeconds(delay);
		NGUITools.SetActive(this.gameObject, false);
	}
}
