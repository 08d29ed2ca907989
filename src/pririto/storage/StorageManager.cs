/*
 * The game's stored data: the knobs (live settings) and the data models named by the app's
 * DataPaths. Each is built once, on first use, from the copy saved under the persistent data path,
 * else from Resources/data, else from nothing. RequiredUpdatedKnobs names the knobs that are read
 * from PlayerPrefs, where the last server copy of them is kept, before the stored knobs.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace pririto.storage
{
	public class StorageManager
	{
		public const string KNOBS = "knobs";

		public static List<string> RequiredUpdatedKnobs = new List<string>();

		private DataStoring dataStoring = new DataStoring();
		private Dictionary<string, DataModel> models = new Dictionary<string, DataModel>();
		private KnobsModel knobs;

		public StorageManager(Dictionary<string, Type> dataPaths)
		{
			foreach (KeyValuePair<string, Type> path in dataPaths)
			{
				ModelFactory.AddDataType(path.Key, path.Value);
			}
		}

		public KnobsModel getKnobs()
		{
			if (knobs == null)
			{
				knobs = new KnobsModel(load(KNOBS));
			}
			return knobs;
		}

		public DataModel getData(string name)
		{
			if (!models.ContainsKey(name))
			{
				models[name] = ModelFactory.getNewModel(name, load(name));
			}
			return models[name];
		}

		private IDictionary load(string name)
		{
			IDictionary data = dataStoring.LoadData(name);
			if (data == null)
			{
				data = dataStoring.LoadFromResources(name);
			}
			return data != null ? data : new Dictionary<string, object>();
		}
	}
}
