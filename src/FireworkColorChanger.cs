/*
 * Runs a firework burst each time its object is enabled. It emits single particles and recolours
 * every child particle system on timers, stops both after durationTime, and then deactivates
 * itself three seconds later. Deactivating ends the coroutine, so the next SetActive(true) starts
 * a fresh cycle through OnEnable.
 */
using UnityEngine;
using System.Collections;

public class FireworkColorChanger : MonoBehaviour {
    public ParticleSystem PS;
    public float repeatTime = 1f;
    public float colorChangeTime = 0.7f;
    public float durationTime = 3f;

    private Color GetRandomColor {
        get {
            // Random opaque colour: each RGB channel is drawn from 0 to 1, and alpha is fixed at
            // 1.
            Color newColor = new Color(Random.Range(0f, 1f),
                                       Random.Range(0f, 1f),
                                       Random.Range(0f, 1f), 1f);
            return newColor;
        }
    }

    private void OnEnable() {

        StartCoroutine(DoEffect(durationTime));
    }

    public IEnumerator DoEffect(float duration) {
        if (gameObject.activeSelf) {
            gameObject.SetActive(true);
        }
        // Both timers first fire after 0.1 seconds and then repeat at their own rates; with the
        // defaults that is one particle per second and a new colour every 0.7 seconds.
        EmitRepeat(0.1f, repeatTime);
        ColorChangeRepeat(0.1f, colorChangeTime);
        yield return new WaitForSeconds(duration);
        PS.enableEmission = false;
        // Stops both InvokeRepeating timers, since the Emit calls are manual and are not affected
        // by enableEmission.
        CancelInvoke();
        // Gives particles already emitted time to finish before the object is hidden.
        yield return new WaitForSeconds(3f);
        gameObject.SetActive(false);
    }

    public void SetActive(bool trueOrFalse) {
        gameObject.SetActive(trueOrFalse);
    }

    private void EmitNow() {
        PS.Emit(1);
    }

    private void EmitRepeat(float delay, float rate) {
        InvokeRepeating("EmitNow", delay, rate);
    }

    private void ColorChangeRepeat(float delay, float rate) {
        InvokeRepeating("ColorChange", delay, rate);
    }

    private void ColorChange() {
        Color color = GetRandomColor;
        // Searches this object and its active children, so every system found takes the same
        // colour.
        ParticleSystem[] components = transform.GetComponentsInChildren<ParticleSystem>();
		for (int i = 0; i < components.Length; ++i) {
            ParticleSystem part = components[i];
			part.startColor = color;
		}
    }
}
