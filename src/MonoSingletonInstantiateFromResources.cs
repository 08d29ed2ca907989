/*
 * Single-instance behaviour whose Instance is the T in the scene or, when there is none, a copy
 * of its prefab Resources/prefabs/<T>; null when that prefab is missing.
 */
using UnityEngine;

public class MonoSingletonInstantiateFromResources<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T _instance;

	public static T Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType(typeof(T)) as T;
			}
			if (_instance == null)
			{
				GameObject prefab = Resources.Load("prefabs/" + typeof(T).Name) as GameObject;
				if (prefab != null)
				{
					_instance = (Instantiate(prefab) as GameObject).GetComponent<T>();
				}
			}
			return _instance;
		}
	}
}
