/*
 * Reveals gameObjects one by one each time this object is enabled, and can hide itself after the
 * last one. Example: with delay 0 and interval 0.3, three objects appear at 0.3, 0.6 and 0.9
 * seconds.
 */
using UnityEngine;
using System.Collections;

public class ActivateSequence : MonoBehaviour {
	
	public GameObject[] gameObjects;
	public float interval = 0.3f;
	public float delay = 0;
	public bool deactivateSelfWhenFinished;
	
	private void OnEnable()
	{
		// Hides everything first so that each replay starts from empty.
		foreach(GameObject g in gameObjects)
		{
			NGUITools.SetActive(g, false);
		}		
		
		StopCoroutine("PlaySequence");
		StartCoroutine("PlaySequence");		
	}
		
	private void OnDisable()
	{
		foreach( GameObject g in gameObjects)
		{
			NGUITools.SetActive(g, false);
		}					
	}
	
	private IEnumerator PlaySequence ()
	{
		if (delay > 0)
			yield return new WaitForSeconds(delay);

		foreach (GameObject g in gameObjects)
		{
			yield return new WaitForSeconds (interval);
			NGUITools.SetActive(g, true);
		}
		
		if (deactivateSelfWhenFinished)
			NGUITools.SetActive(gameObject, false);
	}
}
