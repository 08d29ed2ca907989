/*
 * Moves this object with iTween toward a target Transform or along a path of Transforms, starting
 * on enable when onEnable is set. Each enable records the local position and stops running tweens.
 * Each disable snaps back to that position, so the move replays from the same start.
 */
using UnityEngine;
using System.Collections;

public class iTweenMoveTo : MonoBehaviour
{
	public string name = "MoveTo";
	public float time = 1.0f;
	public iTween.EaseType easeType = iTween.EaseType.linear;
	public Transform position;
	public Transform[] path;
	public bool moveToPath;
	public bool orientToPath;
	public float delay = 0;
	public iTween.LoopType loopType = iTween.LoopType.none;
	public bool ignoreTimeScale = true;
	public bool onEnable = true;
	
	Vector3 startingPosition = Vector3.zero;
	
	public void OnEnable()
	{
		startingPosition = transform.localPosition;
		StopItween();
		if (onEnable)
		{
			MoveTo();
		}
	}

	public void OnDisable() {
		transform.localPosition = startingPosition;
		StopItween();
	}

	public void StopItween() {
		iTween.Stop(gameObject);
	}

	public void MoveTo() {
		Hashtable args = new Hashtable();
		args.Add("name", name);
		if (position != null)
		{
			args.Add("position", position);
		}
		if (path != null && path.Length > 0)
		{
			args.Add("path", path);
		}
		// Returns before calling iTween when neither a position nor a non-empty path is set; when
		// both are given, both keys are passed.
		if (position == null && (path == null || path.Length <= 0)) return;
		args.Add("movetopath", moveToPath);
		args.Add("orienttopath", orientToPath);
		args.Add("time", time);
		args.Add("delay", delay);
		args.Add("easetype", easeType);
		args.Add("looptype", loopType);
		args.Add("ignoretimescale", ignoreTimeScale);
		iTween.MoveTo(gameObject, args);
	}
}
