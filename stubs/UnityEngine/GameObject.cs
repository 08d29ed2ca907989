// Stand-in for UnityEngine.GameObject: a named, tagged node with one Transform and its components; activation drives the components' lifecycle.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal List<Component> comps = new List<Component>();
		internal bool self = true, dying;
		Transform t;
		/// <summary>
		/// Any string is taken as a tag here, while Unity throws for a tag that is not defined in
		/// the project's tag list.
		/// </summary>
		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			t = new Transform();
			Add(t, false);
			PlayerLoop.objects.Add(this);
		}

		public Transform transform { get { return t; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return self; } }
		public bool activeInHierarchy { get { return self && (t.parentT == null || t.parentT.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			if (self == value) return;
			self = value;
			Refresh();
		}

		// Brings every behaviour of the subtree in line with the active state: Awake, OnEnable, OnDisable.
		internal void Refresh()
		{
			foreach (Component c in comps.ToArray()) if (c is Behaviour) ((Behaviour)c).Refresh();
			foreach (Transform ch in t.children.ToArray()) ch.gameObject.Refresh();
		}

		internal void Add(Component c, bool live)
		{
			c.go = this;
			comps.Add(c);
			if (c is Behaviour) PlayerLoop.behaviours.Add((Behaviour)c);
			if (live && c is Behaviour) ((Behaviour)c).Refresh();
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (Type rt in new[] { r.m_Type0, r.m_Type1, r.m_Type2 })
					if (rt != null && GetComponent(rt) == null) AddComponent(rt);
			Component c = (Component)Activator.CreateInstance(type, true);
			Add(c, true);
			return c;
		}

		public Component GetComponent(Type type) { foreach (Component c in comps) if (type.IsInstanceOfType(c)) return c; return null; }
		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public T[] GetComponents<T>() { return Cast<T>(comps.FindAll(typeof(T).IsInstanceOfType)); }
		public Component GetComponentInChildren(Type type) { List<Component> l = Collect(type, false, true); return l.Count > 0 ? l[0] : null; }
		public T GetComponentInChildren<T>() { return (T)(object)GetComponentInChildren(typeof(T)); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive) { return Collect(type, includeInactive, false).ToArray(); }
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return Cast<T>(Collect(typeof(T), includeInactive, false)); }
		static T[] Cast<T>(List<Component> l) { return l.ConvertAll(c => (T)(object)c).ToArray(); }

		internal List<Component> Collect(Type type, bool inactive, bool first)
		{
			List<Component> l = new List<Component>();
			if (!inactive && !activeInHierarchy) return l;
			foreach (Component c in comps) if (type.IsInstanceOfType(c)) { l.Add(c); if (first) return l; }
			foreach (Transform ch in t.children) { l.AddRange(ch.gameObject.Collect(type, inactive, first)); if (first && l.Count > 0) return l; }
			return l;
		}

		public Collider collider { get { return GetComponent<Collider>(); } }

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { Deliver(methodName, value, options, new[] { this }); }
		public void BroadcastMessage(string methodName, object value, SendMessageOptions options)
		{
			List<GameObject> l = new List<GameObject>();
			Tree(l);
			Deliver(methodName, value, options, l);
		}
		void Tree(List<GameObject> l) { l.Add(this); foreach (Transform ch in t.children) ch.gameObject.Tree(l); }

		// Messages reach every MonoBehaviour (enabled or not) of the active objects given.
		internal void Deliver(string methodName, object value, SendMessageOptions options, IList<GameObject> targets)
		{
			bool any = false;
			foreach (GameObject go in targets)
				if (!go.destroyed && go.activeInHierarchy)
					foreach (Component c in go.comps.ToArray())
						if (c is MonoBehaviour && !c.destroyed && PlayerLoop.Send(c, methodName, value, true)) any = true;
			if (!any && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject FindGameObjectWithTag(string tag) { GameObject[] all = FindGameObjectsWithTag(tag); return all.Length > 0 ? all[0] : null; }
		/// <summary>
		/// A tag that no object carries gives an empty array here even when the tag was never
		/// defined; Unity throws for an undefined tag.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return PlayerLoop.objects.FindAll(go => !go.destroyed && go.tag == tag && go.activeInHierarchy).ToArray();
		}

		internal override void Kill()
		{
			if (dying) return;
			KillTree();
			if (t.parentT != null) t.parentT.children.Remove(t);
		}
		void KillTree()
		{
			dying = true;
			foreach (Component c in comps.ToArray()) c.Kill();
			foreach (Transform ch in t.children.ToArray()) ch.gameObject.KillTree();
			PlayerLoop.objects.Remove(this);
			destroyed = true;
		}
	}
}
