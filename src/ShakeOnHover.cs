/*
 * Shakes this object's rotation and/or position through iTween when ShakeOnMouseOver is called,
 * using inspector values for delay, duration, magnitude and loop type. When a position shake
 * finishes, iTween calls resetShakePosition on shakeTarget to put the object back at
 * resetCoordinates.
 */
using UnityEngine;
using System.Collections;

/*	
	To use, attach directly to the object to shake (as “gameObject” is the target).
	Modify the properties in the shake method to animate.
*/


public class ShakeOnHover : MonoBehaviour
{
	/// <summary>
	/// Receives the position shake's completion message, so it needs a resetShakePosition method
	/// like the one on this component.
	/// </summary>
	public GameObject shakeTarget;

    public float startDelay = 1;
    public float ShakeDuration = 1;
	public Vector3 shakeValue;
	public Vector3 resetCoordinates;
	public bool shakePosition;
	public bool shakeRotate;

	public iTween.LoopType loopType;

	private Hashtable rotationParam;
	private Hashtable positionParam;
    
	private bool isStarted = false;

	// Use this for initialization
	void Start ()
	{
        
	}


    /// <summary>
    /// Starts one shake per ShakeOnMouseOver call: the flag is set there and cleared right after
    /// the shake starts; shakeValue drives both rotation and position.
    /// </summary>
    void Shake1()
    {
        
        if (isStarted)
        {
            Shake(shakeValue, shakeValue, ShakeDuration);

            isStarted = false;
        }
        if (isStarted == false)
        {
            return;
        }
    }
    
	public void Shake (Vector3 rotationMagnitude, Vector3 positionMagnitude, float duration)
	{
		if (shakeRotate) 
        {
			rotationParam = new Hashtable(){
				{"delay",startDelay},
				{"time",duration},
				{"amount", rotationMagnitude},
				{"looptype", loopType},
				{"space", Space.Self}
			};
            
			iTween.ShakeRotation (gameObject, rotationParam);
		}
        
        
		if (shakePosition) {
			positionParam = new Hashtable () {
                
				{"delay",startDelay },
				{"time",duration},
				{"looptype", loopType},
				{"amount", positionMagnitude},
				{"space", Space.Self},
                {"onComplete", "resetShakePosition"},
                {"onCompleteTarget", shakeTarget}
			};            
            iTween.ShakePosition (gameObject, positionParam);
		}
	}

	public void ShakeOnMouseOver()
	{
        isStarted = true;
        Shake1();
	}

	public void resetShakePosition()
	{
		// Moves the object this component is on to the fixed inspector coordinates.
		transform.localPosition = resetCoordinates;
	}


}
