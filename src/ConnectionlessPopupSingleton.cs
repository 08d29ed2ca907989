/*
 * Single-instance popup: Instance is the T window that ConnectionlessPopupManager holds (loading
 * its prefab when needed).
 */
using UnityEngine;

public class ConnectionlessPopupSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T _instance;

	public static T Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = ConnectionlessPopupManager.GetWindow<T>();
			}
			return _instance;
		}
	}
}
