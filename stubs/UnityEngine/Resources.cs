// Stand-in for UnityEngine.Resources: loads files from the Resources folder beside the program (a text file gives a TextAsset); a missing asset is null.
using System;
using System.IO;

namespace UnityEngine
{
	public static class Resources
	{
		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
		public static Object Load(string path, Type systemTypeInstance)
		{
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? "");
			if (!systemTypeInstance.IsAssignableFrom(typeof(TextAsset)) || !Directory.Exists(dir)) return null;
			foreach (string f in Directory.GetFiles(dir, Path.GetFileName(path) + ".*"))
				if (Path.GetFileNameWithoutExtension(f) == Path.GetFileName(path))
					return new TextAsset(File.ReadAllBytes(f)) { name = Path.GetFileName(path) };
			return null;
		}
		public static Object[] FindObjectsOfTypeAll(Type type) { return Object.Find(type, true); }
		// Nothing is cached by the loads above.
		public static void UnloadUnusedAssets() { }
	}
}
