/*
 * Fades an item toward black as it moves sideways from its parent's center, and raises or lowers
 * its widgets' depths by 2 by how centered it is. Start finds a carousel under the scene root and
 * caches each target's depth and color. FixedUpdate recomputes the fade every physics step.
 */
using UnityEngine;

public class UICarouselItemAdditiveFade : MonoBehaviour
{
	public UICarousel carousel;
	public UIWidget[] targets; // 0[0] = widgets for this GameObject
	private int[] depths;
	private int[] minDepth;
	private int[] maxDepth;
	private Color[] colors;

	public float transparency = 1f;
	public float focus;

	void Start ()
	{
		GetCarouselInTransform(transform.root.transform);
		if(targets.Length > 0)
		{
			depths = new int[targets.Length];
			minDepth = new int[targets.Length];
			maxDepth = new int[targets.Length];
			colors = new Color[targets.Length];
			for (int x = 0; x < depths.Length; x++) 
			{
				int stored = targets[x].depth;
				depths[x] = stored;
				minDepth[x] = stored - 2;
				maxDepth[x] = stored + 2;
				colors[x] = targets[x].color;
			}
		}
	}

	void FixedUpdate () 
	{
		CalculateRotation();
	}	

	private void CalculateRotation()
	{
		if(targets.Length == 0)
		{
			Debug.LogWarning("UICarouselItemAlpha.targets array is empty. This couldnt the component is not being used. Please remove it. Thanks, Sam.");
			return;
		}
		
		float radialDistance = carousel.radius;
		float distFromItemToTarget = this.transform.parent.position.x - this.transform.position.x;
		float value = transparency - Mathf.Abs(distFromItemToTarget/(radialDistance-focus));
		
		// With radius 5, focus 1 and an item 2 units off center, value is 1 - 2/4 = 0.5, which
		// gives a color halfway to black and the stored depth; Color.Lerp clamps, so negative
		// values give black.
		SetTransparency(value);
	}
	
	private void SetTransparency(float value)
	{
		for(int x = 0; x < targets.Length; x++)
		{
			targets[x].color = Color.Lerp (Color.black, colors[x], value);

			if(value >= 0.75f)
				targets[x].depth = maxDepth[x];
			else if(value < 0.75f && value >= 0.25f)
				targets[x].depth = depths[x];
			else 
				targets[x].depth = minDepth[x];
		}
	}
	
	private void GetCarouselInTransform(Transform t)
	{
		UICarousel car = t.GetComponent<UICarousel>();
		// The depth-first search stops below a match; if several carousels exist, the last one
		// reached is kept.
		if (car == null)
		{      
		    foreach (Transform child in t)
		        GetCarouselInTransform(child);
		}
		else
		{
		    carousel = car;
		    return;
		}   
	}
}
