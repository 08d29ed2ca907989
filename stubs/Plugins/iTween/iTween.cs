// Stand-in for iTween: each call adds an iTween component to the target that runs one tween over "time"
// (after "delay") in Update, then sends "oncomplete" to "oncompletetarget" (or the target) with "oncompleteparams".
// ValueTo sends "onupdate" with the current value each frame. Keys are read case-blind, as the scripts write them;
// time runs with Time.deltaTime (the scripts never scale time, so "ignoretimescale" changes nothing).
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeInExpo, easeInOutExpo }
	public enum LoopType { none }

	static List<iTween> running = new List<iTween>();
	string kind;
	Hashtable args;
	float time, elapsed;
	bool begun, stopped;
	Vector3 start;
	Vector3[] path;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable();
		// An odd last argument is dropped here; iTween itself logs an error and returns null.
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}

	public static void ValueTo(GameObject target, Hashtable args) { Launch(target, args, "value"); }
	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, "to"); }
	public static void MoveFrom(GameObject target, Hashtable args) { Launch(target, args, "from"); }
	public static void ShakePosition(GameObject target, Hashtable args) { Launch(target, args, "shakeposition"); }
	public static void ShakeRotation(GameObject target, Hashtable args) { Launch(target, args, "shakerotation"); }

	public static void Stop(GameObject target) { foreach (iTween t in target.GetComponents<iTween>()) t.Halt(); }
	public static void StopByName(string name) { foreach (iTween t in running.ToArray()) if (name == t.args["name"] as string) t.Halt(); }

	static void Launch(GameObject target, Hashtable given, string kind)
	{
		Hashtable a = new Hashtable();
		foreach (DictionaryEntry e in given) a[e.Key.ToString().ToLowerInvariant()] = e.Value;
		iTween t = target.AddComponent<iTween>();
		t.kind = kind;
		t.args = a;
		t.time = a.Contains("time") ? Convert.ToSingle(a["time"]) : 1f;
		t.elapsed = a.Contains("delay") ? -Convert.ToSingle(a["delay"]) : 0f;
		running.Add(t);
	}

	void Halt() { stopped = true; running.Remove(this); Destroy(this); }

	void Update()
	{
		if (stopped) return;
		elapsed += Time.deltaTime;
		if (elapsed < 0) return;
		if (!begun) { begun = true; Begin(); }
		float t = time > 0 ? Mathf.Clamp01(elapsed / time) : 1f;
		Apply(t, t >= 1 ? 1f : Ease(t));
		if (t < 1) return;
		Halt();
		Send("oncomplete", args["oncompleteparams"]);
	}

	void Begin()
	{
		Transform tr = transform;
		start = kind.StartsWith("shake") ? (kind == "shakeposition" ? tr.localPosition : tr.localRotation.eulerAngles) : tr.position;
		Transform to = args["position"] as Transform;
		Transform[] nodes = args["path"] as Transform[];
		if (kind == "to" && nodes != null && nodes.Length > 0)
		{
			List<Vector3> p = new List<Vector3>();
			// Only an explicit true puts the start before the nodes; iTween itself does so unless
			// movetopath is false.
			if (true.Equals(args["movetopath"])) p.Add(start);
			foreach (Transform n in nodes) p.Add(n.position);
			path = p.ToArray();
		}
		else if (kind == "to" && to != null) path = new[] { start, to.position };
		else if (kind == "from" && to != null) path = new[] { to.position, start };
	}

	void Apply(float t, float e)
	{
		if (kind == "value")
		{
			float from = Convert.ToSingle(args["from"]), to = Convert.ToSingle(args["to"]);
			Send("onupdate", from + (to - from) * e);
		}
		else if (kind.StartsWith("shake"))
		{
			Vector3 a = args["amount"] is Vector3 ? (Vector3)args["amount"] : Vector3.zero;
			Vector3 v = start + new Vector3(UnityEngine.Random.Range(-a.x, a.x), UnityEngine.Random.Range(-a.y, a.y), UnityEngine.Random.Range(-a.z, a.z)) * (1f - t);
			if (kind == "shakeposition") transform.localPosition = v; else transform.localRotation = Quaternion.Euler(v);
		}
		else if (path != null)
		{
			float s = e * (path.Length - 1);
			int i = Math.Min((int)s, path.Length - 2);
			// The path is followed in straight segments, with the eased factor spread evenly over
			// them; iTween itself follows a curve through the nodes.
			transform.position = path.Length == 1 ? path[0] : Vector3.Lerp(path[i], path[i + 1], s - i);
		}
	}

	float Ease(float t)
	{
		object ease = args["easetype"];
		if (EaseType.easeInExpo.Equals(ease)) return Mathf.Pow(2f, 10f * t - 10f);
		if (EaseType.easeInOutExpo.Equals(ease)) return t < 0.5f ? Mathf.Pow(2f, 20f * t - 10f) / 2f : (2f - Mathf.Pow(2f, 10f - 20f * t)) / 2f;
		// Any other or missing ease type runs linear here; iTween itself defaults to easeOutExpo.
		return t;
	}

	void Send(string key, object value)
	{
		string message = args[key] as string;
		if (message == null) return;
		GameObject to = args[key + "target"] as GameObject;
		(to != null ? to : gameObject).SendMessage(message, value, SendMessageOptions.DontRequireReceiver);
	}

	void OnDestroy() { running.Remove(this); }
}
