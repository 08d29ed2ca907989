/*
 * Animates a UILabel from startValue toward a target over countDuration seconds, after startDelay,
 * counting up or down. SetText stops any running count and starts a delay coroutine, which then
 * starts CountUp. CountUp moves startValue by a fixed step per second and rewrites the label with
 * prefix and suffix. startValue is the shared state: a finished count leaves it at the target, so
 * the next count starts there unless the two-argument SetText resets it.
 */
using UnityEngine;
using System;
using System.Collections;

public class CountUpLabel : MonoBehaviour
{
	[SerializeField]private UILabel uiLabel;
	public float startDelay;
	
	public decimal startValue;
	public decimal targetValue;
	
	public bool disableAfterFinished;
	
	[SerializeField] bool countUpOnEnable = true;
	public float countDuration = 2f;
	public string prefixString = string.Empty;
	public string suffixString = string.Empty;

	[SerializeField] string numberFormatter;
	
	
	/// <summary>
	/// The label is resolved lazily: the serialized reference, then a UILabel on this object,
	/// adding one if none exists.
	/// </summary>
	public UILabel UiLabel
	{
		get
		{
			if(null==uiLabel)
			{
				uiLabel = this.gameObject.GetComponent<UILabel>();
				if(uiLabel == null)
				{
					uiLabel = this.gameObject.AddComponent<UILabel>();
				}
			}	
			return uiLabel;
		}
	}
	
	
	
	/// <summary>
	/// Reads and writes startValue through a text round trip of the same decimal.
	/// </summary>
	public decimal mStartValue
	{
		get
		{
			return decimal.Parse(startValue.ToString());
		}
		
		set
		{
			startValue = decimal.Parse(value.ToString());
		}
	}
	
	public void OnEnable()
	{
		// Only null falls back to the game-wide format; an empty formatter is kept as it is.
		numberFormatter = numberFormatter != null ? numberFormatter : Game.numberFormat;
		
		if (countUpOnEnable)
		{
			SetText(targetValue);
		}
		else
		{
			this.UiLabel.text = prefixString + targetValue.ToString(numberFormatter) + suffixString;
		}
	}
	
	private IEnumerator waitSetText(decimal val)
	{
		yield return new WaitForSeconds(startDelay);
		LabelScoreCounter(val);
	}
	
	public void SetText(decimal val)
	{
		if(!gameObject.activeSelf)
		{
			Debug.LogWarning("Coroutine couldn't start because the gameObject '" + gameObject.name + "' is inactive. Return out from function -- RT");
			return;
		}
	
		StopAllCoroutines();						//Kills any previous Coroutines
		StartCoroutine(waitSetText(val));			//Then, start a new one
	}
	
	//This Method allows user defined start value.
	public void SetText(decimal target, decimal countFromValue)
	{
		if(!gameObject.activeSelf)
		{
			Debug.LogWarning("Coroutine couldn't start because the gameObject '" + gameObject.name + "' is inactive. Return out from function -- RT");
			return;
		}
	
		StopAllCoroutines();						//Kills any previous Coroutines
		// Shows the start value at once, so the label is already correct during startDelay.
		UpdateCoinLabel(countFromValue);
		startValue = countFromValue;
		StartCoroutine(waitSetText(target));		//Then, start a new one
	}
	
	
	private void UpdateCoinLabel(decimal startValue)
	{
		// Zero skips numberFormatter and uses default decimal formatting.
		if(startValue != 0)
		{
			this.UiLabel.text = prefixString + startValue.ToString(numberFormatter) + suffixString;
		}
		else
		{
			this.UiLabel.text = prefixString + startValue.ToString() + suffixString;
		}
	}

	//Counting Coroutine
	private void LabelScoreCounter(decimal targetValue)
	{
		StartCoroutine(CountUp(targetValue));
	}
	/// <summary>
	/// The parameter hides the field of the same name; the field is not read here.
	/// </summary>
	private IEnumerator CountUp(decimal targetValue)
	{
		if (mStartValue < targetValue)
		{
			// The step per second is the whole distance over countDuration, so 0 to 1000 over 2 s
			// adds 500 × deltaTime each frame. countDuration must be non-zero, since decimal
			// division by zero throws.
			decimal incrementPerFrame = (targetValue - mStartValue) / Convert.ToDecimal(countDuration);
			// The last frame usually overshoots the target, and the lines after the loops correct
			// that.
			while (mStartValue < targetValue)
			{
				mStartValue += (incrementPerFrame * Convert.ToDecimal(Time.deltaTime));
				UpdateCoinLabel(mStartValue);
				yield return null;
			}
		}
		else
		{
			// This branch also runs when start equals target; the step is then zero and the loop
			// body never runs.
			decimal decrementPerFrame = (mStartValue - targetValue) / Convert.ToDecimal(countDuration);
			while(mStartValue > targetValue)
			{
				mStartValue -= (decrementPerFrame * Convert.ToDecimal(Time.deltaTime));
				UpdateCoinLabel(mStartValue);
				yield return null;
			}
		}
		// Snaps to the exact target and leaves startValue there for the next count.
		mStartValue = targetValue;
		UpdateCoinLabel(targetValue);
	}
}
