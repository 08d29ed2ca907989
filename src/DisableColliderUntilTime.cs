/*
 * Each enable sets the collider to inverse and, time seconds later, to the opposite; by default it
 * stays off for half a second and then turns on.
 */
using UnityEngine;

[RequireComponent(typeof(Collider))]
public class DisableColliderUntilTime: MonoBehaviour
{	
	private Collider objectCollider;
	public float time = 0.5f;
	
	//reverse effect: keep collider enabled until time specified
	[Tooltip("Keep Collider Enabled Until Time instead.")]
	public bool inverse = false;
	
	private void OnEnable()
	{		
		objectCollider = GetComponent<Collider> ();
		objectCollider.enabled = inverse;
		
		Invoke ("Enable", time);
	}
	
	private void Enable()
	{
		objectCollider.enabled = !inverse;
	}
}
