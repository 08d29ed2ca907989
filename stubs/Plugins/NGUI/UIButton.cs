// Stands in for NGUI (2.x UI kit): the controls that take the OnClick/OnPress messages a touch sends
// to an object (UIEventListener, UIButtonColor, UIButton, UIButtonMessage, UIButtonActivate,
// UICheckbox, UISlider, UIInput). A disabled button's object takes no clicks.
using UnityEngine;

public class UIEventListener : MonoBehaviour
{
	public System.Action<GameObject> onClick;
	public System.Action<GameObject, bool> onPress;

	public static UIEventListener Get(GameObject go)
	{
		UIEventListener listener = go.GetComponent<UIEventListener>();
		return listener != null ? listener : go.AddComponent<UIEventListener>();
	}

	void OnClick() { if (onClick != null && !UIButton.Blocks(gameObject)) onClick(gameObject); }
	void OnPress(bool isPressed) { if (onPress != null && !UIButton.Blocks(gameObject)) onPress(gameObject, isPressed); }
}

// Tints the tween target's widget while pressed.
public class UIButtonColor : MonoBehaviour
{
	public GameObject tweenTarget;
	public Color hover = new Color(0.88f, 0.78f, 0.59f), pressed = new Color(0.72f, 0.64f, 0.48f);
	[SerializeField] Color mColor = Color.white;
	[SerializeField] bool mInit;

	// The colour the target shows when idle: the target widget's colour when first looked at.
	public Color defaultColor { get { Target(); return mColor; } set { Target(); mInit = true; mColor = value; } }

	protected UIWidget Target()
	{
		if (tweenTarget == null) tweenTarget = gameObject;
		UIWidget w = tweenTarget.GetComponent<UIWidget>();
		if (!mInit && w != null) { mInit = true; mColor = w.color; }
		return w;
	}

	void Start() { Target(); }

	public virtual void OnPress(bool isPressed)
	{
		UIWidget w = Target();
		if (enabled && w != null) w.color = isPressed ? pressed : defaultColor;
	}
}

public class UIButton : UIButtonColor
{
	public Color disabledColor = Color.grey;
	[SerializeField] bool mEnabled = true;

	// Switches the collider too, as a touch can't reach an object whose collider is off.
	public bool isEnabled
	{
		get { Collider c = collider; return c != null ? c.enabled : mEnabled; }
		set
		{
			mEnabled = value;
			Collider c = collider;
			if (c != null) c.enabled = value;
			UpdateColor(value);
		}
	}

	public void UpdateColor(bool shouldBeEnabled)
	{
		UIWidget w = Target();
		if (w != null) w.color = shouldBeEnabled ? defaultColor : disabledColor;
	}

	public override void OnPress(bool isPressed) { if (isEnabled) base.OnPress(isPressed); }

	internal static bool Blocks(GameObject go)
	{
		UIButton b = go.GetComponent<UIButton>();
		Collider c = go.collider;
		return b != null && !b.isEnabled || c != null && !c.enabled;
	}
}

// Sends functionName to target (its own object when none) on the message its trigger names;
// includeChildren sends it to the whole tree under the target.
public class UIButtonMessage : MonoBehaviour
{
	public enum Trigger { OnClick, OnMouseOver, OnMouseOut, OnPress, OnRelease, OnDoubleClick }

	public GameObject target;
	public string functionName = "";
	public Trigger trigger = Trigger.OnClick;
	public bool includeChildren;

	void OnClick() { if (trigger == Trigger.OnClick) Send(); }
	void OnDoubleClick() { if (trigger == Trigger.OnDoubleClick) Send(); }
	void OnHover(bool isOver) { if (trigger == (isOver ? Trigger.OnMouseOver : Trigger.OnMouseOut)) Send(); }
	void OnPress(bool isPressed) { if (trigger == (isPressed ? Trigger.OnPress : Trigger.OnRelease)) Send(); }

	void Send()
	{
		if (!enabled || string.IsNullOrEmpty(functionName) || UIButton.Blocks(gameObject)) return;
		GameObject go = target != null ? target : gameObject;
		if (includeChildren) go.BroadcastMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
		else go.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
	}
}

// A click sets target's active state to state.
public class UIButtonActivate : MonoBehaviour
{
	public GameObject target;
	public bool state = true;

	void OnClick() { if (enabled && target != null && !UIButton.Blocks(gameObject)) NGUITools.SetActive(target, state); }
}

// A click flips isChecked. Checking one of a radio group (same radioButtonRoot) unchecks the others;
// a checked radio button is only unchecked that way unless optionCanBeNone. A change calls
// onStateChange and sends functionName with the new state to eventReceiver (its own object when none).
public class UICheckbox : MonoBehaviour
{
	public bool startsChecked = true;
	public Transform radioButtonRoot;
	public bool optionCanBeNone;
	public GameObject eventReceiver;
	public string functionName = "OnActivate";
	public System.Action<bool> onStateChange;
	bool mChecked, mStarted;

	public bool isChecked
	{
		get { return mStarted ? mChecked : startsChecked; }
		set { if (radioButtonRoot == null || value || optionCanBeNone || !mStarted) Set(value); }
	}

	void Start()
	{
		mStarted = true;
		mChecked = !startsChecked;
		Set(startsChecked);
	}

	void OnClick() { if (enabled && !UIButton.Blocks(gameObject)) isChecked = !isChecked; }

	void Set(bool state)
	{
		if (!mStarted) { startsChecked = state; return; }
		if (mChecked == state) return;
		if (state && radioButtonRoot != null)
			foreach (UICheckbox cb in radioButtonRoot.GetComponentsInChildren<UICheckbox>(true))
				if (cb != this && cb.radioButtonRoot == radioButtonRoot) cb.Set(false);
		mChecked = state;
		if (onStateChange != null) onStateChange(state);
		GameObject go = eventReceiver != null ? eventReceiver : gameObject;
		if (!string.IsNullOrEmpty(functionName)) go.SendMessage(functionName, state, SendMessageOptions.DontRequireReceiver);
	}
}

public class UISlider : IgnoreTimeScale
{
	public enum Direction { Horizontal, Vertical }

	public Direction direction;
	public Vector2 fullSize;
	public System.Action<float> onValueChange;
	[SerializeField] float mValue = 1f;

	// 0..1; a change calls onValueChange.
	public float sliderValue
	{
		get { return mValue; }
		set
		{
			float v = Mathf.Clamp01(value);
			if (v == mValue) return;
			mValue = v;
			if (onValueChange != null) onValueChange(v);
		}
	}
}

public class UIInput : MonoBehaviour
{
	public UILabel label;
	public bool selected;
}
