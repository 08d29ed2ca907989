/*
 * On click, flips each entry's stored state, then applies it to that entry's target.
 */
using UnityEngine;

public class UIButtonToggleArray : MonoBehaviour
{
	
	[System.Serializable]
	public class ToggleActivePanel
	{
		public GameObject target;
		public bool state;
	}
	
	public ToggleActivePanel [] ToggleActivePanels;
	
	
	void OnClick ()
	{		
		for(int i=0;i<ToggleActivePanels.Length;i++)
		{
			// State is flipped before it is applied, so an entry starting false activates on the
			// first click. Null targets still flip, which keeps them in step.
			ToggleActivePanels[i].state = !ToggleActivePanels[i].state;
			
			if(ToggleActivePanels[i].target != null)
			{
				NGUITools.SetActive(ToggleActivePanels[i].target, ToggleActivePanels[i].state);
			}
		}
	}
}
