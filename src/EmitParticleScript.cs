/*
 * Editor-only test hook: pressing U fires the particle system, either playing it with its children
 * or emitting particles for defaultEmissionTime seconds.
 */
using UnityEngine;
using System.Collections;

public class EmitParticleScript : MonoBehaviour {
	
	public bool playImmediately = false;
	
	[SerializeField] private ParticleSystem particleSystem;
	[SerializeField] private float defaultEmissionTime = 1.0f; // For use when particle system doesn't end on its own
	
	private void doEmission() {
		if (playImmediately)
			particleSystem.Play(true);
		else
		StartCoroutine(Emit(defaultEmissionTime));
	}

    /// <summary>
    /// Emits one particle per frame, so the count depends on frame rate: one second at 60 fps gives
    /// about 60.
    /// </summary>
    private IEnumerator Emit(float duration) {
        float endTime = Time.time + duration;
        while(Time.time < endTime) {
            particleSystem.Emit(1);
            yield return null;
        }
        yield return null;
    }
	
	// Update is called once per frame
	void Update () {
		if (Application.isEditor && Input.GetKeyUp(KeyCode.U)) doEmission();
	}
}
