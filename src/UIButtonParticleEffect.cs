/*
 * On click, plays or stops the given particle system, depending on the effect setting.
 */
using UnityEngine;

public class UIButtonParticleEffect : MonoBehaviour
{
	public enum PlayOrStop 
	{
		Play,
		Stop
	}
	
	public ParticleSystem particleSystem;
	public PlayOrStop effect;
	
	void OnClick ()
	{
			if (effect == PlayOrStop.Play){
				particleSystem.Play();
			}
			else{
				particleSystem.Stop();
			}
	}
}
