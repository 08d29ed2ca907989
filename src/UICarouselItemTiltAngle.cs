/*
 * Turns rotationalTarget about Y in proportion to the item's sideways offset from its parent
 * divided by the carousel radius; tilt 30, radius 5 and an offset of 2.5 give -15 degrees.
 */
using UnityEngine;

public class UICarouselItemTiltAngle : MonoBehaviour
{
	public UICarousel carousel;
	public Transform rotationalTarget;
	public Camera cam;
	public float tiltAngle = 30f;
	public float damping = 60f;
	
	void Start ()
	{
		if(null == carousel)
		    carousel = NGUITools.FindInParents<UICarousel>(this.gameObject);
	}

	void FixedUpdate () 
	{
		CalculateRotation();
	}	

	private void CalculateRotation()
	{
		float radialDistance = carousel.radius;
		float distFromItemToTarget = this.transform.parent.position.x - this.transform.position.x;
		float relAngle = distFromItemToTarget / radialDistance;
		rotationalTarget.localRotation = Quaternion.Euler(new Vector3(0, -tiltAngle * relAngle, 0));	
	}
}
