// Stand-in for MiniJSON: Serialize/Deserialize hand on to System.Text.Json. Deserialize gives
// Dictionary<string, object>, List<object>, int (long beyond int), double, string, bool or null (null for text that is not JSON),
// numbers as the game's callers cast them;
// Serialize writes dictionaries, lists, strings, numbers, bools and null, and any other value as its text.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace MiniJSON
{
	public static class Json
	{
		public static object Deserialize(string json)
		{
			if (string.IsNullOrEmpty(json)) return null;
			try { using (JsonDocument doc = JsonDocument.Parse(json)) return Read(doc.RootElement); }
			catch (JsonException) { return null; }
		}

		static object Read(JsonElement e)
		{
			switch (e.ValueKind)
			{
				case JsonValueKind.Object:
					Dictionary<string, object> d = new Dictionary<string, object>();
					foreach (JsonProperty p in e.EnumerateObject()) d[p.Name] = Read(p.Value);
					return d;
				case JsonValueKind.Array:
					List<object> l = new List<object>();
					foreach (JsonElement x in e.EnumerateArray()) l.Add(Read(x));
					return l;
				case JsonValueKind.String: return e.GetString();
				case JsonValueKind.Number: int i; long n; return e.TryGetInt32(out i) ? i : e.TryGetInt64(out n) ? (object)n : e.GetDouble();
				case JsonValueKind.True: return true;
				case JsonValueKind.False: return false;
				default: return null;
			}
		}

		public static string Serialize(object obj)
		{
			MemoryStream ms = new MemoryStream();
			using (Utf8JsonWriter w = new Utf8JsonWriter(ms, new JsonWriterOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
				Write(w, obj);
			return Encoding.UTF8.GetString(ms.ToArray());
		}

		static void Write(Utf8JsonWriter w, object v)
		{
			if (v == null) w.WriteNullValue();
			else if (v is string || v is char || v is Enum) w.WriteStringValue(v.ToString());
			else if (v is bool) w.WriteBooleanValue((bool)v);
			else if (v is IDictionary)
			{
				w.WriteStartObject();
				foreach (DictionaryEntry e in (IDictionary)v) { w.WritePropertyName(e.Key.ToString()); Write(w, e.Value); }
				w.WriteEndObject();
			}
			else if (v is IEnumerable)
			{
				w.WriteStartArray();
				foreach (object x in (IEnumerable)v) Write(w, x);
				w.WriteEndArray();
			}
			else if (v is float) w.WriteNumberValue((float)v);
			else if (v is double) w.WriteNumberValue((double)v);
			else if (v is decimal) w.WriteNumberValue((decimal)v);
			else if (v is ulong) w.WriteNumberValue((ulong)v);
			else if (Type.GetTypeCode(v.GetType()) >= TypeCode.SByte && Type.GetTypeCode(v.GetType()) <= TypeCode.Int64) w.WriteNumberValue(Convert.ToInt64(v));
			else w.WriteStringValue(v.ToString());
		}
	}
}
