/*
 * Holds the look of one currency as an editor asset: the flat stack sprite prefab, particle
 * materials and mesh, size-ordered textures, an atlas sprite name pattern, a tint and a number
 * format. Callers read everything through getters. The object getters log an error when their
 * field is unassigned but still return null, so the caller must cope with a missing asset. Texture
 * and sprite-name lookups take a 1-based scale, and the pretty name is filled in from the currency
 * enum the first time it is read.
 */
using UnityEngine;
using System;

[Serializable]
public class GameCurrencyTheme : ScriptableObject
{

	[Tooltip("Plug the prefab you would like to see used by GeneralCoinStacks (coinFlat/creditFlat/etc)")]
	[SerializeField]
	private UISprite 		currencyFlatPrefab;
	[SerializeField] private Material 		currencyParticleMaterial2D;
	[SerializeField] private Material 		currencyParticleMaterial3D;
	[SerializeField] private Mesh     		currencyParticleMesh;
	[SerializeField] private Texture2D[] 	currencyTextures;

	public UIAtlas atlas;

	[SerializeField]
	[Header("Currency:")]
	private string NumberFormat = "#,##0.00";
	public StoreCurrencySprites     mainCurrencyType       = StoreCurrencySprites.Coins;
	[SerializeField] private string mainCurrencyPrettyName = string.Empty; // This can be used if the currency name needs to be overridden for some reason
	public string MainCurrencyPrettyName
	{
		get {
			// An empty override is replaced by the enum's name, so Coins gives "Coins", and the
			// result is stored back so later reads skip this step.
			if(string.IsNullOrEmpty(mainCurrencyPrettyName))
			{
				mainCurrencyPrettyName = mainCurrencyType.ToString();
			}

			return mainCurrencyPrettyName;
		}
	}
	[SerializeField] private Color 	currencyColor = Color.white;

	/// <summary>
	/// The {0} placeholder receives the scale number in GetCurrencySpriteName.
	/// </summary>
	[SerializeField]
	private string atlasSpriteNameFormat = "sprite_store_credits_{0}_something";


	public UISprite GetCurrencyStackPrefab()
	{
		if(currencyFlatPrefab == null)
		{
			Debug.LogError("Did not find " + App.StoreConfig.CurrencyTheme.mainCurrencyType + " Prefab defined in GameCurrencyTheme", this);
		}

		return currencyFlatPrefab;
	}

	public Material GetParticleMaterial2D()
	{
		if(currencyParticleMaterial2D == null)
		{
			Debug.LogError("No currency 2D material found for " + App.StoreConfig.CurrencyTheme.mainCurrencyType + " - check the GameCurrencyTheme", this);
		}

		return currencyParticleMaterial2D;
	}

	public Material GetParticleMaterial3D()
	{
		if(currencyParticleMaterial3D == null)
		{
			Debug.LogError("No currency 3D material found for " + App.StoreConfig.CurrencyTheme.mainCurrencyType + " - check the GameCurrencyTheme", this);
		}

		return currencyParticleMaterial3D;
	}

	public Mesh GetParticleMesh()
	{
		if (currencyParticleMesh == null)
		{
			Debug.LogError("No currency mesh found for " + App.StoreConfig.CurrencyTheme.mainCurrencyType + " - check the GameCurrencyTheme", this);
		}

		return currencyParticleMesh;
	}

	public Color GetCurrencyColor()
	{
		return currencyColor;
	}

	//Assumes currency textures array are in increments of 1. (size 1 array, size 2 array, size 3 array etc.)
	public Texture2D GetCurrencyTexture(int scale)
	{
		if (currencyTextures.Length < 1)
		{
			Debug.LogError("No Currency Textures defined in " + name + " - check GameCurrencyTheme", this);
			return null;
		}

		// Scale is 1-based: with three textures, scale 1 gives index 0, scale 5 is clamped to the
		// last texture and scale 0 or below gives the first.
		int size = scale-1;

		if(size >= currencyTextures.Length)
		{
			return currencyTextures[currencyTextures.Length-1];
		}
		else if (size < 0)
		{
			return currencyTextures[0];
		}

		return currencyTextures[size];
	}

	public string GetCurrencySpriteName(int scale)
	{
		return string.Format(atlasSpriteNameFormat, scale.ToString());
	}

	//Not sure if this will be used
	public string GetCurrencySpriteSuffix()
	{
		// Switches on the app's configured theme, not on this asset's own mainCurrencyType;
		// unlisted values get no suffix.
		switch (App.StoreConfig.CurrencyTheme.mainCurrencyType)
		{
			case StoreCurrencySprites.Credits:
				return string.Empty;
			case StoreCurrencySprites.Coins:
				return "_gold";
			case StoreCurrencySprites.Chips:
				return "_chips";
			case StoreCurrencySprites.Cash:
				return "_cash";
			case StoreCurrencySprites.GoldChips:
				return "_goldChips";
			default:
				return string.Empty;
		}
	}

	public string GetNumberFormat()
	{
		return NumberFormat;
	}
}
