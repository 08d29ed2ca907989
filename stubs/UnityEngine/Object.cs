// Stand-in for UnityEngine.Object: base of every engine object, with Unity's null semantics for destroyed objects, Instantiate and Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static int lastId;
		int id = ++lastId;
		string objName = "";
		internal bool destroyed;

		public virtual string name { get { return objName; } set { objName = value; } }
		public int GetInstanceID() { return id; }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }
		public override int GetHashCode() { return id; }
		public override bool Equals(object o) { return o is Object ? this == (Object)o : o == null && destroyed; }

		static bool Dead(Object o) { return (object)o == null || o.destroyed; }
		public static implicit operator bool(Object o) { return !Dead(o); }
		public static bool operator ==(Object a, Object b) { return (object)a == (object)b || Dead(a) && Dead(b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }

		internal virtual void Kill() { destroyed = true; }
		// A copy made by Instantiate takes its own copies of what it must not share with the original.
		internal virtual void Cloned() { }

		public static void Destroy(Object obj) { if (!Dead(obj)) PlayerLoop.destroys.Add(obj); }
		public static void DestroyImmediate(Object obj) { if (!Dead(obj)) obj.Kill(); }
		// Levels only log here (no scene is unloaded), so every object already outlives a LoadLevel.
		public static void DontDestroyOnLoad(Object target) { }

		public static Object FindObjectOfType(Type type) { Object[] all = FindObjectsOfType(type); return all.Length > 0 ? all[0] : null; }
		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static Object[] FindObjectsOfType(Type type) { return Find(type, false); }

		internal static Object[] Find(Type type, bool inactive)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in PlayerLoop.objects.ToArray())
			{
				if (go.destroyed || !inactive && !go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) found.Add(go);
				foreach (Component c in go.comps) if (type.IsInstanceOfType(c)) found.Add(c);
			}
			foreach (ScriptableObject s in PlayerLoop.assets) if (!s.destroyed && type.IsInstanceOfType(s)) found.Add(s);
			Array arr = Array.CreateInstance(type, found.Count);
			((IList)found).CopyTo(arr, 0);
			return (Object[])arr;
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object o = Instantiate(original);
			Transform t = o is GameObject ? ((GameObject)o).transform : ((Component)o).transform;
			t.position = position;
			t.rotation = rotation;
			return o;
		}
		public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }

		public static Object Instantiate(Object original)
		{
			if (Dead(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original is GameObject ? (GameObject)original : original is Component ? ((Component)original).gameObject : null;
			if (src == null)
			{
				// MemberwiseClone is shallow, so a list, array or other reference field stays
				// shared with the original unless the type's Cloned override copies it; Unity's
				// Instantiate gives the copy its own serialized lists and arrays.
				Object copy = (Object)original.MemberwiseClone();
				copy.id = ++lastId;
				copy.name = original.name + "(Clone)";
				copy.Cloned();
				if (copy is ScriptableObject) PlayerLoop.assets.Add((ScriptableObject)copy);
				return copy;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject clone = CloneTree(src, null, map);
			clone.name = src.name + "(Clone)";
			clone.transform.position = src.transform.position;
			clone.transform.rotation = src.transform.rotation;
			foreach (KeyValuePair<Object, Object> p in map)
				if (p.Key is Component && !(p.Key is Transform)) CopyFields(p.Key, p.Value, p.Key.GetType(), map, 0);
			clone.Refresh();
			return map[original];
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(src.name);
			map[src] = go;
			go.tag = src.tag;
			go.layer = src.layer;
			go.self = src.self;
			Transform t = go.transform, st = src.transform;
			map[st] = t;
			t.parentT = parent;
			if (parent != null) parent.children.Add(t);
			t.localPosition = st.localPosition; t.localRotation = st.localRotation; t.localScale = st.localScale;
			foreach (Component c in src.comps)
			{
				if (c is Transform) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				map[c] = n;
				go.Add(n, false);
			}
			foreach (Transform ch in st.children) CloneTree(ch.gameObject, t, map);
			return go;
		}

		// Copies what Unity serializes: public or [SerializeField] fields of script classes (all fields of the engine's own components).
		static void CopyFields(object from, object to, Type type, Dictionary<Object, Object> map, int depth)
		{
			for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
			{
				bool engine = t.Assembly == typeof(Object).Assembly;
				if (t == typeof(Component) || t == typeof(MonoBehaviour)) continue;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (t == typeof(Behaviour) ? f.Name != "isEnabled" : f.IsInitOnly || f.IsNotSerialized || !engine && !f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) continue;
					object v;
					if (Copy(f.GetValue(from), f.FieldType, map, depth, out v)) f.SetValue(to, v);
				}
			}
		}

		static bool Copy(object v, Type type, Dictionary<Object, Object> map, int depth, out object result)
		{
			result = v;
			if (typeof(Object).IsAssignableFrom(type))
			{
				Object o;
				if (v != null && map.TryGetValue((Object)v, out o)) result = o;
				return true;
			}
			if (v == null || type.IsPrimitive || type.IsEnum || type == typeof(string)) return true;
			if (type.IsArray)
			{
				Array a = (Array)v, r = Array.CreateInstance(type.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) { object e; if (!Copy(a.GetValue(i), type.GetElementType(), map, depth, out e)) return false; r.SetValue(e, i); }
				result = r;
				return true;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList l = (IList)Activator.CreateInstance(type);
				foreach (object x in (IList)v) { object e; if (!Copy(x, type.GetGenericArguments()[0], map, depth, out e)) return false; l.Add(e); }
				result = l;
				return true;
			}
			if (type.IsValueType && type.Assembly == typeof(Object).Assembly) return true;
			// Unity serializes plain [Serializable] classes seven levels deep.
			if (!type.IsDefined(typeof(SerializableAttribute), false) || depth >= 7) return false;
			result = type.IsValueType ? v : Activator.CreateInstance(type, true);
			CopyFields(v, result, type, map, depth + 1);
			return true;
		}
	}
}
