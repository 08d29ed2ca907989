/*
 * Power-up preview that resets storePowerUps to a package and hides its panel when the player
 * collects.
 */
using UnityEngine;

[RequireComponent(typeof(storePowerUps))]
public class ItemViewPowerups : ItemView
{
	private const int DEFAULT_PACKAGE = -1;

	private storePowerUps storePowerUpsManager;

	public int defaultPackage = 2;

	void Awake()
	{
		storePowerUpsManager = gameObject.GetComponent<storePowerUps>();
	}

	public override void PlayPresetEffect(int packageNumber)
	{
		base.PlayPresetEffect(packageNumber);
		// -1 stands for no package and resets to package 2; other values pass through unchanged.
		if (packageNumber == DEFAULT_PACKAGE)
		{
			storePowerUpsManager.Reset(2);
		}
		else
		{
			storePowerUpsManager.Reset(packageNumber);
		}
	}

	public override void PlayerCollected()
	{
		NGUITools.SetActive(panel.gameObject, false);
	}
}
