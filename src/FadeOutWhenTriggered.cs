/*
 * Tweens the object's alpha to fadeToAlpha over fadeTime, optionally after a delay. It runs when
 * FadeOut is called or, with autoFadeOutOnActivate, on enable. When the tween finishes, Hide
 * either deactivates the object or tweens the alpha back to 1.
 */
using UnityEngine;

/// <summary>
/// Fade out when triggered.  Must be attached to a game object that uses UIWidget.
/// </summary>
public class FadeOutWhenTriggered : MonoBehaviour 
{	
	public float fadeToAlpha = 0.0f;
	public bool onlyRunOnce = false;
	private bool ranAlready = false;
	public float delay = 0.0f;
	public bool autoFadeOutOnActivate = false;
	public float fadeTime = 1.0f;
	public bool fadeOutThenFadeBackIn = false;
	public bool disableWhenComplete = true;

	void OnEnable()
	{
		if(autoFadeOutOnActivate)
		{
			FadeOut();
		}
	}
	
	public void FadeOut()
	{
		if(onlyRunOnce && ranAlready == true)
		{
			return;
		}
		
		if(delay == 0)
		{
			FadeOutNow();
		}
		else
		{
			CancelInvoke();
			Invoke("FadeOutNow", delay);
		}
	}
	
	public void FadeOutNow()
	{
		// An inactive object is left as is and ranAlready stays false, so a later FadeOut can
		// still run under onlyRunOnce.
		if(!gameObject.activeSelf)
			return;
		
		ranAlready = true;
		UIWidget widget = this.gameObject.GetComponent<UIWidget>();

		if(widget != null)
		{
			// Starts the widget fully opaque, because the NGUI tween begins from the current
			// alpha.
			widget.alpha = 1;
		}
		TweenAlpha ta = TweenAlpha.Begin(gameObject, fadeTime, fadeToAlpha);
		if(disableWhenComplete || fadeOutThenFadeBackIn)
		{
			ta.callWhenFinished = "Hide";
			ta.eventReceiver = this.gameObject;
		}
	}
	
	void Hide()
	{
		if(disableWhenComplete)
		{
			NGUITools.SetActive(gameObject, false);
		}
		else if(fadeOutThenFadeBackIn)
		{
			FadeIn();
		}		
	}
	
	void FadeIn()
	{
		if(disableWhenComplete || fadeOutThenFadeBackIn)
		{
			UIWidget widget = this.gameObject.GetComponent<UIWidget>();
			TweenAlpha ta = TweenAlpha.Begin(gameObject, fadeTime, 1);
			// Clears the reused tween's callback so the fade-in does not call Hide again.
			ta.callWhenFinished = string.Empty;
		}		
	}

    void CancelFadeOut()
    {
        CancelInvoke();
    }
}
