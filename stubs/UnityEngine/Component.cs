// Stand-in for UnityEngine.Component: a part of a GameObject, with the GameObject's lookups and messages at hand.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject go;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public override string name { get { return go.name; } set { go.name = value; } }

		public Component GetComponent(Type type) { return go.GetComponent(type); }
		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public T[] GetComponents<T>() { return go.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return go.GetComponentsInChildren<T>(includeInactive); }
		public T GetComponentInParent<T>()
		{
			for (Transform p = transform; p != null; p = p.parent)
				if (p.gameObject.activeInHierarchy && p.GetComponent(typeof(T)) != null) return p.GetComponent<T>();
			return default(T);
		}

		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

		public void SendMessage(string methodName) { go.SendMessage(methodName); }
		public void SendMessage(string methodName, SendMessageOptions options) { go.SendMessage(methodName, options); }
		public void SendMessageUpwards(string methodName)
		{
			List<GameObject> l = new List<GameObject>();
			for (Transform p = transform; p != null; p = p.parent) l.Add(p.gameObject);
			go.Deliver(methodName, null, SendMessageOptions.RequireReceiver, l);
		}

		internal override void Kill()
		{
			if (go != null) go.comps.Remove(this);
			destroyed = true;
		}
	}
}
