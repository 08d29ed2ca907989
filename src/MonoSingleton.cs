/*
 * Base of the scene's single-instance behaviours: Instance is the one T in the scene, found on
 * first use and kept.
 */
using UnityEngine;

public class MonoSingleton<T> : MonoBehaviour where T : MonoBehaviour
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
			return _instance;
		}
	}
}
