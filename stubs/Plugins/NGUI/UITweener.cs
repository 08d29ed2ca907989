// Stands in for NGUI (2.x UI kit): IgnoreTimeScale, the tweens (UITweener, TweenPosition, TweenAlpha,
// TweenScale, TweenColor, TweenRotation, TweenTransform) and AnimationOrTween.Direction.
// A tween runs in Update from `from` to `to` over duration after delay, then switches itself off and
// sends callWhenFinished to eventReceiver.
using UnityEngine;

namespace AnimationOrTween
{
	public enum Direction { Reverse = -1, Toggle = 0, Forward = 1 }
}

public class IgnoreTimeScale : MonoBehaviour
{
	float mLast = -1f;

	// Seconds since the last call, whatever Time.timeScale is; 0 on the first call after enabling.
	protected float UpdateRealTimeDelta()
	{
		float now = Time.realtimeSinceStartup, d = mLast < 0f ? 0f : Mathf.Max(0f, now - mLast);
		mLast = now;
		return d;
	}

	protected virtual void OnEnable() { mLast = -1f; }
}

public abstract class UITweener : IgnoreTimeScale
{
	public enum Method { Linear, EaseIn, EaseOut, EaseInOut }
	public enum Style { Once, Loop, PingPong }

	public Method method;
	public Style style;
	public bool ignoreTimeScale = true;
	public float delay, duration = 1f;
	public GameObject eventReceiver;
	public string callWhenFinished = "";
	bool mStarted;
	float mStartTime, mFactor, mDir = 1f;

	// Change of the tween's factor per second; negative while it plays in reverse.
	public float amountPerDelta { get { return (duration > 0f ? 1f / duration : 1000f) * mDir; } }

	void Update()
	{
		float delta = ignoreTimeScale ? UpdateRealTimeDelta() : Time.deltaTime;
		float time = ignoreTimeScale ? Time.realtimeSinceStartup : Time.time;
		if (!mStarted) { mStarted = true; mStartTime = time + delay; }
		if (time < mStartTime) return;
		mFactor += amountPerDelta * delta;
		if (style == Style.Loop) mFactor -= Mathf.Floor(mFactor);
		else if (style == Style.PingPong && (mFactor > 1f || mFactor < 0f))
		{
			mFactor = mFactor > 1f ? 2f - mFactor : -mFactor;
			mDir = -mDir;
		}
		bool done = style == Style.Once && (mDir > 0f ? mFactor >= 1f : mFactor <= 0f);
		mFactor = Mathf.Clamp01(mFactor);
		Sample(mFactor, done);
		if (!done) return;
		enabled = false;
		if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
			eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
	}

	void Sample(float factor, bool isFinished)
	{
		float v = factor;
		if (method == Method.EaseIn) v = 1f - Mathf.Sin(0.5f * Mathf.PI * (1f - v));
		else if (method == Method.EaseOut) v = Mathf.Sin(0.5f * Mathf.PI * v);
		else if (method == Method.EaseInOut) v -= Mathf.Sin(v * 2f * Mathf.PI) / (2f * Mathf.PI);
		OnUpdate(v, isFinished);
	}

	protected abstract void OnUpdate(float factor, bool isFinished);

	// Plays on from where it is, towards `to` (forward) or `from`.
	public void Play(bool forward)
	{
		mDir = forward ? 1f : -1f;
		enabled = true;
	}

	// Back to the start of the current direction; the delay counts again.
	public void Reset()
	{
		mStarted = false;
		mFactor = mDir < 0f ? 1f : 0f;
		Sample(mFactor, false);
	}

	// The tween of type T on go (added if missing), set to play once forward from the start.
	protected static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T comp = go.GetComponent<T>();
		if (comp == null) comp = go.AddComponent<T>();
		comp.mStarted = false;
		comp.mFactor = 0f;
		comp.mDir = 1f;
		comp.duration = duration;
		comp.style = Style.Once;
		comp.eventReceiver = null;
		comp.callWhenFinished = "";
		comp.enabled = true;
		return comp;
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;

	protected override void OnUpdate(float f, bool isFinished) { transform.localPosition = from * (1f - f) + to * f; }

	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
	{
		TweenPosition comp = Begin<TweenPosition>(go, duration);
		comp.from = comp.transform.localPosition;
		comp.to = pos;
		return comp;
	}
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one, to = Vector3.one;

	protected override void OnUpdate(float f, bool isFinished) { transform.localScale = from * (1f - f) + to * f; }

	public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
	{
		TweenScale comp = Begin<TweenScale>(go, duration);
		comp.from = comp.transform.localScale;
		comp.to = scale;
		return comp;
	}
}

public class TweenRotation : UITweener
{
	public Vector3 from, to;	// Euler angles

	protected override void OnUpdate(float f, bool isFinished)
	{
		transform.localRotation = Quaternion.Slerp(Quaternion.Euler(from), Quaternion.Euler(to), f);
	}
}

// Tweens the alpha of the panel on its object, or else of the first widget in its tree.
public class TweenAlpha : UITweener
{
	public float from = 1f, to = 1f;

	float Alpha
	{
		get
		{
			UIPanel p = GetComponent<UIPanel>();
			UIWidget w = p != null ? null : GetComponentInChildren<UIWidget>();
			return p != null ? p.alpha : w != null ? w.alpha : 1f;
		}
		set
		{
			UIPanel p = GetComponent<UIPanel>();
			UIWidget w = p != null ? null : GetComponentInChildren<UIWidget>();
			if (p != null) p.alpha = value;
			else if (w != null) w.alpha = value;
		}
	}

	protected override void OnUpdate(float f, bool isFinished) { Alpha = from + (to - from) * f; }

	public static TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		TweenAlpha comp = Begin<TweenAlpha>(go, duration);
		comp.from = comp.Alpha;
		comp.to = alpha;
		return comp;
	}
}

// Tweens the colour of the first widget in its tree.
public class TweenColor : UITweener
{
	public Color from = Color.white, to = Color.white;

	protected override void OnUpdate(float f, bool isFinished)
	{
		UIWidget w = GetComponentInChildren<UIWidget>();
		if (w != null) w.color = Color.Lerp(from, to, f);
	}
}

// Moves, turns and scales its object from `from` (or where it stood) to `to`.
public class TweenTransform : UITweener
{
	public Transform from, to;
	bool mHasStart;
	Vector3 mPos, mScale;
	Quaternion mRot;

	protected override void OnUpdate(float f, bool isFinished)
	{
		if (to == null) return;
		Transform t = transform;
		if (!mHasStart) { mHasStart = true; mPos = t.position; mRot = t.rotation; mScale = t.localScale; }
		t.position = (from != null ? from.position : mPos) * (1f - f) + to.position * f;
		t.rotation = Quaternion.Slerp(from != null ? from.rotation : mRot, to.rotation, f);
		t.localScale = (from != null ? from.localScale : mScale) * (1f - f) + to.localScale * f;
	}

	public static TweenTransform Begin(GameObject go, float duration, Transform to)
	{
		TweenTransform comp = Begin<TweenTransform>(go, duration);
		comp.from = null;
		comp.to = to;
		comp.mHasStart = false;
		return comp;
	}
}
