/*
 * Typed reads over a dictionary of JSON data (server replies, knobs, packages): each getter
 * converts the stored value and falls back to its default when the key or the data is missing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace pririto.storage
{
	public class JsonDictionary
	{
		public static readonly DateTime UnixTimeZero = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

		/// <summary>
		/// This may be null, through the constructor, setData or getJsonDictionary on a missing
		/// key. The getters then return their defaults.
		/// </summary>
		private IDictionary data;

		public JsonDictionary()
		{
			data = new Dictionary<string, object>();
		}

		public JsonDictionary(IDictionary data)
		{
			this.data = data;
		}

		public IDictionary getData()
		{
			return data;
		}

		public void setData(IDictionary data)
		{
			this.data = data;
		}

		/// <summary>
		/// Entries are written into target, replacing values under the same keys, or into a new
		/// dictionary when target is null. The values themselves are shared, not deep-copied.
		/// </summary>
		public IDictionary CopyData(IDictionary target)
		{
			if (target == null)
			{
				target = new Dictionary<string, object>();
			}
			foreach (DictionaryEntry entry in data)
			{
				target[entry.Key] = entry.Value;
			}
			return target;
		}

		public void Add(string key, object value)
		{
			data.Add(key, value);
		}

		private object get(string key)
		{
			// The non-generic IDictionary indexer returns null for a missing key instead of
			// throwing, so a missing key and a null value both lead to the default.
			return data == null ? null : data[key];
		}

		public int getInt(string key, int defaultValue = 0)
		{
			object value = get(key);
			// Convert.ToInt32 rounds a double to the nearest even number, so 2.5 gives 2 and 3.5
			// gives 4. A string such as "12" is parsed with the invariant culture.
			return value == null ? defaultValue : Convert.ToInt32(value, CultureInfo.InvariantCulture);
		}

		public float getFloat(string key, float defaultValue)
		{
			object value = get(key);
			return value == null ? defaultValue : Convert.ToSingle(value, CultureInfo.InvariantCulture);
		}

		public bool getBool(string key)
		{
			object value = get(key);
			return value != null && Convert.ToBoolean(value, CultureInfo.InvariantCulture);
		}

		public string getString(string key, string defaultValue)
		{
			object value = get(key);
			return value == null ? defaultValue : value.ToString();
		}

		public List<object> getList(string key)
		{
			IList list = get(key) as IList;
			// The list is a fresh copy, so changing it leaves the data untouched.
			return list == null ? null : new List<object>(list.Cast<object>());
		}

		public JsonDictionary getJsonDictionary(string key)
		{
			return new JsonDictionary(get(key) as IDictionary);
		}
	}
}
