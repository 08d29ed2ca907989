/*
 * Store preview that drops one key icon per package step (at most maxKeys) from a spawn point,
 * timeMod seconds apart. Spawning again, or disabling, removes the keys shown before.
 */
using UnityEngine;
using System.Collections.Generic;

public class storeKeys : MonoBehaviour
{
	public GameObject keyPrefab;
	public GameObject spawnPoint;
	public float timeMod = 0.25f;
	public int maxKeys = 10;

	private List<GameObject> keyList = new List<GameObject>();

	public void SpawnKeys(int input)
	{
		ClearKeys();
		for (int i = 0; i < Mathf.Clamp(input, 1, maxKeys); i++)
			Invoke("createKey", i * timeMod);
	}

	void createKey()
	{
		keyList.Add(NGUITools.AddChild(spawnPoint, keyPrefab));
	}

	void ClearKeys()
	{
		CancelInvoke();
		foreach (GameObject key in keyList)
			Destroy(key);
		keyList.Clear();
	}

	void OnDisable()
	{
		ClearKeys();
	}
}
