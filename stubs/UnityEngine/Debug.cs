// Stand-in for UnityEngine.Debug: each log call writes one line to the console.
using System;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogWarning(object message, Object context) { LogWarning(message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
		public static void LogError(object message, Object context) { LogError(message); }
		public static void LogException(Exception exception) { Console.WriteLine("Exception: " + exception.GetType().FullName + ": " + exception.Message); }
		// Lines are drawn only in the editor's scene view.
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
	}
}
