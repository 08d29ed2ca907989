/*
 * Holds the store's package catalogs as static lists of string-keyed dictionaries and answers
 * lookups on them by type, index or id. Lookups go through GetListToUseForGame, which turns a type
 * string into one catalog, and most public methods wrap the chosen entry in a JsonDictionary
 * before returning it. Ids are routed to a catalog by InferPackageKind's substring checks.
 * GetTotalAmountByPackage turns an optional bonus entry into a multiplier on an entry's base
 * amount. The catalogs are static state shared by every caller.
 */
using System;
using System.Collections.Generic;
using pririto.storage;
using UnityEngine;

public class PackagesManager
{
    /// <summary>
    /// CREDITS, KEYS, POWERUPS and EGGS serve both as catalog selectors and as entry keys for the
    /// amount granted.
    /// </summary>
    public const string CREDITS = "credits";
    public const string KEYS = "keys";
    public const string POWERUPS = "powerups";
    public const string EGGS = "eggs";
    public const string BUNDLES = "bundles";
    public const string SPECIAL = "special";

    /// <summary>
    /// Key of the price actually charged; the list price sits under the literal key regular_price.
    /// </summary>
    public const string PRICE = "sale_price";

    // Credits packages
    public const int CP1 = 1000;
    public const int CP2 = 2500;
    public const int CP3 = 6000;
    public const int CP4 = 17500;
    public const int CP5 = 50000;
    public const int CP6 = 120000;
	public const int CP7 = 500000;

    /// <summary>
    /// Priced entries that grant no credits; PRICE is held as a string here, which
    /// GetPriceForSpecialPurchase parses with the invariant culture.
    /// </summary>
    static List<Dictionary<string, object>> SpecialPackages = new List<Dictionary<string, object>>()
    {
        new Dictionary<string, object>()
        {
            { "id", "vegas_solitaire_free_card1" },
            { CREDITS, 0 },
			{ "regular_price", "4.99" },
			{ "on_sale", false },
            { PRICE, "4.99" },
        },
        new Dictionary<string, object>()
        {
            { "id", "vegas_solitaire_free_card2" },
            { CREDITS, 0 },
			{ "regular_price", "9.99" },
			{ "on_sale", false },
            { PRICE, "9.99" },
        },
        new Dictionary<string, object>()
        {
            { "id", "vegas_solitaire_free_card3" },
            { CREDITS, 0 },
			{ "regular_price", "19.99" },
			{ "on_sale", false },
            { PRICE, "19.99" },
        },
        new Dictionary<string, object>()
        {
            { "id", "vegas_solitaire_free_card4" },
            { CREDITS, 0 },
			{ "regular_price", "49.99" },
			{ "on_sale", false },
            { PRICE, "49.99" },
        },
        new Dictionary<string, object>()
        {
            { "id", "vegas_solitaire_free_card5" },
            { CREDITS, 0 },
			{ "regular_price", "99.99" },
			{ "on_sale", false },
            { PRICE, "99.99" },
        },
    };
        
    /// <summary>
    /// Credit entries hold PRICE as a double and regular_price as a string. Where on_sale is true,
    /// the regular price exceeds the sale price, e.g. 6000 credits listed at 12.00 and sold at
    /// 9.99.
    /// </summary>
    static List<Dictionary<string, object>> CreditPackages = new List<Dictionary<string, object>>()
    {
        new Dictionary<string, object>()
        {
            { "id", "vegas_solitaire_credits1" },
            { CREDITS, CP1 },
			{ "regular_price", "1.99" },
			{ "on_sale", false },
			{ PRICE, 1.99 },
        },
        new Dictionary<string, object>()
        {
            { "id", "vegas_solitaire_credits2" },
            { CREDITS, CP2 },
			{ "regular_price", "6.99" },
			{ "on_sale", false },
			{ PRICE, 4.99 },
        },
        new Dictionary<string, object>()
        {
            { "id", "vegas_solitaire_credits3" },
            { CREDITS, CP3 },
			{ "regular_price", "12.00" },
			{ "on_sale", true },
			{ PRICE, 9.99},
        },
		new Dictionary<string, object>()
		{
			{ "id", "vegas_solitaire_credits4" },
			{ CREDITS, CP4 },
			{ "regular_price", "35.00" },
			{ "on_sale", true },
			{ PRICE, 19.99 },
		},
		new Dictionary<string, object>()
		{
			{ "id", "vegas_solitaire_credits5" },
			{ CREDITS, CP5 },
			{ "regular_price", "120.00" },
			{ "on_sale", true},
			{ PRICE, 49.99 },
		},
		new Dictionary<string, object>()
		{
			{ "id", "vegas_solitaire_credits6" },
			{ CREDITS, CP6 },
			{ "regular_price", "300.00" },
			{ "on_sale", true },
			{ PRICE, 99.99 },
		},
    };

    /// <summary>
    /// The first four bundles carry KEYS and EGGS entries and a numeric regular_price. The last
    /// four add freecards and highest_purchase instead, and store regular_price as a string.
    /// </summary>
    static List<Dictionary<string, object>> Bundles = new List<Dictionary<string, object>>()
    {
        new Dictionary<string, object>()
        {
            { "id", "vegas_solitaire_bundle2" },
            { CREDITS, 1500 },
            { KEYS, 0 },
            { POWERUPS, 30 },
            { EGGS, 0 },
			{"regular_price", 4.99 },
			{ "on_sale", true },
			{ PRICE, 4.99 },
        },
        new Dictionary<string, object>()
        {
            { "id", "vegas_solitaire_bundle3" },
            { CREDITS, 3500 },
            { KEYS, 0 },
            { POWERUPS, 50 },
            { EGGS, 0 },
			{"regular_price", 9.99 },
			{ "on_sale", true },
			{ PRICE, 9.99 },
        },
        new Dictionary<string, object>()
        {
            { "id", "vegas_solitaire_bundle4" },
            { CREDITS, 10000 },
            { KEYS, 0 },
            { POWERUPS, 70 },
            { EGGS, 0 },
			{"regular_price", 19.99 },
			{ "on_sale", true },
			{ PRICE, 19.99 },
        },
        new Dictionary<string, object>()
        {
            { "id", "vegas_solitaire_bundle5" },
            { CREDITS, 70000 },
            { KEYS, 0 },
            { POWERUPS, 24 },
            { EGGS, 0 },
			{"regular_price", 49.99 },
			{ "on_sale", true },
			{ PRICE, 49.99 },
        },
		new Dictionary<string, object>()
		{
			{ "id", "vegas_solitaire_bundle6" },
			{ CREDITS, CP3 },
			{ "freecards", 5 },
			{ POWERUPS, 65 },
			{"regular_price", "25" },
			{ "on_sale", true },
			{ "highest_purchase", 8.99 },
			{ PRICE, 6.99 },
		},
		new Dictionary<string, object>()
		{
			{ "id", "vegas_solitaire_bundle7" },
			{ CREDITS, 16500 },
			{ "freecards", 10 },
			{ POWERUPS, 80 },
			{"regular_price", "50" },
			{ "on_sale", true },
			{ "highest_purchase", 14.99 },
			{ PRICE, 14.99 },
		},
		new Dictionary<string, object>()
		{
			{ "id", "vegas_solitaire_bundle8" },
			{ CREDITS, CP5 },
			{ "freecards", 20 },
			{ POWERUPS, 140 },
			{"regular_price", "130" },
			{ "on_sale", true },
			{ "highest_purchase", 39.99 },
			{ PRICE, 39.99 },
		},
		new Dictionary<string, object>()
		{
			{ "id", "vegas_solitaire_bundle9" },
			{ CREDITS, CP6 },
			{ "freecards", 40 },
			{ POWERUPS, 250 },
			{"regular_price", "300" },
			{ "on_sale", true },
			{ "highest_purchase", 89.99 },
			{ PRICE, 89.99 },
		},
    };

    /// <summary>
    /// GetListToUseForGame returns null for KEYS, so lookups by type do not reach these entries
    /// through it.
    /// </summary>
    static List<Dictionary<string, object>> KeyPackages = new List<Dictionary<string, object>>()
    {
        new Dictionary<string, object>()
        {
            { "id", "vegas_solitaire_keys1" },
            { KEYS, 3 },
			{"regular_price", "0.99" },
			{ "on_sale", false },
			{ PRICE, 0.99 },
        },
        new Dictionary<string, object>()
        {
            { "id", "vegas_solitaire_keys2" },
            { KEYS, 16 },
			{"regular_price", "4.99" },
			{ "on_sale", false },
			{ PRICE, 4.99 },
        },
        new Dictionary<string, object>()
        {
            { "id", "vegas_solitaire_keys3" },
            { KEYS, 35 },
			{"regular_price", "9.99" },
			{ "on_sale", false },
			{ PRICE, 9.99 },
        },
        new Dictionary<string, object>()
        {
            { "id", "vegas_solitaire_keys4" },
            { KEYS, 100 },
			{"regular_price", "19.99" },
			{ "on_sale", false },
			{ PRICE, 19.99 },
        },
        new Dictionary<string, object>()
        {
            { "id", "vegas_solitaire_keys5" },
            { KEYS, 300 },
			{"regular_price", "49.99" },
			{ "on_sale", false },
			{ PRICE, 49.99 },
        }
    };

    /// <summary>
    /// Like the key packs, these are not returned by GetListToUseForGame, which maps EGGS to null.
    /// </summary>
    static List<Dictionary<string, object>> EggPackages = new List<Dictionary<string, object>>()
    {
        new Dictionary<string, object>()
        {
            { "id", "vegas_solitaire_eggs2" },
            { EGGS, 3 },
			{"regular_price", "4.99" },
			{ "on_sale", false },
			{ PRICE, 1.99 },
        },
        new Dictionary<string, object>()
        {
            { "id", "vegas_solitaire_eggs3" },
            { EGGS, 6 },
			{"regular_price", "9.99" },
			{ "on_sale", false },
			{ PRICE, 9.99 },
        },
        new Dictionary<string, object>()
        {
            { "id", "vegas_solitaire_eggs4" },
            { EGGS, 15 },
			{"regular_price", "19.99" },
			{ "on_sale", false },
			{ PRICE, 19.99 },
        },
        new Dictionary<string, object>()
        {
            { "id", "vegas_solitaire_eggs5" },
            { EGGS, 50 },
			{"regular_price", "49.99"},
			{ "on_sale", false },
			{ PRICE, 49.99 },
        },
    };

    /// <summary>
    /// Powerup amounts sit under the POWERUPS key, not CREDITS.
    /// </summary>
    static List<Dictionary<string, object>> PowerupPackages = new List<Dictionary<string, object>>()
    {
        new Dictionary<string, object>()
        {
            { "id", "vegas_solitaire_powerups1" },
            { POWERUPS, 20 },
			{"regular_price", "1.99" },
			{ "on_sale", false },
			{ PRICE, 1.99 },
        },
        new Dictionary<string, object>()
        {
            { "id", "vegas_solitaire_powerups2" },
            { POWERUPS, 55 },
			{"regular_price", "4.99" },
			{ "on_sale", false },
			{ PRICE, 4.99 },
        },
        new Dictionary<string, object>()
        {
            { "id", "vegas_solitaire_powerups3" },
            { POWERUPS, 115 },
			{"regular_price", "9.99" },
			{ "on_sale", false },
			{ PRICE, 9.99 },
        },
        new Dictionary<string, object>()
        {
            { "id", "vegas_solitaire_powerups4" },
            { POWERUPS, 240 },
			{"regular_price", "19.99" },
			{ "on_sale", false },
			{ PRICE, 19.99 },
        },
        new Dictionary<string, object>()
        {
            { "id", "vegas_solitaire_powerups5" },
            { POWERUPS, 625 },
			{"regular_price", "49.99" },
			{ "on_sale", false },
			{ PRICE, 49.99 },
        },
        new Dictionary<string, object>()
        {
            { "id", "vegas_solitaire_powerups6" },
            { POWERUPS, 1300 },
			{"regular_price", "99.99" },
			{ "on_sale", false },
			{ PRICE, 99.99 },
		},
    };

    private static Dictionary<string, int> selection;

    /// <summary>
    /// Derives credits per unit of price from the first credit pack: 1000 credits at 1.99 give 1000
    /// / 1.99 ≈ 502.5. Dividing the int by a float keeps the fraction.
    /// </summary>
    public static float GetAmountPerUnitSpent()
    {
        List<Dictionary<string,object>> list = GetListToUseForGame(PackagesManager.CREDITS);
        JsonDictionary smallestPack = new JsonDictionary(list[0]);
        float price = smallestPack.getFloat( PackagesManager.PRICE, 0 );
        int credits = smallestPack.getInt(PackagesManager.CREDITS, 0 );
        return credits/price;
    }

    /// <summary>
    /// Indexes the bundle catalog directly, so an index outside 0..Count-1 throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    public static JsonDictionary GetBundleByIndex(int index)
    {
        return new JsonDictionary( GetListToUseForGame(BUNDLES)[index] );
    }

    /// <summary>
    /// Scans linearly for an exact, case-sensitive id and returns the first match, or null when
    /// none matches.
    /// </summary>
    public static JsonDictionary GetBundleById(string bundleId)
    {
        List<Dictionary<string, object>> bundles = GetListToUseForGame(BUNDLES);
        foreach (var item in bundles)
        {
            if(item["id"].ToString() == bundleId)
            {
                return new JsonDictionary(item);
            }
        }

        return null;
    }

    /// <summary>
    /// Reports 0 if the catalog lookup yields null.
    /// </summary>
    public static int GetBundlesCount()
    {
        List<Dictionary<string, object>> bundles = GetListToUseForGame(BUNDLES);
        return (bundles != null) ? bundles.Count : 0;
    }

    /// <summary>
    /// KEYS and EGGS yield null, so callers that index or iterate the result need a non-null
    /// catalog. CREDITS and any unrecognized string, including null, fall to the default branch and
    /// get the credit packs.
    /// </summary>
    static List<Dictionary<string, object>> GetListToUseForGame(string packageType)
    {
        switch (packageType)
        {
            case KEYS: 
                return null;
            case POWERUPS:
                return PowerupPackages;
            case EGGS:
                return null;
            case BUNDLES:
                return Bundles;
            case SPECIAL:
                return SpecialPackages;
            default:
                return CreditPackages;
        }
    }

	/// <summary>
	/// Reads the CREDITS entry, with any bonus applied, whatever packageType is, because the
	/// single-argument GetTotalAmountByPackage overload is used.
	/// </summary>
	public static int GetCreditsAmountByIndex(string packageType, int packageIndex)
	{
        List<Dictionary<string,object>> list = GetListToUseForGame(packageType);
        return GetTotalAmountByPackage(list[packageIndex]);
	}

	/// <summary>
	/// Returns the charged price, passing 1 as the fallback to getFloat.
	/// </summary>
	public static float GetSalePriceByIndex(string packageType, int index)
	{
        List<Dictionary<string,object>> list = GetListToUseForGame(packageType);
        return new JsonDictionary(list[index]).getFloat( PRICE, 1f);
	}

	/// <summary>
	/// regular_price is a string in most catalogs and a number in the first four bundles, so
	/// getFloat receives both forms depending on the entry.
	/// </summary>
	public static float GetPriceByIndex(string packageType, int index)
	{
        List<Dictionary<string,object>> list = GetListToUseForGame(packageType);
        return new JsonDictionary(list[index]).getFloat( "regular_price", 1f);
	}

    /// <summary>
    /// A type that maps to a null catalog makes list[index] throw NullReferenceException.
    /// </summary>
    public static JsonDictionary GetPackageByIndex(string packageType, int index)
    {
        List<Dictionary<string, object>> list = GetListToUseForGame(packageType);
        return new JsonDictionary(list[index]);
    }

    /// <summary>
    /// Wraps a raw dictionary and defers to the JsonDictionary overload.
    /// </summary>
    public static int GetTotalAmountByPackage(System.Collections.IDictionary thePack)
    {
        return GetTotalAmountByPackage(new JsonDictionary(thePack));
    }

    /// <summary>
    /// Builds a multiplier by treating the bonus as the digits after "1.". A one-digit bonus is
    /// zero-padded, so "5" becomes 1.05 rather than 1.5. With 2500 credits and bonus "20", the
    /// result is 2500 * 1.20 = 3000. A missing bonus falls back to "0", giving 1.00. More than two
    /// digits read as further decimals, so "150" gives 1.150. The invariant culture keeps the dot
    /// as separator on every locale.
    /// </summary>
    public static int GetTotalAmountByPackage(JsonDictionary thePack)
    {
        string amountBonus = thePack.getString("bonus", "0");
        if (amountBonus.Length == 1)
        {
            amountBonus = "0"+amountBonus;
        }

        float bonusAmount = float.Parse("1."+amountBonus, System.Globalization.CultureInfo.InvariantCulture);
        // Math.Round defaults to banker's rounding, so exact halves go to the even integer.
        return (int)Math.Round(thePack.getInt(CREDITS, 100) * bonusAmount);
    }

    /// <summary>
    /// Applies the same bonus rule to the amount under currencyType, e.g. POWERUPS 20 with bonus
    /// "50" gives 20 * 1.50 = 30.
    /// </summary>
    public static int GetTotalAmountByPackage(JsonDictionary thePack, string currencyType)
    {
        string amountBonus = thePack.getString("bonus", "0");

        if (amountBonus.Length == 1)
        {
            amountBonus = "0" + amountBonus;
        }

        float bonusAmount = float.Parse("1." + amountBonus, System.Globalization.CultureInfo.InvariantCulture);
        return (int)Math.Round(thePack.getInt(currencyType, 100)*bonusAmount);
    }

    /// <summary>
    /// Out-of-range indexes throw, and a type mapped to null throws before indexing.
    /// </summary>
    public static string GetIdByIndex(string packageType, int packageIndex)
    {
        List<Dictionary<string,object>> list = GetListToUseForGame(packageType);
        return list[packageIndex]["id"].ToString();
    }

    /// <summary>
    /// Exposes GetPackagesByType as a non-generic IList, passing a null result through.
    /// </summary>
    public static System.Collections.IList GetPackages(string packageType)
    {
        return GetPackagesByType(packageType);
    }

    /// <summary>
    /// Builds a new list that wraps each catalog entry in order, or returns null when the type maps
    /// to no catalog.
    /// </summary>
    public static List<JsonDictionary> GetPackagesByType(string packageType)
    {
        List<Dictionary<string, object>> list = GetListToUseForGame(packageType);
        List<JsonDictionary> packages = new List<JsonDictionary>();

        if (list != null)
        {
            for (int i = 0; i < list.Count; i++)
            {
                packages.Add(new JsonDictionary(list[i]));
            }
            return packages;
        }
        else return null;
    }

	/// <summary>
	/// Matches when packageId contains a special id, so longer ids that embed one also match, and
	/// the first such entry in list order wins. NumberStyles.Any with the invariant culture parses
	/// the string PRICE, such as "4.99". An id with no match is logged as an error and priced at
	/// 0.99.
	/// </summary>
	public static float GetPriceForSpecialPurchase(string packageId)
	{
        foreach (var item in SpecialPackages) {
            if (packageId.Contains(item["id"].ToString()))
            {
                return float.Parse(item[ PRICE ].ToString(), System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture);
            }
        }

        Debug.LogError("PackagesManager :: Purchase "+packageId+" needs to be added to special packages.");
        return 0.99f;
	}

    /// <summary>
    /// Picks the catalog from the id text first, then scans it for an exact id. Ids inferred as
    /// KEYS or EGGS get a null catalog, and iterating it throws NullReferenceException. When
    /// nothing matches, the method logs a warning and returns null.
    /// </summary>
    public static JsonDictionary GetPackageById(string packageId)
    {
        string packageKind = InferPackageKind( packageId );
        List<Dictionary<string, object>> packages = GetListToUseForGame( packageKind );

        foreach(var p in packages)
        {
            if ((p["id"].ToString()) == packageId)
            {
                return new JsonDictionary( p );
            }
        }

        Debug.LogWarning("No package found for id "+packageId);

        return null;
    }

    /// <summary>
    /// Checks substrings in a fixed order, and the first hit decides. "bundle" is matched in
    /// singular form because bundle ids read like vegas_solitaire_bundle6. Ids containing none of
    /// these, such as the free_card ones, fall through to SPECIAL.
    /// </summary>
    static string InferPackageKind( string packageId )
    {
        if (packageId.LastIndexOf(CREDITS) > -1) return CREDITS;
        if (packageId.LastIndexOf( KEYS ) > -1) return KEYS;
        if (packageId.LastIndexOf( POWERUPS ) > -1) return POWERUPS;
        if (packageId.LastIndexOf( EGGS ) > -1) return EGGS;
        if (packageId.LastIndexOf( "bundle" ) > -1) return BUNDLES;

        return SPECIAL;
    }
}
