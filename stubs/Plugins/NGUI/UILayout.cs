// Stands in for NGUI (2.x UI kit, as modified by the game): layout and input pieces UIGrid, UITable,
// UIRoot, UIStretch, UIAnchor, UIViewport, UICamera, UIDraggablePanel and SpringPanel.
using System.Collections.Generic;
using UnityEngine;

// Lays its children out in cells of cellWidth x cellHeight, maxPerLine to a line (0: one line),
// rightwards and downwards from its origin, by name if sorted; center puts the block's middle on
// the origin along the axes it names.
public class UIGrid : MonoBehaviour
{
	public enum Arrangement { Horizontal, Vertical }
	public enum Center { None, Horizontal, Vertical, Both }

	public Arrangement arrangement;
	public Center center;
	public int maxPerLine;
	public float cellWidth = 200f, cellHeight = 200f;
	public bool repositionNow, sorted, hideInactive = true;

	void Start() { Reposition(); }
	void Update() { if (repositionNow) { repositionNow = false; Reposition(); } }

	// The flag (false wherever the game passes it) changes nothing here: children are placed at once.
	public void Reposition(bool flag = false)
	{
		List<Transform> list = UITable.Children(transform, hideInactive, sorted);
		int x = 0, y = 0, widest = 0;
		foreach (Transform t in list)
		{
			float z = t.localPosition.z;
			t.localPosition = arrangement == Arrangement.Horizontal ? new Vector3(cellWidth * x, -cellHeight * y, z) : new Vector3(cellWidth * y, -cellHeight * x, z);
			widest = Mathf.Max(widest, x);
			if (++x >= maxPerLine && maxPerLine > 0) { x = 0; ++y; }
		}
		if (center == Center.None || list.Count == 0) return;
		int across = (x == 0 ? y : y + 1) - 1;
		float cols = arrangement == Arrangement.Horizontal ? widest : across, rows = arrangement == Arrangement.Horizontal ? across : widest;
		Vector3 shift = new Vector3(center != Center.Vertical ? -cols * cellWidth * 0.5f : 0f, center != Center.Horizontal ? rows * cellHeight * 0.5f : 0f, 0f);
		foreach (Transform t in list) t.localPosition += shift;
	}
}

// Lays its children out in rows of `columns` (0: one row), each cell as wide as its column's widest
// child and as high as its row's highest, plus padding on every side, down (or up) from its origin.
public class UITable : MonoBehaviour
{
	public enum Direction { Down, Up }

	public int columns;
	public Direction direction;
	public Vector2 padding;
	public bool sorted, hideInactive = true;
	List<Transform> mChildren = new List<Transform>();

	// The children of the last layout (looked up again while there are none).
	public List<Transform> children { get { if (mChildren.Count == 0) mChildren = Children(transform, hideInactive, sorted); return mChildren; } }

	internal static List<Transform> Children(Transform parent, bool activeOnly, bool byName)
	{
		List<Transform> list = new List<Transform>();
		foreach (Transform t in parent) if (!activeOnly || t.gameObject.activeSelf) list.Add(t);
		if (byName) list.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
		return list;
	}

	void Start() { Reposition(); }

	public void Reposition()
	{
		mChildren = Children(transform, hideInactive, sorted);
		int n = mChildren.Count, cols = columns > 0 ? columns : Mathf.Max(1, n);
		Vector3[] min = new Vector3[n], max = new Vector3[n];
		float[] w = new float[cols], h = new float[(n + cols - 1) / cols];
		for (int i = 0; i < n; i++)
		{
			Bounds b = NGUIMath.CalculateRelativeWidgetBounds(mChildren[i]);
			Vector3 s = mChildren[i].localScale;
			min[i] = new Vector3(b.min.x * s.x, b.min.y * s.y, 0f);
			max[i] = new Vector3(b.max.x * s.x, b.max.y * s.y, 0f);
			w[i % cols] = Mathf.Max(w[i % cols], max[i].x - min[i].x);
			h[i / cols] = Mathf.Max(h[i / cols], max[i].y - min[i].y);
		}
		float x = 0f, y = 0f;
		for (int i = 0; i < n; i++)
		{
			Transform t = mChildren[i];
			float py = direction == Direction.Down ? -y - padding.y - max[i].y : y + padding.y - min[i].y;
			t.localPosition = new Vector3(x + padding.x - min[i].x, py, t.localPosition.z);
			x += w[i % cols] + padding.x * 2f;
			if ((i + 1) % cols == 0) { x = 0f; y += h[i / cols] + padding.y * 2f; }
		}
	}
}

// Scales its object so that manualHeight units fill the screen's height (2 units high, what an
// orthographic camera of size 1 shows).
public class UIRoot : MonoBehaviour
{
	public int manualHeight = 720;

	void Update() { if (manualHeight > 0) transform.localScale = Vector3.one * (2f / manualHeight); }
}

// Scales its object to widgetContainer's size (the screen's when none), less pixelOffsets on each side.
public class UIStretch : MonoBehaviour
{
	public enum Style { None, Horizontal, Vertical, Both }

	[System.Serializable]
	public class Offsets { public int left, right, top, bottom; }

	public Camera uiCamera;
	public UIWidget widgetContainer;
	public Style style;
	public Offsets pixelOffsets = new Offsets();

	void Update()
	{
		if (style == Style.None) return;
		Vector3 size;
		if (widgetContainer != null) size = Vector3.Scale(widgetContainer.relativeSize, widgetContainer.transform.localScale);
		else
		{
			UIRoot root = NGUITools.FindInParents<UIRoot>(gameObject);
			float k = root != null && Screen.height > 0 ? (float)root.manualHeight / Screen.height : 1f;
			size = new Vector3(Screen.width * k, Screen.height * k, 1f);
		}
		Vector3 s = transform.localScale;
		if (style != Style.Vertical) s.x = size.x - pixelOffsets.left - pixelOffsets.right;
		if (style != Style.Horizontal) s.y = size.y - pixelOffsets.top - pixelOffsets.bottom;
		transform.localScale = s;
	}
}

// Puts its object where transformObject (or else widgetContainer) is, each frame.
public class UIAnchor : MonoBehaviour
{
	public Transform transformObject;
	public UIWidget widgetContainer;

	void Update() { InactiveInitialize(); }

	// Places it now, also while its object is inactive.
	public void InactiveInitialize()
	{
		Transform target = transformObject != null ? transformObject : widgetContainer != null ? widgetContainer.transform : null;
		if (target != null) transform.position = target.position;
	}
}

// The part of the screen between topLeft and bottomRight, as seen by sourceCamera; fullSize is the
// camera size for the full width. The game's subclass does the work.
public class UIViewport : MonoBehaviour
{
	public Camera sourceCamera;
	public Transform topLeft, bottomRight;
	public float fullSize = 1f;
}

// What the last touch hit and where it was.
public class UICamera : MonoBehaviour
{
	public static RaycastHit lastHit;
	public static Vector2 lastTouchPosition;
}

// A panel whose content scrolls along the axes scale names.
public class UIDraggablePanel : IgnoreTimeScale
{
	public Vector3 scale = new Vector3(1f, 0f, 0f);
	public float momentumAmount = 35f;
	public Vector3 currentMomentum;

	public UIPanel panel { get { return GetComponent<UIPanel>(); } }

	// Scrolls so the content's top left meets the clipped area's top left.
	public void ResetPosition()
	{
		UIPanel p = panel;
		if (p == null) return;
		Bounds b = NGUIMath.CalculateRelativeWidgetBounds(transform);
		Vector4 c = p.clipRange;
		SpringPanel.Shift(p.transform, new Vector3(scale.x != 0f ? c.x - c.z * 0.5f - b.min.x : 0f, scale.y != 0f ? c.y + c.w * 0.5f - b.max.y : 0f, 0f));
		currentMomentum = Vector3.zero;
	}
}

// Springs its panel to target (strength: share of the gap closed per second, as a spring does).
public class SpringPanel : IgnoreTimeScale
{
	public Vector3 target;
	public float strength = 10f;

	void Update()
	{
		Vector3 before = transform.localPosition;
		Vector3 after = Vector3.Lerp(before, target, 1f - Mathf.Exp(-strength * UpdateRealTimeDelta()));
		if ((after - target).magnitude < 0.01f) { after = target; enabled = false; }
		Shift(transform, after - before);
	}

	// Moves the panel by d and its clipped area back by d, so the area stays where it is on screen.
	internal static void Shift(Transform t, Vector3 d)
	{
		t.localPosition += d;
		UIPanel p = t.GetComponent<UIPanel>();
		if (p != null) p.clipRange = new Vector4(p.clipRange.x - d.x, p.clipRange.y - d.y, p.clipRange.z, p.clipRange.w);
	}

	public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPanel sp = go.GetComponent<SpringPanel>();
		if (sp == null) sp = go.AddComponent<SpringPanel>();
		sp.target = pos;
		sp.strength = strength;
		sp.enabled = true;
		return sp;
	}
}
