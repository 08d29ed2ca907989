/*
 * Starts an iTween MoveFrom on this object each time it is enabled, animating from the position
 * Transform back to where the object sits, using the inspector's timing, easing and loop settings.
 * Disabling stops tweens by the configured name.
 */
using UnityEngine;
using System.Collections;

public class iTweenMoveFrom : MonoBehaviour
{
	public string name = "MoveFrom";
	public float time = 1.0f;
	public iTween.EaseType easeType = iTween.EaseType.linear;
	public Transform position;
	public bool orientToPath;
	public float delay = 0;
	public iTween.LoopType loopType = iTween.LoopType.none;
	public bool ignoreTimeScale = true;

	void OnEnable ()
	{
		Hashtable args = new Hashtable();
		args.Add("name", name);
		args.Add("position", position);
		args.Add("orienttopath", orientToPath);
		args.Add("time", time);
		args.Add("delay", delay);
		args.Add("easetype", easeType);
		args.Add("looptype", loopType);
		args.Add("ignoretimescale", ignoreTimeScale);
		iTween.MoveFrom(gameObject, args);
	}

	void OnDisable() {
		StopItween();
	}

	public void StopItween() {
		// Stops tweens by name rather than by object, so components sharing the same name value
		// are stopped too.
		iTween.StopByName(name);
	}
}
