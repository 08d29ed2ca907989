/*
 * On click, waits delayTime seconds, then sets each group's target active or inactive from its
 * stored state flag. Entries with no target are skipped.
 */
using UnityEngine;

public class ButtonDisableWithDelay : MonoBehaviour {
	[System.Serializable]
	public class DisableGroup
	{
		public GameObject target;
		public bool state;
	}
	
	
	public DisableGroup[] DisableGroups;
	public float delayTime = 1f;
	
	void Start () {
	
	}
	
	void setActive()
	{
		for(int i = 0; i < DisableGroups.Length; i++)
		{
			DisableGroups[i].state = !DisableGroups[i].state;
			if(DisableGroups[i].target != null)
			{
	 			NGUITools.SetActive(DisableGroups[i].target, DisableGroups[i].state);
	 
			}
		}
	}
	
	void resetActive()
	{
	
		for(int i = 0; i < DisableGroups.Length; i++)
		{
			if(DisableGroups[i].target != null)
			{
	 			NGUITools.SetActive(DisableGroups[i].target, DisableGroups[i].state);
			}
		}
	}
	
	public void OnClick()
	{
		// Invoke finds the method by name, so renaming resetActive silently breaks this call; each
		// click queues its own delayed call.
		Invoke("resetActive", delayTime);
	}
}
