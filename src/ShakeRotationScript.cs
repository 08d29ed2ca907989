/*
 * Shakes this object's rotation, position or both with iTween each time it is enabled, using
 * shakeValue as the amount for both kinds of shake. OnEnable defers Shake1 through Invoke, and
 * Shake1 calls Shake with the inspector values. Shake builds a fresh iTween parameter table for
 * each enabled kind, sharing the start delay, duration and loop type. When the position shake
 * completes, iTween calls resetShakePosition on shakeTarget, which puts the local position back to
 * resetCoordinates.
 */
using UnityEngine;
using System.Collections;

public class ShakeRotationScript : MonoBehaviour {
	
	public GameObject shakeTarget;
	public Vector3 shakeValue;
	public Vector3 resetCoordinates;
	public float startDelay = 1.0f;
	public float ShakeDuration = 1.0f;
	public bool shakePosition = false;
	public bool shakeRotate = false;
    public iTween.LoopType loopType;
	
	Hashtable rotationParam;
	Hashtable positionParam;
		
	void Start () {
	}
	
	void Shake1()
	{
		Shake(shakeValue, shakeValue, ShakeDuration);
	}
	
	//Shakes the selected object on start.. pass the rotationAmount vector, and the positional offset
	public void Shake (Vector3 rotationMagnitude, Vector3 positionMagnitude, float duration) 
	{
		// Unity's overloaded bool check on the object itself; it stops a shake being queued on a
		// destroyed object.
		if (!gameObject) 
		{
			return;
		}
		
		if (shakeRotate) 
		{
			rotationParam = new Hashtable();
			rotationParam.Add("delay", startDelay);
			rotationParam.Add("time", duration);
			rotationParam.Add("amount", rotationMagnitude);
			rotationParam.Add("looptype", loopType);
			// Self space shakes around the object's own axes rather than world axes.
			rotationParam.Add("space", Space.Self);
			
			iTween.ShakeRotation(gameObject, rotationParam);
		}
		
		if (shakePosition) 
		{
			positionParam = new Hashtable();
			positionParam.Add("delay", startDelay);
			positionParam.Add("time", duration);
			positionParam.Add("looptype", loopType);
			positionParam.Add("amount", positionMagnitude);
			positionParam.Add("space", Space.Self);
			// iTween sends this message to the onCompleteTarget object, not necessarily to this
			// one.
			positionParam.Add("onComplete", "resetShakePosition");
			positionParam.Add("onCompleteTarget", shakeTarget);
			
			iTween.ShakePosition(gameObject, positionParam);
		}
	}
	
	public void OnEnable()
	{
		Invoke("Shake1", 0);
	}
	
	public void resetShakePosition()
	{
		transform.localPosition = resetCoordinates;
	}
}
