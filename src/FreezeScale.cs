/*
 * Writes cachedScale back into the local scale every frame. cachedScale is taken from the
 * transform at Awake unless manualScale is set.
 */
using UnityEngine;

public class FreezeScale : MonoBehaviour {
	
	public bool manualScale = false;
	public Vector3 cachedScale = Vector3.zero;
	public bool fitInLimits = true;
	
	void Awake()
	{	
		if (!manualScale)
			cachedScale = transform.localScale;
		
		if (fitInLimits)
			FitToLimit();
	}
	
	// Update is called once per frame
	void Update () {
		transform.localScale = cachedScale;
	}

	void FitToLimit () {
		// Keeps the transform's x:y proportion and holds its larger axis at the cached value.
		// Example: scale (2,1) with cached x 4 gives y = 1*4/2 = 2.
		if (transform.localScale.x >= transform.localScale.y)
		{
			cachedScale.y = transform.localScale.y * cachedScale.x / transform.localScale.x;	
		}
		else
		{
			cachedScale.x = transform.localScale.x * cachedScale.y / transform.localScale.y;	
		}			
	}
	
	public void Rescale()
	{
		Awake ();
	}
}
