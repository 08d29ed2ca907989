// Stand-in for UnityEngine.AndroidJavaObject: a Java object on a device that is not rebuilt here. A class's static
// "instance" is a plugin object of that class (the company's plugins are reached so); every call is logged and
// answers an empty string, zero, false or null, never throwing, except the installed app's version code
// (getClientVersion), which comes from the setting SOLITAIRE_CLIENT_VERSION, 1 when unset.
using System;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		readonly string className;

		public AndroidJavaObject(string className, params object[] args) { this.className = className; }
		public void Call(string methodName, params object[] args) { Call<object>(methodName, args); }
		public T Call<T>(string methodName, params object[] args)
		{
			Debug.Log(className + "." + methodName + "(" + string.Join(", ", args) + ")");
			int version;
			if (methodName == "getClientVersion")
				return (T)Convert.ChangeType(int.TryParse(Environment.GetEnvironmentVariable("SOLITAIRE_CLIENT_VERSION"), out version) ? version : 1, typeof(T));
			return typeof(T) == typeof(string) ? (T)(object)string.Empty : default(T);
		}
		public void CallStatic(string methodName, params object[] args) { Call<object>(methodName, args); }
		public T CallStatic<T>(string methodName, params object[] args)
		{
			return methodName == "instance" && typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(className) : Call<T>(methodName, args);
		}
		public T GetStatic<T>(string fieldName) { return default(T); }
		public void Dispose() { }
	}
}
