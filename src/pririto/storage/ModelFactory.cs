using System;
using System.Collections;
using System.Collections.Generic;

namespace pririto.storage
{
	public class ModelFactory
	{
		public ModelFactory() {}
		
		static Dictionary<string, Type> dataDefinitions = new Dictionary<string, Type>();
		
		/// <summary>
		/// Adds a new model type to the factory for data interpretation
		/// </summary>
		/// <param name="key">
		/// A string containing the key name
		/// </param>
		/// <param name="type">
		/// Must be a <see cref="Type"/>
		/// </param>
		public static void AddDataType(string key, Type type)
		{
			dataDefinitions.Add(key,type);
		}
		
		public static DataModel getNewModel(string type, IDictionary data)
		{	
			if(dataDefinitions.ContainsKey(type))
			{
				Type t = dataDefinitions[type];
				return (DataModel) Activator.CreateInstance(t, new object[] {data});
			}
			
			return new DefaultModel(data);
		}
		
	}
}
