/*
 * Activates its target, or its own object if none is set, when Enable is invoked by message.
 */
using UnityEngine;

public class EnableFromTween : MonoBehaviour {
	
	public GameObject target;
	// Use this for initialization
	void Start () {
	
		if(target == null)
		{
			target = gameObject;
		}
	}
	
	void Enable()
	{
		NGUITools.SetActive(target, true);
	}
}
