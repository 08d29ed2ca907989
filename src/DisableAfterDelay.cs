/*
 * Flips each group's target to the opposite of its stored state, then flips it back after
 * delayTime, optionally on every enable. The flags are toggled in place and end where they
 * started.
 */
using UnityEngine;

public class DisableAfterDelay : MonoBehaviour {
	[System.Serializable]
	public class DisableGroup
	{
		public GameObject target;
		public bool state;
	}
	
	public bool runOnEnable;
	public DisableGroup[] DisableGroups;
	public float delayTime = 1f;
	
	void OnEnable()
	{
		if(runOnEnable)
		{
			delayedDisable();
		}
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
			DisableGroups[i].state = !DisableGroups[i].state;
			if(DisableGroups[i].target != null)
			{
	 			NGUITools.SetActive(DisableGroups[i].target, DisableGroups[i].state);
			}
		}
	}
	
	public void delayedDisable()
	{
		setActive();
		// resetActive toggles each flag a second time, restoring both targets and flags; Invoke
		// finds it by name.
		Invoke("resetActive", delayTime);
	}
}
