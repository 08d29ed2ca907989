/*
 * Keeps a StoreRoot alive across scene loads. When a different instance already holds the
 * singleton Instance, it destroys this GameObject.
 */
using UnityEngine;

public class StoreRoot : MonoSingletonInstantiateFromResources<StoreRoot>
{
	/// <summary>
	/// Use this for initialization
	/// </summary>
	void Awake ()
	{        
		if (MonoSingletonInstantiateFromResources<StoreRoot>.Instance != null && MonoSingletonInstantiateFromResources<StoreRoot>.Instance.GetInstanceID() != GetInstanceID())
		{
			NGUITools.Destroy(gameObject);
		}
		
		DontDestroyOnLoad(gameObject);
	}
}
