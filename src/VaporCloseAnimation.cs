/*
 * Closes a popup in a puff: the text and the collect button vanish and the background scales away;
 * when the scale ends the flash plays and the background goes. canEmitCoins records whether coins
 * should fly, for subclasses that emit them.
 */
using UnityEngine;

public class VaporCloseAnimation : MonoBehaviour
{
	public GameObject background;
	public GameObject textContents;
	public GameObject collectButton;
	public TweenScale bgScale;
	public ParticleSystem coinParticles;
	protected bool canEmitCoins;

	public void DoCloseAnimation(bool emitCoins)
	{
		canEmitCoins = emitCoins;
		NGUITools.SetActive(textContents, false);
		NGUITools.SetActive(collectButton, false);
		bgScale.eventReceiver = gameObject;
		bgScale.callWhenFinished = "PlayFlash";
		bgScale.Reset();
		bgScale.Play(true);
	}

	protected virtual void PlayFlash()
	{
		NGUITools.SetActive(background, false);
	}

	public virtual void ResetCloseAnimation()
	{
		NGUITools.SetActive(background, true);
		NGUITools.SetActive(textContents, true);
		NGUITools.SetActive(collectButton, true);
	}
}
