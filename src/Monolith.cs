/*
 * Lazily creates a persistent host on first access to Instance. The host loads the
 * "prefabs/Monolith" prefab from Resources, instantiates it so it survives scene loads, logs how
 * long that took, and then disables itself.
 */
using UnityEngine;
using System;

public class Monolith : MonoBehaviour {
	
	
	// fields ////////////////////////////////////////////////////////////////////
	private DateTime start_time;
	private bool loaded = false;
	private static Monolith _instance = null;
	
	// properties ////////////////////////////////////////////////////////////////
	public static Monolith Instance {
		get {
			if (_instance == null)
			{
				// no instance existed in the scene, so just make one
				GameObject go = new GameObject("MonolithInstantiator (self-instantiated)");
				_instance = go.AddComponent<Monolith>();
				// A freshly added component always has loaded false, so every self-created
				// instance loads the prefab exactly once.
				if (!_instance.loaded)
				{
					_instance.LoadMonolith();	
				}
			}
			return _instance;
		}
	}
	
	void Awake () {
		// Awake runs inside AddComponent, so the host is already marked persistent before
		// LoadMonolith runs.
		DontDestroyOnLoad(gameObject);
	}
	
	// methods ///////////////////////////////////////////////////////////////////
	private void LoadMonolith() {
		start_time = DateTime.UtcNow;
		UnityEngine.Object prefabRef = Resources.Load("prefabs/Monolith");
		GameObject go = Instantiate(prefabRef) as GameObject;
		go.name = "Monolith Singleton (self-instantiated)";
		DontDestroyOnLoad(go);
		loaded = true;
		enabled = false; // Monolith instantiator has done its job
		// Dividing TotalMilliseconds by 1000 reports the load time in seconds.
		Debug.Log("Monolith :: Loaded in " + (((DateTime.UtcNow - start_time).TotalMilliseconds / 1000)) + " seconds");
	}
}
