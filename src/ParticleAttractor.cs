/*
 * Each frame pulls the particles of every listed system toward this object. Each particle's
 * velocity is blended toward a fixed-speed vector aimed at the object, weighted by distance within
 * the radius and by power over maxPower.
 */
using UnityEngine;

public class ParticleAttractor : MonoBehaviour {
	public ParticleSystem[] systems;
	
	private float radius = 10.0f;
	public float power = 1.0f;
	public float maxPower = 100.0f;
	public float speed = 5.0f;
	
	// Use this for initialization
	void Start () {	
	}
	
	// Update is called once per frame
	void Update () {
		for(int i=0;i<systems.Length;i++){
			ParticleSystem system = systems[i];
			Transform parentTransform = system.transform;
			// The array is sized to the current particle count. GetParticles fills it and
			// SetParticles writes it all back.
			ParticleSystem.Particle[] particles = new ParticleSystem.Particle[system.particleCount];
			
			system.GetParticles(particles);
			
			for(int j=0;j<system.particleCount;j++){
				Vector3 particlePosition = particles[j].position;
				Debug.DrawLine(particlePosition, transform.position, new Color(1,.5f,.5f,0.25f));
				Vector3 difference = transform.position - particlePosition;

				// At distance 5 with radius 10, power 50 and maxPower 100, the weight is 0.5 × 0.5
				// = 0.25. Beyond the radius it turns negative, and Lerp clamps that to 0, leaving
				// the velocity unchanged.
				float currentPower = (1 - (difference.magnitude / radius)) * power/maxPower;
				
				difference.Normalize();
				particles[j].velocity = Vector3.Lerp( particles[j].velocity, difference * speed, currentPower * Time.deltaTime );
			}
			system.SetParticles(particles, particles.Length);
		}
	}
}
