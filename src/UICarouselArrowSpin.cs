/*
 * An arrow button whose NGUI click steps the carousel one stop, clockwise or counter-clockwise as
 * isCounterClockWise selects.
 */
using UnityEngine;

public class UICarouselArrowSpin : MonoBehaviour
{
	public UICarousel carousel;
	public HingeJoint hinge;
	public bool isCounterClockWise;
	public float mForce = 100f;
	public float mTargetVelocity = 90f;
	
	public void OnClick()
	{
		StepHinge();
	}
	
	
	private void StepHinge()
	{
		if(!isCounterClockWise)
			carousel.StepOnceCW();
		else
			carousel.StepOnceCCW();
	}
}
