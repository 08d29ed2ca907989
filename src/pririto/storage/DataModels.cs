/*
 * Wraps a dictionary of loaded JSON data that carries a "version" entry. DefaultModel keeps the
 * version in step when data is replaced and hands the dictionary out either raw or wrapped.
 * ItemsModel reads locations mapped to lists of one-key item entries and flattens each entry into
 * a single dictionary.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using MiniJSON;
using pririto.storage;

namespace pririto.storage {
	public class DefaultModel : DataModel {
		
		protected IDictionary mainDataSource;
		protected int version;
		
		public DefaultModel() {}

		public DefaultModel(IDictionary data) {
			mainDataSource = data;
			// int.Parse throws if the stored version isn't integer text; missing data or a missing
			// key give 0.
			version = int.Parse(this.getVersion());

		}
		
		public virtual void update(IDictionary data, int version) {
			mainDataSource = data;		
			if(!mainDataSource.Contains("version")) {
				mainDataSource.Add("version", version);
			} else {
				mainDataSource["version"] = version;
			}
		}
		
		public virtual void PostPlayerCreation(Player player) {
			
		}
		
		/// <summary>
		/// Unlike update, a null newData keeps the current data (or an empty dictionary if there is
		/// none) and only restamps the version.
		/// </summary>
		public virtual void forceClean(IDictionary newData, int version) {
			if(mainDataSource == null) {
				mainDataSource = new Dictionary<string, object>();
			}
			if(newData != null) {
				mainDataSource = newData;
			}
			if(!mainDataSource.Contains("version")) {
				mainDataSource.Add("version", version);
			} else {
				mainDataSource["version"] = version;
			}
		}
		
		public string getVersion() {
			if(mainDataSource == null || !mainDataSource.Contains("version")) {
				return "0";
			} else {
				return mainDataSource["version"].ToString();
			}
		}
		
		public IDictionary getPersistentData() {
			return mainDataSource;
		}
		
		public JsonDictionary getData() {
			return new JsonDictionary(mainDataSource);
		}
		
		/// <summary>
		/// Returns the first key in the dictionary's enumeration order; an empty dictionary makes
		/// reading Current fail.
		/// </summary>
		protected string getDataName(IDictionary current) {
			IEnumerator e = current.Keys.GetEnumerator();
			e.MoveNext();
			return e.Current.ToString();
		}
		
		
	} //END CLASS DefaultModel
	
	
	
	public class ItemsModel : DefaultModel {
		
		public ItemsModel() : base() {}
		
		public ItemsModel(IDictionary data) : base(data) {}
		
		public List<JsonDictionary> getItemsByLocation(string locationId) {
			return processItemsList(mainDataSource[locationId] as IList);
		}
		
		/// <summary>
		/// Counts keys in enumeration order, and the "version" key is counted too; an index past
		/// the last key returns null.
		/// </summary>
		public List<JsonDictionary> getItemsByLocationIndex(int index) {
			int i = 0;
			foreach(string name in mainDataSource.Keys) {
				if(i != index) {
					i++;
					continue;
				}
				return processItemsList(mainDataSource[name] as IList);
			}
			return null;
		}
		
		/// <summary>
		/// Each entry must have the shape {name: {fields}}; for example {"sword": {"price": 10}}
		/// becomes {"price": 10, "item": "sword"}.
		/// </summary>
		private List<JsonDictionary> processItemsList(IList current) {
			if(current == null) return null;
			List<JsonDictionary> returnList = new List<JsonDictionary>();
			for(int i = 0; i < current.Count; i++) {
				JsonDictionary dictionary = new JsonDictionary();
				string _name = this.getDataName(current[i] as IDictionary);
				// The as-casts need a Dictionary<string, object>, which MiniJSON produces; any
				// other dictionary type yields null here.
				Dictionary<string, object> _item = (current[i] as Dictionary<string, object>)[_name] as Dictionary<string, object>;
				foreach(KeyValuePair<string, object> itemData in _item) {
					dictionary.Add(itemData.Key, itemData.Value);
				}
				dictionary.Add("item", _name);
				returnList.Add( dictionary );
			}
			return returnList;
		}
		
		
	}
}
