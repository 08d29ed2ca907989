/*
 * Coin preview that builds preset coin stacks for a package and cashes them out when collected.
 */
using UnityEngine;

[RequireComponent(typeof(GeneralCoinStackManager))]
public class ItemViewCoins : ItemView
{
	private const int DEFAULT_PACKAGE = -1;

	private GeneralCoinStackManager coinStackManager;

	void Awake()
	{
		coinStackManager = gameObject.GetComponent<GeneralCoinStackManager>();
	}

	public override void PlayPresetEffect(int packageNumber)
	{
		base.PlayPresetEffect(packageNumber);
		// -1 means no package and uses preset 2. Other values are clamped, so 0 becomes 1 and 9
		// becomes 6.
		if (packageNumber == DEFAULT_PACKAGE)
		{
			coinStackManager.BuildStacksPreset(2);
		}
		else
		{
			//Once pulled from store, value may be out of range.
			coinStackManager.BuildStacksPreset(Mathf.Clamp(packageNumber, 1, 6));
		}
	}

	public override void PlayerCollected()
	{
		coinStackManager.CashOutStacks();
	}
}
