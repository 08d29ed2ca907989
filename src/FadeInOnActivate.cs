/*
 * When enabled, sets the widget's alpha (or the panel's, if there is no widget) to zero and tweens
 * it to fadeToAlpha over fadeTime. The tween runs at once or after delay. With runOnce, nothing
 * happens after the first fade has started.
 */
using UnityEngine;

public class FadeInOnActivate : MonoBehaviour 
{	
	public float fadeToAlpha = 1.0f;
	public float fadeTime = 1.0f;
	public float delay = 0.0f;
	public bool runOnce = false;
	private bool ranAlready = false;
	private UIWidget widget = null;
	private UIWidget panel = null;

	void OnEnable()
	{
		if(runOnce && ranAlready == true)
		{
			return;
		}
		if(delay == 0)
		{
			FadeIt();
		}
		else
		{
			// Drops a fade still pending from an earlier enable, so re-enabling restarts the
			// delay.
			CancelInvoke();
			Invoke("FadeIt", delay);
		}
		widget = this.gameObject.GetComponent<UIWidget>();
		if(widget != null)
		{
			widget.alpha = 0;
		}
		else
		{
			UIPanel p = this.gameObject.GetComponent<UIPanel>();
			if(p != null)
			{
				p.alpha = 0;
			}
		}
	}
	
	void FadeIt()
	{
		ranAlready = true;
		TweenAlpha.Begin(gameObject, fadeTime, fadeToAlpha);
	}
}
