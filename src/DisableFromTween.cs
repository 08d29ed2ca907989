/*
 * Deactivates its target, or its own object if none is set, when Disable is invoked by message.
 */
using UnityEngine;

public class DisableFromTween : MonoBehaviour {
	
	public GameObject target;
	void Start () {
	
		target = CheckTarget();
	}
	
	void Disable()
	{
		NGUITools.SetActive(CheckTarget(), false);
	}
	
	GameObject CheckTarget()
	{
		if(target == null)
			target = gameObject;
		
		return target;
	}
}
