// Stand-in for GoKit (Go, GoTween, GoTweenChain, GoTweenConfig, GoSpline): tweens of a target's named
// properties, run each frame by a hidden Go MonoBehaviour, that reach their end values and then call onComplete.
// Every ease runs linear (GoEaseType holds only the value the scripts reach).
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public enum GoEaseType { Linear }

public class Go : MonoBehaviour
{
	static Go instance;
	static List<AbstractGoTween> tweens = new List<AbstractGoTween>();

	internal static void add(AbstractGoTween t)
	{
		if (!instance)
		{
			tweens.Clear();
			GameObject go = new GameObject("GoKit");
			DontDestroyOnLoad(go);
			instance = go.AddComponent<Go>();
		}
		if (!tweens.Contains(t)) tweens.Add(t);
	}
	internal static void remove(AbstractGoTween t) { tweens.Remove(t); }

	public static GoTween to(object target, float duration, GoTweenConfig config)
	{
		GoTween t = new GoTween(target, duration, config);
		t.play();
		return t;
	}

	public static void killAllTweensWithTarget(object target) { tweens.RemoveAll(t => t is GoTween && ((GoTween)t).target == target); }

	void Update()
	{
		foreach (AbstractGoTween t in tweens.ToArray())
			if (tweens.Contains(t) && t.update(Time.deltaTime) && t.autoRemoveOnComplete) tweens.Remove(t);
	}
}

public abstract class AbstractGoTween
{
	public bool autoRemoveOnComplete = true;
	protected bool done;
	public void play() { Go.add(this); }
	public void destroy() { Go.remove(this); }
	// Advances the tween by dt seconds; true once it has finished.
	internal abstract bool update(float dt);
}

/// <summary>
/// Plays once and forward only. GoKit's tweens can also loop, reverse and pause, but this class has
/// no members for any of these.
/// </summary>
public class GoTween : AbstractGoTween
{
	internal object target;
	float duration, elapsed;
	GoTweenConfig config;
	List<Action<float>> setters;

	public GoTween(object target, float duration, GoTweenConfig config)
	{
		this.target = target;
		this.duration = duration;
		this.config = config;
		elapsed = -config.delay;
	}

	internal override bool update(float dt)
	{
		if (done) return true;
		elapsed += dt;
		if (elapsed < 0) return false;
		if (setters == null)
		{
			setters = config.props.ConvertAll(p => p(target));
			if (config.begin != null) config.begin(this);
		}
		float t = duration > 0 ? Mathf.Clamp01(elapsed / duration) : 1f;
		foreach (Action<float> set in setters) set(t);
		if (config.update != null) config.update(this);
		if (t < 1) return false;
		done = true;
		if (config.complete != null) config.complete(this);
		return true;
	}
}

public class GoTweenChain : AbstractGoTween
{
	List<GoTween> items = new List<GoTween>();
	int index;
	Action<AbstractGoTween> onComplete;

	public void append(GoTween tween) { items.Add(tween); }
	public void setOnCompleteHandler(Action<AbstractGoTween> handler) { onComplete = handler; }

	internal override bool update(float dt)
	{
		if (done) return true;
		for (; index < items.Count && items[index].update(dt); dt = 0) index++;
		if (index < items.Count) return false;
		done = true;
		if (onComplete != null) onComplete(this);
		return true;
	}
}

public class GoTweenConfig
{
	// Each entry reads the target's start value when its tween begins and gives the setter for progress 0..1.
	internal List<Func<object, Action<float>>> props = new List<Func<object, Action<float>>>();
	internal float delay;
	internal Action<AbstractGoTween> begin, update, complete;

	public GoTweenConfig floatProp(string name, float end)
	{
		props.Add(target =>
		{
			PropertyInfo p = target.GetType().GetProperty(name);
			float from = (float)p.GetValue(target, null);
			return t => p.SetValue(target, from + (end - from) * t, null);
		});
		return this;
	}

	public GoTweenConfig positionPath(GoSpline path, bool relative)
	{
		props.Add(target =>
		{
			Transform tr = (Transform)target;
			Vector3 offset = relative ? tr.position : Vector3.zero;
			return t => tr.position = offset + path.getPoint(t);
		});
		return this;
	}

	public GoTweenConfig setEaseType(GoEaseType easeType) { return this; }
	public GoTweenConfig setDelay(float seconds) { delay = seconds; return this; }
	public GoTweenConfig onBegin(Action<AbstractGoTween> handler) { begin = handler; return this; }
	public GoTweenConfig onUpdate(Action<AbstractGoTween> handler) { update = handler; return this; }
	public GoTweenConfig onComplete(Action<AbstractGoTween> handler) { complete = handler; return this; }
}

public class GoSpline
{
	Vector3[] nodes;
	bool straight;

	public GoSpline(Vector3[] nodes, bool useStraightLines)
	{
		this.nodes = nodes;
		straight = useStraightLines;
	}

	// The point at progress t of the whole path: a Catmull-Rom curve through the nodes (or straight segments).
	internal Vector3 getPoint(float t)
	{
		int n = nodes.Length;
		if (n < 2) return nodes[0];
		float s = t * (n - 1);
		int i = Math.Min((int)s, n - 2);
		float u = s - i;
		Vector3 p0 = nodes[Math.Max(i - 1, 0)], p1 = nodes[i], p2 = nodes[i + 1], p3 = nodes[Math.Min(i + 2, n - 1)];
		if (straight) return Vector3.Lerp(p1, p2, u);
		return 0.5f * (2f * p1 + (p2 - p0) * u + (2f * p0 - 5f * p1 + 4f * p2 - p3) * (u * u) + (3f * p1 - p0 - 3f * p2 + p3) * (u * u * u));
	}
}
