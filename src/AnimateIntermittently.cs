/*
 * Plays the attached legacy Animation every intermittentTime seconds, with the first play
 * intermittentTime seconds after Start.
 */
using UnityEngine;

public class AnimateIntermittently : MonoBehaviour
{
	public float startDelay = 5;
	public float intermittentTime = 5;
	
	// Use this for initialization
	void Start ()
	{
		InvokeRepeating("playAnimation", intermittentTime, intermittentTime);
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	private void playAnimation()
	{
		animation.Play();			
	}
}
