/*
 * Animates the attached UISlider from one value to another with iTween, which calls
 * UpdateTotalSpent by name on each step and OnComplete at the end to stop any tweens on this
 * object.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(UISlider))]
public class TweenSlider : MonoBehaviour
{
    public bool ignoreTimeScale = false;
    private UISlider _Slider;
	public iTween.EaseType easeType = iTween.EaseType.easeInExpo;
	
    private UISlider Slider 
    {
        get
        {
            if(null == _Slider)
            {
                _Slider = gameObject.GetComponent<UISlider>();
            }
            return _Slider;
        }
    }
	
	public void DoTweenSlider(float start, float final, float time)
	{
		float finalVal = 0;
		Hashtable sliderHash = new Hashtable()
		{
			{"from", start},
			{"to", final},
			{"time", time},
			{"easetype", easeType},
			{"ignoretimescale", ignoreTimeScale},
			{"onupdate", "UpdateTotalSpent"},
			{"onupdateparams", finalVal},
			{"oncomplete", "OnComplete"}
		};
		
		iTween.ValueTo(gameObject, sliderHash);
	}
	
	void OnComplete()
	{
        iTween.Stop(gameObject);
	}
	
	void UpdateTotalSpent(float val)
	{
        // Clamps to at least 0.01 so the bar never shows completely empty, even for a zero or
        // negative target.
        Slider.sliderValue = Mathf.Max(val, 0.01f);
    }
}
