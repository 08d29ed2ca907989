/*
 * On every enable, waits startDelay seconds and then has iTween count from startValue to
 * targetValue over countDuration with the chosen easing, writing each step into the label with
 * prefix, number format and suffix. The count restarts from startValue on each enable, so an
 * animation replays whenever the object is shown again.
 */
using System.Collections;

using UnityEngine;

public class ClubsCountUpLabel : MonoBehaviour
{
	public UILabel uiLabel;
	public float startDelay;
	public float startValue;
	public float targetValue;
	public bool disableAfterFinished;
	public float countDuration = 2.0f;
	public string prefixString = string.Empty;
	public string formatString = "#,##0";
	public string suffixString = string.Empty;
	public iTween.EaseType easeType = iTween.EaseType.easeInOutExpo;
	
	private void Start()
	{
		uiLabel = gameObject.GetComponent<UILabel>();
		if (uiLabel == null)
			uiLabel = gameObject.AddComponent<UILabel>();
	}
	
	private void Update()
	{
		
	}
	
	public IEnumerator SetText(float val)
	{
		yield return new WaitForSeconds(startDelay);
		LabelScoreCounter(val);
	}
	
	private void UpdateCoinLabel(float startValue)
	{
		uiLabel.text = prefixString + startValue.ToString(formatString) + suffixString;
	}
	
	/// <summary>
	/// iTween calls UpdateCoinLabel by name on this object each frame with the current tweened
	/// value; with format "#,##0", 1234.6 shows as 1,235.
	/// </summary>
	private void LabelScoreCounter(float targetValue)
	{
		iTween.ValueTo(gameObject, iTween.Hash("from", startValue, "to", targetValue, "onupdatetarget", gameObject, "onupdateparams", startValue, "onupdate", "UpdateCoinLabel", "time", countDuration,	"EaseType", easeType));
	}
	
	public void OnEnable()
	{
		StartCoroutine(SetText(targetValue));
	}
}
