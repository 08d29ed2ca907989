// Stand-in-only entry of the engine: runs frames the way Unity's player loop orders them (Start, Update, coroutines, Invoke, LateUpdate, end of frame, Destroy).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class PlayerLoop
	{
		public static float FrameTime = 1f / 30f;
		public static List<Exception> Exceptions = new List<Exception>();

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<ScriptableObject> assets = new List<ScriptableObject>();
		internal static List<Behaviour> behaviours = new List<Behaviour>();
		internal static List<Coroutine> routines = new List<Coroutine>();
		internal static List<(MonoBehaviour mb, string name, float due, float rate)> invokes = new List<(MonoBehaviour, string, float, float)>();
		internal static List<Object> destroys = new List<Object>();
		static Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();

		public static void RunFrame()
		{
			WWW.Pace(FrameTime);
			Time.Advance(FrameTime);
			Behaviour[] all = behaviours.ToArray();
			foreach (Behaviour b in all) if (b.on && !b.started) { b.started = true; Send(b, "Start", null, false); }
			// FixedUpdate runs exactly once per frame here, just before Update, while Unity runs
			// it zero or more times a frame on its own fixed time step.
			foreach (string m in new[] { "FixedUpdate", "Update" })
				foreach (Behaviour b in all) if (b.on && b.started) Send(b, m, null, false);
			Resume(false);
			foreach (var i in invokes.ToArray())
			{
				if (i.due > Time.time || !invokes.Contains(i)) continue;
				invokes.Remove(i);
				if (i.rate >= 0) invokes.Add((i.mb, i.name, i.due + i.rate, i.rate));
				if (i.mb && !Send(i.mb, i.name, null, false)) Debug.LogError("Trying to Invoke method: " + i.mb.GetType().Name + "." + i.name + " couldn't be called.");
			}
			// OnGUI is sent once per frame here, while Unity calls it for each GUI event, often
			// several times a frame.
			foreach (string m in new[] { "LateUpdate", "OnGUI" })
				foreach (Behaviour b in all) if (b.on && b.started) Send(b, m, null, false);
			Resume(true);
			Object[] dead = destroys.ToArray();
			destroys.Clear();
			foreach (Object o in dead) if (o) o.Kill();
			Application.FinishLoad();
		}

		static void Resume(bool endOfFrame)
		{
			foreach (Coroutine c in routines.ToArray())
				if (c.Due(endOfFrame)) c.Step();
			routines.RemoveAll(c => c.done);
		}

		public static void RunFrames(int n) { for (int i = 0; i < n; i++) RunFrame(); }
		public static void RunSeconds(float s) { RunFrames((int)Math.Ceiling(s / FrameTime - 0.001f)); }
		public static bool RunUntil(Func<bool> done, float maxSeconds)
		{
			for (float t = 0; !done(); t += FrameTime)
			{
				if (t >= maxSeconds) return false;
				RunFrame();
			}
			return true;
		}

		public static void Pause(bool paused) { SendAll("OnApplicationPause", paused); }
		public static void Quit() { SendAll("OnApplicationQuit", null); PlayerPrefs.Save(); }
		internal static void SendAll(string message, object arg)
		{
			foreach (Behaviour b in behaviours.ToArray())
				if (b is MonoBehaviour && !b.destroyed && b.gameObject.activeInHierarchy) Send(b, message, arg, arg != null);
		}

		public static void Reset()
		{
			for (int pass = 0; pass < 5 && objects.Count > 0; pass++)
				foreach (GameObject go in objects.ToArray()) if (go.transform.parent == null) Object.DestroyImmediate(go);
			objects.Clear(); behaviours.Clear(); routines.Clear(); invokes.Clear(); destroys.Clear(); assets.Clear();
			PlayerPrefs.DeleteAll();
			PlayerPrefs.Save();
			Time.Reset();
			Random.Reset();
			Input.Reset();
			Screen.Reset();
			Application.Reset();
			Exceptions.Clear();
		}

		internal static void Stop(Behaviour b, string name)
		{
			foreach (Coroutine c in routines) if (c.owner == b && (name == null || c.name == name)) c.done = true;
		}

		internal static void Report(Exception e)
		{
			if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
			// Unity only logs an exception thrown by a message; this stub also keeps it in
			// Exceptions, unwrapped from TargetInvocationException.
			Exceptions.Add(e);
			Debug.LogException(e);
		}

		// A method of the type or its bases, any access level, with no parameter or one (preferred when an argument is given).
		internal static MethodInfo Method(Type type, string name, bool withArg)
		{
			MethodInfo m;
			if (methods.TryGetValue((type, name, withArg), out m)) return m;
			MethodInfo other = null;
			for (Type t = type; t != null && m == null; t = t.BaseType)
				foreach (MethodInfo x in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (x.Name != name || x.IsGenericMethodDefinition || x.GetParameters().Length > 1) continue;
					if (x.GetParameters().Length == (withArg ? 1 : 0)) { m = x; break; }
					if (other == null) other = x;
				}
			return methods[(type, name, withArg)] = m ?? other;
		}

		// Calls a message on a component; false when it has no such method. A returned IEnumerator runs as a coroutine.
		internal static bool Send(Component c, string name, object arg, bool withArg)
		{
			MethodInfo m = Method(c.GetType(), name, withArg);
			if (m == null) return false;
			ParameterInfo[] ps = m.GetParameters();
			object[] args = null;
			if (ps.Length == 1)
			{
				Type pt = ps[0].ParameterType;
				if (arg is IConvertible && pt.IsPrimitive && !pt.IsInstanceOfType(arg)) arg = Convert.ChangeType(arg, pt);
				args = new[] { arg ?? (pt.IsValueType ? Activator.CreateInstance(pt) : null) };
			}
			try
			{
				object r = m.Invoke(c, args);
				if (r is IEnumerator && c is MonoBehaviour) ((MonoBehaviour)c).StartCoroutine((IEnumerator)r);
			}
			catch (Exception e) { Report(e); }
			return true;
		}
	}
}
