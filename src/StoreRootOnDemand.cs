/*
 * When the singleton is created, loads the StoreRoot prefab from Resources and instantiates it as
 * a child named "Store (instanced)". Both objects are kept alive across scene loads.
 */
using UnityEngine;

public class StoreRootOnDemand : MonoSingletonSelfGenerating<StoreRootOnDemand> {
	
    // Use this for initialization
    void Awake()
    {
        DontDestroyOnLoad(gameObject);
        
        Object original = Resources.Load("prefabs/StoreRoot");
        GameObject goInstance = Object.Instantiate(original) as GameObject;
        goInstance.name = "Store (instanced)";
        goInstance.transform.parent = transform;
        
        DontDestroyOnLoad(goInstance);
    }
}
