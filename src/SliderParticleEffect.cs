/*
 * Starts or stops an orb particle effect together with optional scale, alpha and colour tweens.
 * StartEffect resets each assigned tween and plays it forward alongside the particles. StopEffect
 * stops the particles and plays the tweens in reverse from their current state.
 */
using UnityEngine;

public class SliderParticleEffect : MonoBehaviour {
	
	public TweenAlpha energyOrbsAlpha;
	public TweenScale energyOrbsScale;
	public ParticleSystem energyOrbs;
	public TweenColor energyOrbsColor;
	public Transform minVisiblePoint;
	
	// Use this for initialization
	public void Start () {
	
	}
	
	// Update is called once per frame
	public void Update () {
	}
	
	public void StartEffect ()
	{
		this.PowerUpSliderEffect(true);	
	}
	
	public void StopEffect ()
	{
		this.PowerUpSliderEffect(false);
	}
	public void PowerUpSliderEffect ( bool trueFalse )
	{
		if ( trueFalse ){
			energyOrbs.Play();
			if ( energyOrbsScale ){
				// Resetting rewinds the tween, so every start plays from its beginning and not
				// from where a stop left it.
				energyOrbsScale.Reset();
				energyOrbsScale.Play(trueFalse);
			}
			if ( energyOrbsAlpha ){
				energyOrbsAlpha.Reset();
				energyOrbsAlpha.Play (trueFalse);
			}
			if (energyOrbsColor){
				energyOrbsColor.Reset();
				energyOrbsColor.Play(trueFalse);
			}
		} else {
			energyOrbs.Stop();
			if ( energyOrbsScale ){
				// No reset here, so the reverse play begins from wherever the forward tween had
				// reached.
				energyOrbsScale.Play(trueFalse);
			}
			if ( energyOrbsAlpha ){
				energyOrbsAlpha.Play (trueFalse);
			}
			if (energyOrbsColor){
				energyOrbsColor.Play(trueFalse);
			}
		}
	}
	
	private bool isMinVisible()
	{
		if (this.minVisiblePoint == null)
		{
			return true;
		}
		
		// The point counts as visible when it lies left of this object in world x, or when no
		// point is assigned.
		if (this.minVisiblePoint.position.x < this.transform.position.x)
		{
			return true;
		}
		return false;
		
	}
}
