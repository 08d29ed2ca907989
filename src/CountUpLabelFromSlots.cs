/*
 * Float count-up label that hands the animation to iTween. After startDelay, iTween.ValueTo tweens
 * from startValue to the target with the chosen ease and calls UpdateCoinLabel by name on each
 * update. Only the two-argument SetText stops earlier coroutines and tweens. startValue is not
 * moved to the target afterwards, so repeated counts restart from the same value unless reset.
 */
using UnityEngine;
using System.Collections;

public class CountUpLabelFromSlots : MonoBehaviour
{	
	[SerializeField]private UILabel uiLabel;
	public float startDelay;
	public float startValue;
	public float targetValue;
	public bool disableAfterFinished;
	
	[SerializeField]bool countUpOnEnable = true;
	public iTween.EaseType easeType = iTween.EaseType.easeInOutExpo;
	public float countDuration = 2f;
	public string prefixString = string.Empty;
	public string suffixString = string.Empty;
	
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
	
	private void Update()
	{
	
	}
	
	private IEnumerator waitSetText(float val)
	{
		yield return new WaitForSeconds(startDelay);
		LabelScoreCounter(val);
	}
	
	public void SetText(float val)
	{
		StartCoroutine(waitSetText(val));		 
	}
	
	public void SetText(float target, float newStartValue)
	{
		StopAllCoroutines();
		iTween.Stop(gameObject);
		UpdateCoinLabel(newStartValue);
		startValue = newStartValue;
		StartCoroutine(waitSetText(target));		 
	}
	
	/// <summary>
	/// The parameter is the value passed in by each update callback, not the startValue field.
	/// </summary>
	private void UpdateCoinLabel(float startValue)
	{
		// "#,##0" rounds to a whole number with grouping, so 1234.6 shows as "1,235".
		this.UiLabel.text = prefixString + startValue.ToString("#,##0") + suffixString;
	}

	private void LabelScoreCounter(float targetValue)
	{
		Hashtable args = new Hashtable();
		args.Add("from", startValue);
		args.Add("to", targetValue);
		args.Add("onupdatetarget", this.gameObject);
		args.Add("onupdateparams", startValue);
		// The callback is found by method name, so renaming UpdateCoinLabel breaks the update.
		args.Add("onupdate", "UpdateCoinLabel");
		args.Add("time", countDuration);
		args.Add("EaseType", easeType);
		
		iTween.ValueTo(gameObject, args);	
	}
	
	
	public void OnEnable()
	{
		if(countUpOnEnable)
		{
			SetText(targetValue);
		}
		else
		{
			this.UiLabel.text = prefixString + targetValue.ToString("#,##0") + suffixString;
		}
	}
}
