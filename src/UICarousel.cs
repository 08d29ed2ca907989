/*
 * Arranges its children evenly in a ring and spins them through a physics HingeJoint that is
 * sprung to fixed stops, 360 divided by the child count apart. Reposition places the items. Update
 * and hinge presses start a spring toward the nearest stop as a spin slows, and the step methods
 * aim the spring one stop away. hasStepped is the shared guard: it is set when a target is chosen
 * and cleared when Update releases the spring. The last chosen stop is static, so it survives a
 * rebuild.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UICarousel : MonoBehaviour 
{	
	//private
	private const float PI = 3.14159f;
	/// <summary>
	/// While true, neither a release nor Update starts a new snap.
	/// </summary>
	private bool hasStepped;
	private bool isDragging;
	private List<Transform> list = new List<Transform>();
	
	//public
	public float widthPadding = 1f;
	public float radius = 1f;
	public bool autoRadius = true;	
	public float springCutOffVelocity = 2f;
	public float springSnapAtVelocity = 12f;
	public float nonDragSpringStrength = 60f; 
	public float hideAtZLandscape;
	public float hideAtZPortrait;	
	public HingeJoint hingeJoint;
	
	public bool repositionNow = false;

	public List<Transform> CarouselList { get { return list; } }
	public float ItemCount { get { return transform.childCount; } }
	public float StopAngle { get { return 360f/ItemCount; } }
	public float HingeAngle { get { return hingeJoint.transform.localRotation.eulerAngles.y; } }
	public int SpinDirection { get { return (int)Mathf.Sign(hingeJoint.rigidbody.angularVelocity.y); } }

	// Used to return the carousel back to its correct starting position
	public TweenRotation hingeTween;
	static float lastStopRotation = 0;
	
	void Awake()
	{
		// Set wether the stop angle if we have changed the orientation of the device
		if(hingeTween != null)
		{
			// Points the restore tween from the mirrored angle to the saved stop; a saved stop of
			// 45 runs from 135 to 45.
			hingeTween.from = new Vector3(0, Mathf.Abs(lastStopRotation - 180f), 0);
			hingeTween.to = new Vector3(0, lastStopRotation, 0);
		}
	}
	
	void Start () 
	{
		Reposition();
		UIEventListener.Get(hingeJoint.gameObject).onPress += OnHingePress;
	}

	public void OnHingePress(GameObject sender, bool isPressed)
	{
		isDragging = isPressed;
		// A release at or below snap speed, with no spring running, snaps at once; faster spins
		// are caught by Update as they slow.
		if(!isDragging && !hasStepped && !hingeJoint.useSpring && Mathf.Abs(hingeJoint.velocity) <= springSnapAtVelocity)
			SpringHingeAtPosition(GetClosestStop(HingeAngle), nonDragSpringStrength);
	}

	// Update is called once per frame
	void Update () 
	{
		if(list.Count > 0)
			HideZ();
		
		if(repositionNow)
		{
			repositionNow = false;
			Reposition();
		}
		
		if(!isDragging)
		{
			// turn off CLOSED HINGE jointspring
			if(hingeJoint.useSpring && Mathf.Abs(hingeJoint.velocity) <= springCutOffVelocity && Mathf.Abs(hingeJoint.velocity) > 0f ) // < means the collider isn't being hit, so max velocity possilbe away from collider
			{
				// A running spring that has slowed to within the cut-off, but not to zero, is
				// released so that the next slowdown can snap again.
				hasStepped = false;
				hingeJoint.useSpring = false;
			}
			else if(!hasStepped && !hingeJoint.useSpring && Mathf.Abs(hingeJoint.velocity) <= springSnapAtVelocity && Mathf.Abs(hingeJoint.velocity) > springCutOffVelocity)
			{
				// A free spin that slows into the range above the cut-off and up to the snap
				// speed, 2 to 12 by default, gets a spring three times the snap speed.
				SpringHingeAtPosition(GetClosestStop(HingeAngle), 3f * springSnapAtVelocity);
			}
		}
	}

	private void OnTweenComplete()
	{
		SpringHingeAtPosition(GetClosestStop(HingeAngle), nonDragSpringStrength);
	}
	
	public void Reposition()
	{
		//clear the list
		list.Clear();
		
		//copy the transforms
		for (int i = 0; i < transform.GetChildCount(); i++)
		{
			Transform trans = transform.GetChild(i);
			list.Add(trans);
		}

		// quit early if we have no children
		if(list.Count <= 0)
		{
			Debug.LogWarning("transform child count is 0 when trying to reposition carousel");
			return;
		}
		
		float stopAngle = (360f / list.Count);
		
		if(list[0].transform.GetComponent<BoxCollider>() == null)
			Debug.LogError("Couldnt find box collider");
		
		// Calcules the radius if 'autoRadius' is true		
		float perimter = transform.lossyScale.x * list[0].localScale.x * list.Count * (2f * widthPadding + list[0].transform.GetComponent<BoxCollider>().size.x);
		// Circumference is the count times the collider width plus padding on each side, scaled by
		// the world and child X scales; 8 items of width 2, padding 1 and scale 1 give 32, a
		// radius near 5.09.
		if (autoRadius) 
			radius = perimter / (2.0f * PI);
	
		for (int i = 0; i < list.Count; i++) // Reposition Carousel
		{
			list[i].localPosition = Vector3.zero;
			list[i].localRotation = Quaternion.Euler(0, -(stopAngle * i), 0);
			// Translate moves in the child's rotated local space, which pushes each item outward
			// along its own angle.
			list[i].Translate(0, 0, -radius);
		}

		hideAtZLandscape = radius / 2 - 0.100f;
	}
	
	private void HideZ()
	{
		// Checked only when the hinge transform reports a change; an item stays active only while
		// its world Z is below the carousel's Z by more than the layout's threshold.
		if(hingeJoint.transform.hasChanged){
			for (int x=0; x<list.Count; x++){
				if(UISavedLayoutsManager.currentLayoutType == UISavedLayoutType.Landscape) {
					NGUITools.SetActive(list[x].gameObject, list[x].position.z < this.gameObject.transform.position.z - hideAtZLandscape ? true : false);
				} else {
					NGUITools.SetActive(list[x].gameObject, list[x].position.z < this.gameObject.transform.position.z - hideAtZPortrait ? true : false);
				}
			}
		}
	}
	
	//SPRINGS

	// turns on spring setting position target to an angle
	public void SpringHingeAtPosition(float stopAngle, float springStrength)
	{
		hingeJoint.useSpring = true;
		JointSpring js = hingeJoint.spring;	
		js.targetPosition = stopAngle;
		js.spring = springStrength;
		hingeJoint.spring =  js;
		hasStepped = true;
	}
	
	// gets the closeset whole number angle of the hinger
	// 360 is the max we search for an angle
	private float GetClosestStop(float angle)
	{
		float stopOffset = StopAngle/2;
		float a = 0;
		// Returns the first stop whose halfway point to the next stop lies past the angle; with 45
		// degree stops, 100 gives 90, and 350 passes every stop and gives 360.
		for (; a < 360f; a+=StopAngle) {
	        if (a+stopOffset > angle) {
	            lastStopRotation = a;
				return a;
			}
		}
		lastStopRotation = a;
		return a;
	}

	public void StepOnceCW()
	{
		// Get closest angle
		float currentAngle = GetClosestStop(HingeAngle);
		// 360 counts as 0 here, so 350 with 45 degree stops targets 45.
		if(currentAngle >= 360f) currentAngle = 0f;
		
		// Add a stop angle
		currentAngle += StopAngle;

		// set Hinge stop position
		JointSpring js = hingeJoint.spring;
		js.targetPosition = currentAngle;
		js.spring = nonDragSpringStrength;
		hingeJoint.spring = js;
		
		// do the spring
		StartCoroutine(HingeJointSpringGo());
		
		// flag to block snaping
		hasStepped = true;
	}

	public void StepOnceCCW()
	{
		// Get closest angle
		float currentAngle = GetClosestStop(HingeAngle);
		// Counting down from 0 starts at 360, and a result of 0 also becomes 360; at 45 with 45
		// degree stops, the target is 360.
		if(currentAngle <= 0f) currentAngle = 360f;

		// Add a stop angle
		currentAngle -= StopAngle;
		if(currentAngle <= 0f) currentAngle = 360f;
		
		// set Hinge stop position
		JointSpring js = hingeJoint.spring;
		js.targetPosition = currentAngle;
		js.spring = nonDragSpringStrength;
		hingeJoint.spring = js;
		
		// do the spring
		StartCoroutine(HingeJointSpringGo());
		
		// flag to block snaping
		hasStepped = true;
	}
	
	private IEnumerator HingeJointSpringGo()
	{
		// The spring is switched on only at the end of the frame, after the new target has been
		// written.
		yield return new WaitForEndOfFrame();
		hingeJoint.useSpring = true;
	}
}
