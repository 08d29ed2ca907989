/*
 * Key preview that spawns keys for a package through storeKeys and hides its panel when the player
 * collects.
 */
using UnityEngine;

[RequireComponent(typeof(storeKeys))]
public class ItemViewKeys : ItemView
{
	private const int DEFAULT_PACKAGE = -1;

	private storeKeys storeKeysManager;

	public int defaultPackage = 2;

	void Awake()
	{
		storeKeysManager = gameObject.GetComponent<storeKeys>();
	}

	public override void PlayPresetEffect(int packageNumber)
	{
		base.PlayPresetEffect(packageNumber);
		// -1 stands for no package and maps to package 2; other values pass through as given.
		if (packageNumber == DEFAULT_PACKAGE)
		{
			storeKeysManager.SpawnKeys(2);
		}
		else
		{
			storeKeysManager.SpawnKeys(packageNumber);
		}
	}

	public override void PlayerCollected()
	{
		NGUITools.SetActive(panel.gameObject, false);
	}
}
