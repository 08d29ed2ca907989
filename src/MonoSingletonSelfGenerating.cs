/*
 * Single-instance behaviour that creates itself: Instance is the T in the scene or, when there is
 * none, a new GameObject carrying a T. _Instance is null until Instance has been asked for.
 */
using UnityEngine;

public class MonoSingletonSelfGenerating<T> : MonoBehaviour where T : MonoBehaviour
{
	public static T _Instance;

	public static T Instance
	{
		get
		{
			if (_Instance == null)
			{
				_Instance = FindObjectOfType(typeof(T)) as T;
			}
			if (_Instance == null)
			{
				_Instance = new GameObject(typeof(T).Name).AddComponent<T>();
			}
			return _Instance;
		}
	}
}
