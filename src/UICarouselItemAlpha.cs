/*
 * Every physics step, sets each target widget's alpha from the item's sideways distance to its
 * parent, scaled by the carousel radius less focus. Depth is raised by 2 at 0.75 and above and
 * lowered by 2 below 0.25. The depths are cached in Start, after a carousel is found under the
 * scene root.
 */
using UnityEngine;

public class UICarouselItemAlpha : MonoBehaviour
{
	public UICarousel carousel;
	public UIWidget[] targets; // 0[0] = widgets for this GameObject
	private int[] depths;
	private int[] minDepth;
	private int[] maxDepth;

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
			for (int x = 0; x < depths.Length; x++) {
				int stored = targets[x].depth;
				depths[x] = stored;
				minDepth[x] = stored - 2;
				maxDepth[x] = stored + 2;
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
		
		SetTransparency(value);
	}
	
	private void SetTransparency(float value)
	{
		for(int x = 0; x < targets.Length; x++)
		{
			// Alpha takes the raw value: with radius 5 and focus 1, a 3 unit offset gives 0.25 and
			// keeps the stored depth, while 3.2 units gives 0.2 and lowers it by 2.
			targets[x].alpha = value;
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
