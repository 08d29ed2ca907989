// Stand-in for UnityEngine.PlayerPrefs: int/float/string preferences kept in PlayerPrefs.json under Application.persistentDataPath.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, object> prefs;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

		// The file keeps each value with its kind: {"key": {"i": 1}}, {"f": 1.5} or {"s": "text"}.
		static Dictionary<string, object> Prefs
		{
			get
			{
				if (prefs != null) return prefs;
				prefs = new Dictionary<string, object>();
				if (File.Exists(FilePath))
					foreach (var p in JsonSerializer.Deserialize<Dictionary<string, Dictionary<string, JsonElement>>>(File.ReadAllText(FilePath)))
						foreach (var v in p.Value)
							prefs[p.Key] = v.Key == "i" ? v.Value.GetInt32() : v.Key == "f" ? v.Value.GetSingle() : (object)v.Value.GetString();
				return prefs;
			}
		}

		public static void Save()
		{
			var file = new Dictionary<string, Dictionary<string, object>>();
			foreach (var p in Prefs)
				file[p.Key] = new Dictionary<string, object> { { p.Value is int ? "i" : p.Value is float ? "f" : "s", p.Value } };
			File.WriteAllText(FilePath, JsonSerializer.Serialize(file));
		}

		static T Get<T>(string key, T defaultValue) { object v; return Prefs.TryGetValue(key, out v) && v is T ? (T)v : defaultValue; }
		public static int GetInt(string key) { return Get(key, 0); }
		public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
		public static float GetFloat(string key, float defaultValue) { return Get(key, defaultValue); }
		public static string GetString(string key) { return Get(key, ""); }
		public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }
		public static void SetInt(string key, int value) { Prefs[key] = value; }
		public static void SetFloat(string key, float value) { Prefs[key] = value; }
		public static void SetString(string key, string value) { Prefs[key] = value ?? ""; }
		public static bool HasKey(string key) { return Prefs.ContainsKey(key); }
		public static void DeleteKey(string key) { Prefs.Remove(key); }
		public static void DeleteAll() { Prefs.Clear(); }
	}
}
