/*
 * On click, sets each listed object active or inactive, each after its own delay.
 */
using System.Collections;
using UnityEngine;

public class UIButtonActivateArray : MonoBehaviour
{
	[System.Serializable]
	public class ToggleActivePanel
	{
		public GameObject target;
		public bool state;
		public float delay;
	}
	
	public ToggleActivePanel [] ToggleActivePanels;
	
	void OnClick ()
	{
		// Each entry gets its own coroutine timed from the click, so delays of 0.5 and 1.0 fire at
		// 0.5 s and 1.0 s, not at 1.5 s. Disabling this object stops any pending ones.
		foreach(ToggleActivePanel thePanel in ToggleActivePanels)
			StartCoroutine(ActivateObject(thePanel.delay, thePanel.target, thePanel.state));
	}
	
	public IEnumerator ActivateObject(float delay, GameObject panel, bool state)
	{
		yield return new WaitForSeconds(delay);
		NGUITools.SetActive(panel, state);
	}
}
