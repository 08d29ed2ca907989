/*
 * Drops a burst of physics eggs from a spawn point as a store preview. SpawnEggs clears earlier
 * eggs and schedules createEgg calls, and each new egg gets random child masses and a sideways
 * push. Every egg is tracked so that ClearEggs, which also runs on disable, can destroy them.
 */
using UnityEngine;
using System.Collections.Generic;

public class StoreEggs : MonoBehaviour
{
	public GameObject eggPrefab;
	public GameObject spawnPoint;
	public GameObject glowEffect;

	public float timeMod = 0.25f;

	//This is temporary and the egg mass should be an impulse based value
	private List<GameObject> eggList = new List<GameObject>();

	public void SpawnEggs(int input)
	{
		ClearEggs();

		CancelInvoke();

		// Eggs fall timeMod apart: input 1 gives one egg after 0.25 s, 2 gives 3 eggs, 3 gives 6,
		// 4 gives 9, and any other value gives 10 plus the glow.
		if (input == 1)
		{

			Invoke("createEgg", timeMod);
		}
		else if (input == 2)
		{
			for(int i = 0; i < 3; i++)
			{
				Invoke("createEgg", i * timeMod);
				
			}
		}
		else if (input == 3)
		{
			for(int i = 0; i < 6; i++)
			{
				Invoke("createEgg", i * timeMod);
				
			}
		}
		else if (input == 4)
		{
			for(int i = 0; i < 9; i++)
			{
				Invoke("createEgg", i * timeMod);
			}
		}
		else
		{
			for(int i = 0; i < 10; i++)
			{
				Invoke("createEgg", i * timeMod);
			}
			glowEffect.SetActive(true);
		}
	}
	
	public void createEgg()
	{
		GameObject temp;
		temp = (GameObject) GameObject.Instantiate(eggPrefab, spawnPoint.transform.position, spawnPoint.transform.rotation);
		ChangeEggMass(temp);

		eggList.Add(temp);
	}

	public void ChangeEggMass(GameObject k)
	{
		Transform[] allChildren = new Transform[k.transform.GetChildCount()];
		for (int i = 0; i < allChildren.Length; i++)
		{
			allChildren[i] = k.transform.GetChild(i);
		}
		//Change mass for all
		foreach (Transform child in allChildren)
		{
			// Every child other than Ring must carry a Rigidbody. The integer Random.Range gives a
			// push from -5 to 4.
			if (child.name == "Ring")
				continue;
			Rigidbody temp = (Rigidbody)child.GetComponent(typeof(Rigidbody));
			temp.mass = (Random.Range(0.5f, 1.0f));
			temp.AddForce(Random.Range(-5, 5), 0, 0);
		}
		
	}//ChangeEggMass.

	public void ClearEggs()
	{
		CancelInvoke();
		foreach (GameObject eggObject in eggList)
		{
			Destroy(eggObject);
		}
		eggList.Clear();
		glowEffect.SetActive(false);
	}//ClearEggs.

	void OnDisable()
	{
		ClearEggs();
	}
}
