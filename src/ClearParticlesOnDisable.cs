/*
 * Clears the particle system each time the object is enabled, so particles from its last showing
 * don't reappear.
 */
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class ClearParticlesOnDisable : MonoBehaviour
{
	private ParticleSystem particles;
	
	// Use this for initialization
	void Awake ()
	{
		particles = GetComponent<ParticleSystem>();
	}
	
	void OnEnable()
	{
		particles.Clear();
	}
	
	// Update is called once per frame
	void Update ()
	{	
	}
}
