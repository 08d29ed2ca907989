/*
 * Animates a UILabel's number toward a target value over time, or sets it at once, with a format,
 * a prefix and a suffix. TickTo stores the target, the format and the mode, and StartTickTo either
 * writes the text or restarts the CountUp coroutine. When the object is inactive, nothing happens
 * until OnEnable starts the tick again. GetCountUpTimeLeft reads the end time that CountUp
 * records.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

[RequireComponent(typeof(UILabel))]
public class TickUpLabel : MonoBehaviour
{
    public enum TickOptions
    {
        TickTo,
        TickUpOnly,
        TickDownOnly,
        Instant
    }
    private UILabel _Label;

    private UILabel Label
    {
        get {
            // The UILabel is looked up on first use and cached. RequireComponent guarantees it is
            // there.
            if(null == _Label)
            {
                _Label = GetComponent<UILabel>();
            }

            return _Label;
        }
    }

    [UnityEngine.SerializeField] private float countDuration = 2.0f;
    private decimal currentValue = 0;
    private decimal targetValue = 0;
    private string format = "#,##0";
    private float delay = 0;
	[UnityEngine.SerializeField] private string prefix = string.Empty;
	[UnityEngine.SerializeField] private string suffix = string.Empty;
	private TickOptions tickOptions = TickOptions.TickUpOnly; 
	//Display metric versions of numbers if in metric mode
	public bool useMetricDisplay = false;

    float ScaledTickDuration
    {
        get
        {
            // Changes under 100 take a quarter of countDuration, e.g. 0.5 s instead of 2 s, with a
            // floor of 0.1 s.
            float magnitudeMod = Math.Abs(targetValue - currentValue) < 100 ?.25f : 1;
            return Math.Max(countDuration * magnitudeMod, .1f);
        }
    }

	private void OnEnable()
	{
		if(currentValue != targetValue)
		{
			StartTickTo();
		}
	}
	
	public void TickTo(decimal toValue, string numberFormat, TickOptions options = TickOptions.TickUpOnly)
	{
		targetValue = toValue;
		format = numberFormat;
		tickOptions = options;
		StartTickTo();
	}
	
	public void TickTo(decimal toValue, string numberFormat, float startDelay, TickOptions options = TickOptions.TickUpOnly)
	{
		// The delay stays stored until a count finishes and resets it, so it also applies to a
		// tick that OnEnable restarts.
		delay = startDelay;
		TickTo(toValue, numberFormat, options);
	}

	public void TickTo(decimal toValue, decimal fromValue, string numberFormat, float startDelay, TickOptions options = TickOptions.TickUpOnly)
	{
		SetText(fromValue, numberFormat);
		
		delay = startDelay;
		TickTo(toValue, numberFormat, options);
	}
	
	private void StartTickTo()
	{
		if(!gameObject.activeInHierarchy)
		{
			return;
		}
		
		// TickDownOnly has no case and reaches the error branch.
		switch(tickOptions)
		{
			default:
				UnityEngine.Debug.LogError("TickOptions " + tickOptions.ToString() + " not implemented yet.", gameObject);
				break;
			case TickOptions.TickTo:
				StopAllCoroutines();
				StartCoroutine(CountUp(targetValue, format));
				break;
			case TickOptions.TickUpOnly:
				StopAllCoroutines();
				StartCoroutine(CountUp(targetValue, format));
				break;
			case TickOptions.Instant:
				SetText(targetValue, format);
				break;
		}
	}
	
	public void SetText(decimal targetValue, string numberFormat)
	{
		currentValue = targetValue;
		UpdateLabel(targetValue, numberFormat);
	}

	void UpdateLabel(decimal targetValue, string numberFormat)
	{
		if(!useMetricDisplay)
			Label.text = prefix + currentValue.ToString(numberFormat) + suffix;
		else
			Label.text = prefix + MetricSystem.ConvertCurrencyToMetric(currentValue) + suffix;
	}
	
	private IEnumerator CountUp(decimal targetValue, string numberFormat)
	{
        CountUpStartTime = Time.time;
        CountUpEndTime = CountUpStartTime + delay + ScaledTickDuration;
        
		if(delay > 0.0f)
		{
            yield return new WaitForSeconds(delay);
		}

		// The rate is per second and is scaled by deltaTime each frame, e.g. 0 to 1000 over 2 s
		// adds 500 per second.
		decimal incrementPerFrame = (targetValue - currentValue) / (decimal)ScaledTickDuration;

		// Rising values count up in every animated mode. A falling value animates only in TickTo
		// mode. Otherwise the loop is skipped and the label snaps to the target.
		while(incrementPerFrame > 0 ? currentValue < targetValue : (tickOptions == TickOptions.TickTo && currentValue > targetValue))
		{
			currentValue += incrementPerFrame * (decimal)Time.deltaTime;
			UpdateLabel(currentValue, numberFormat);
			
			// Wait until the end of the frame before we do anything
			yield return null;
		}
		
		// ensures that we always hit the target value
		currentValue = targetValue;
        delay = 0f;
        // Zeroing the times makes GetCountUpTimeLeft return 0 once the count is done.
        CountUpStartTime = 0;
        CountUpEndTime = 0;
		UpdateLabel(targetValue, numberFormat);
	}

    private float CountUpStartTime;
    private float CountUpEndTime;
    public float GetCountUpTimeLeft()
    {
        return Mathf.Max(0f, CountUpEndTime - Time.time);
    }
}
