/*
 * Reads and writes JSON settings as .txt files in a config_files folder under the app's persistent
 * data path, and reads bundled JSON from Resources/data. MiniJSON handles both directions. Reads
 * return the top-level object as an IDictionary, or null on any failure; writes return 1 on
 * success or 0 on failure instead of throwing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using MiniJSON;

public class DataStoring {
	private string resourcesPath = "/Resources/data";
	private string localDataPath = "/config_files/";
	
	private string dataExtension = ".txt";
	
	public DataStoring() {
	}
	
	public bool MainDirectoryExists() {
		DirectoryInfo info = new DirectoryInfo(UnityEngine.Application.persistentDataPath+localDataPath);
		return info.Exists;
	}
	
	public void CreateBaseDirectory() {
		DirectoryInfo info = new DirectoryInfo(UnityEngine.Application.persistentDataPath + localDataPath);
		if (!info.Exists) 
			info.Create();
	}
	
	public void DeleteBaseDirectory() {
		DirectoryInfo info = new DirectoryInfo(UnityEngine.Application.persistentDataPath + localDataPath);
		if(info.Exists) {
			info.Delete(true);
		}
	}
	
	/// <summary>
	/// Writes a file holding only a version of 0, overwriting any existing file of that name.
	/// </summary>
	public void CreateBaseFile(string fileName) {
		Dictionary<string, object> base_file = new Dictionary<string, object>();
		base_file.Add("version", 0);
		SaveData(base_file, fileName);
	}
	
	/// <summary>
	/// Resources.Load takes a path without extension inside a Resources folder; a missing asset
	/// gives null, whose .text raises the NullReferenceException logged below.
	/// </summary>
	public IDictionary LoadFromResources(string file) {
		string path = "data/" + file;
		try {
			UnityEngine.TextAsset jsonFile = UnityEngine.Resources.Load(path) as UnityEngine.TextAsset;
			return parseJson(jsonFile.text);
		}
		catch(NullReferenceException) {
			UnityEngine.Debug.LogWarning("Data Storing. Couldn't find file "+path);
		}
		catch(System.Exception ex) {
			UnityEngine.Debug.LogWarning("Data Storing.LoadFromResourcers(\""+file+"\"). Error: "+ex.GetType());
		}
		return null;
	}
	
	public IDictionary LoadData(string file, string resourcesPath = null) {
		
		try {								
			string _path = UnityEngine.Application.persistentDataPath + localDataPath + file + dataExtension;
			string dataFromFile = File.ReadAllText(_path);
			return parseJson(dataFromFile);
		}
		catch(Exception e) {
			UnityEngine.Debug.LogWarning("Data Storing.LoadData(). Error: "+e.GetType());
			return null;
		}
	}
	
	
	/// <summary>
	/// A null value writes nothing and reports 0.
	/// </summary>
	public int SaveData(object data, string file) {
		if(data == null) {
			return 0;
		}
		string _path = UnityEngine.Application.persistentDataPath + localDataPath + file + dataExtension;
		return writeDataToFile(stringify(data), _path);
	}
	
	public int SaveDataToResources(object data, string fileName) {
		if(data == null) {
			return 0;
		}
		// Writes under the project's Application.dataPath, not the persistent folder used by
		// SaveData.
		string _path = UnityEngine.Application.dataPath + resourcesPath + "/" + fileName + dataExtension;
		return writeDataToFile(stringify(data), _path);
	}
	
	private int writeDataToFile(string data, string filePath) {
		try {
			// File.CreateText replaces any existing content, so each save rewrites the whole file.
			StreamWriter sw = File.CreateText(filePath);
			sw.WriteLine(data);
			sw.Close();
			return 1;
		}
		catch(Exception e) {
			UnityEngine.Debug.LogWarning("Data Storing.writeDataToFile(). Error: "+e.GetType());
			return 0;
		}
	}
	
	private string stringify(object data) {
		return MiniJSON.Json.Serialize(data);
	}
	
	private IDictionary parseJson(string data) {
		// A top-level JSON array fails this cast; both loaders catch the exception and return
		// null.
		return (IDictionary)Json.Deserialize(data);
	}
}
