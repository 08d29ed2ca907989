// Stand-in for UnityEngine.ScriptableObject: a data object without a GameObject; Awake and OnEnable run when it is created.
using System;

namespace UnityEngine
{
	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject
		{
			T s = (T)Activator.CreateInstance(typeof(T), true);
			PlayerLoop.assets.Add(s);
			foreach (string m in new[] { "Awake", "OnEnable" })
			{
				System.Reflection.MethodInfo mi = PlayerLoop.Method(typeof(T), m, false);
				try { if (mi != null) mi.Invoke(s, null); }
				catch (Exception e) { PlayerLoop.Report(e); }
			}
			return s;
		}
	}
}
