/*
 * Egg preview that spawns eggs for a package and hides its panel once collected.
 */
using UnityEngine;

[RequireComponent(typeof(StoreEggs))]
public class ItemViewEggs : ItemView
{
	private const int DEFAULT_PACKAGE = -1;

	private StoreEggs storeEggs;
	
	public int defaultPackage = 2;

	void Awake()
	{
		storeEggs = gameObject.GetComponent<StoreEggs>();
	}

	public override void PlayPresetEffect(int packageNumber)
	{
		base.PlayPresetEffect(packageNumber);
		if (packageNumber == DEFAULT_PACKAGE)
		{
			storeEggs.SpawnEggs(2);
		}
		else
		{
			// Passed through unclamped; StoreEggs treats anything outside 1 to 4 as its largest
			// burst.
			storeEggs.SpawnEggs(packageNumber);
		}
	}

	public override void PlayerCollected()
	{
		NGUITools.SetActive(panel.gameObject, false);
	}
}
