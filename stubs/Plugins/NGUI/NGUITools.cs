// Stands in for NGUI (2.x UI kit): NGUITools and NGUIMath, the helpers the game's scripts call.
using UnityEngine;

public static class NGUITools
{
	public static GameObject AddChild(GameObject parent) { return Attach(parent, new GameObject()); }

	public static GameObject AddChild(GameObject parent, GameObject prefab) { return Attach(parent, (GameObject)Object.Instantiate(prefab)); }

	public static T AddChild<T>(GameObject parent) where T : Component
	{
		GameObject go = AddChild(parent);
		go.name = typeof(T).Name;
		return go.AddComponent<T>();
	}

	static GameObject Attach(GameObject parent, GameObject go)
	{
		if (parent != null)
		{
			Transform t = go.transform;
			t.parent = parent.transform;
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
			t.localScale = Vector3.one;
			go.layer = parent.layer;
		}
		return go;
	}

	// Takes the object out of its parent at once, so layouts done this frame no longer count it.
	public static void Destroy(Object obj)
	{
		if (obj == null) return;
		if (obj is GameObject) ((GameObject)obj).transform.parent = null;
		Object.Destroy(obj);
	}

	public static void SetActive(GameObject go, bool state) { if (go != null) go.SetActive(state); }

	public static void SetActiveSelf(GameObject go, bool state) { if (go != null) go.SetActive(state); }

	public static void SetLayer(GameObject go, int layer)
	{
		go.layer = layer;
		foreach (Transform child in go.transform) SetLayer(child.gameObject, layer);
	}

	public static T FindInParents<T>(GameObject go) where T : Component
	{
		for (Transform t = go != null ? go.transform : null; t != null; t = t.parent)
		{
			T comp = t.GetComponent<T>();
			if (comp != null) return comp;
		}
		return null;
	}

	public static GameObject GetRoot(GameObject go) { return go != null ? go.transform.root.gameObject : null; }

	// The object's path from its root, in quotes.
	public static string GetHierarchy(GameObject obj)
	{
		string path = obj.name;
		for (Transform t = obj.transform.parent; t != null; t = t.parent) path = t.name + "/" + path;
		return "\"" + path + "\"";
	}
}

public static class NGUIMath
{
	// Bounds of the widgets under t (itself included), in t's local space.
	public static Bounds CalculateRelativeWidgetBounds(Transform t)
	{
		UIWidget[] widgets = t.GetComponentsInChildren<UIWidget>();
		if (widgets.Length == 0) return new Bounds(Vector3.zero, Vector3.zero);
		Vector3 min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue), max = -min;
		foreach (UIWidget w in widgets)
		{
			Vector2 size = w.relativeSize, off = w.pivotOffset;
			for (int i = 0; i < 4; i++)
			{
				Vector3 corner = new Vector3(((i & 1) - off.x) * size.x, ((i >> 1) - off.y) * size.y, 0f);
				Vector3 p = t.InverseTransformPoint(w.transform.TransformPoint(corner));
				min = Vector3.Min(min, p);
				max = Vector3.Max(max, p);
			}
		}
		Bounds b = new Bounds();
		b.SetMinMax(min, max);
		return b;
	}
}
