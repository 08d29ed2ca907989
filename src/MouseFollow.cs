/*
 * Each frame moves this object to where the mouse ray meets the z = 0 plane. If a
 * ParticleAttractor is attached, the scroll wheel changes its power and the value is shown in the
 * text.
 */
using UnityEngine;

public class MouseFollow : MonoBehaviour {
	public GUIText text;


	// Use this for initialization
	void Start () {	
	}
	
	// Update is called once per frame
	void Update () {
		Plane plane = new Plane(Vector3.forward, Vector3.zero);

		Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
		float rayDistance;
		// Raycast fails when the ray runs parallel to the plane, and the position then stays
		// unchanged.
		if (plane.Raycast (ray, out rayDistance)) {
			transform.position = ray.GetPoint(rayDistance);
		}
		
		ParticleAttractor attractor = GetComponent<ParticleAttractor>();
		if ( attractor ){
			// For example, a scroll of 0.1 at a deltaTime of 0.02 adds 1.2.
			attractor.power += Input.GetAxis ("Mouse ScrollWheel") * 600 * Time.deltaTime;
			attractor.power = Mathf.Clamp(attractor.power, 0, attractor.maxPower);
			text.text = attractor.power.ToString();
		}

	}
}
