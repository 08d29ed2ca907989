// Stand-in for UnityEngine.MonoBehaviour: the base of scripts, with coroutines and Invoke run by the PlayerLoop.
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		public static void print(object message) { Debug.Log(message); }

		public Coroutine StartCoroutine(IEnumerator routine) { return Coroutine.Start(this, routine, null); }
		public Coroutine StartCoroutine(string methodName)
		{
			MethodInfo m = PlayerLoop.Method(GetType(), methodName, false);
			if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			return Coroutine.Start(this, (IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new object[1]), methodName);
		}
		public void StopCoroutine(string methodName) { PlayerLoop.Stop(this, methodName); }
		public void StopAllCoroutines() { PlayerLoop.Stop(this, null); }

		public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, -1); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { PlayerLoop.invokes.Add((this, methodName, Time.time + time, repeatRate)); }
		public void CancelInvoke() { PlayerLoop.invokes.RemoveAll(i => i.mb == this); }
		public void CancelInvoke(string methodName) { PlayerLoop.invokes.RemoveAll(i => i.mb == this && i.name == methodName); }
	}
}
