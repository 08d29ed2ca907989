// Stand-in for UnityEngine.Transform: the hierarchy (parent, children, paths) and local/world position, rotation and scale.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform parentT;
		internal List<Transform> children = new List<Transform>();
		Vector3 pos, scale = Vector3.one;
		Quaternion rot = Quaternion.identity;
		public bool hasChanged = true;

		public Vector3 localPosition { get { return pos; } set { pos = value; hasChanged = true; } }
		public Quaternion localRotation { get { return rot; } set { rot = value; hasChanged = true; } }
		public Vector3 localScale { get { return scale; } set { scale = value; hasChanged = true; } }

		public Vector3 position
		{
			get { return parentT == null ? pos : parentT.TransformPoint(pos); }
			set { localPosition = parentT == null ? value : parentT.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return parentT == null ? rot : parentT.rotation * rot; }
			set { localRotation = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
		}
		public Vector3 lossyScale { get { return parentT == null ? scale : Vector3.Scale(parentT.lossyScale, scale); } }

		static float Div(float a, float b) { return b == 0 ? 0 : a / b; }
		static Vector3 Div(Vector3 a, Vector3 b) { return new Vector3(Div(a.x, b.x), Div(a.y, b.y), Div(a.z, b.z)); }

		public Vector3 TransformPoint(Vector3 p)
		{
			p = pos + rot * Vector3.Scale(scale, p);
			return parentT == null ? p : parentT.TransformPoint(p);
		}
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			if (parentT != null) p = parentT.InverseTransformPoint(p);
			return Div(Quaternion.Inverse(rot) * (p - pos), scale);
		}

		// Both move in the object's own space.
		public void Translate(float x, float y, float z) { position = position + rotation * new Vector3(x, y, z); }
		public void Rotate(float x, float y, float z) { localRotation = rot * Quaternion.Euler(x, y, z); }

		// A new parent keeps the world position, rotation and scale.
		public Transform parent
		{
			get { return parentT; }
			set
			{
				if (value == parentT) return;
				Vector3 wp = position, ws = lossyScale;
				Quaternion wr = rotation;
				if (parentT != null) parentT.children.Remove(this);
				parentT = value;
				if (value != null) value.children.Add(this);
				position = wp;
				rotation = wr;
				localScale = value == null ? ws : Div(ws, value.lossyScale);
				go.Refresh();
			}
		}

		public Transform root { get { return parentT == null ? this : parentT.root; } }
		public int childCount { get { return children.Count; } }
		public int GetChildCount() { return children.Count; }
		public Transform GetChild(int index) { return children[index]; }
		/// <summary>
		/// Enumerates a copy of the children, so reparenting inside a foreach skips none, unlike
		/// Unity, whose enumerator reads the live child list by index.
		/// </summary>
		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

		public Transform FindChild(string name) { return Find(name); }
		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				Transform next = null;
				foreach (Transform c in t.children) if (c.name == part) { next = c; break; }
				if ((t = next) == null) return null;
			}
			return t;
		}
	}
}
