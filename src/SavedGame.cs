/*
 * The save slot of a suspended hand: values stored by name (ints, decimals, bools and lists of
 * ints or of int lists) and MustResume, set while a hand waits to be resumed. Everything lives in
 * PlayerPrefs, lists as JSON; SaveState writes them to disk.
 */
using System.Collections;
using System.Globalization;
using MiniJSON;
using UnityEngine;

public class SavedGame
{
	private const string PREFIX = "saved_game_";

	public bool MustResume
	{
		get { return GetBool("must_resume", false); }
		set { SetBool("must_resume", value); }
	}

	public void SetInt(string key, int value)
	{
		PlayerPrefs.SetInt(PREFIX + key, value);
	}

	public int GetInt(string key, int defaultValue = 0)
	{
		return PlayerPrefs.GetInt(PREFIX + key, defaultValue);
	}

	public void SetBool(string key, bool value)
	{
		SetInt(key, value ? 1 : 0);
	}

	public bool GetBool(string key, bool defaultValue)
	{
		return GetInt(key, defaultValue ? 1 : 0) == 1;
	}

	public void SetDecimal(string key, decimal value)
	{
		PlayerPrefs.SetString(PREFIX + key, value.ToString(CultureInfo.InvariantCulture));
	}

	public decimal GetDecimal(string key, decimal defaultValue)
	{
		string value = PlayerPrefs.GetString(PREFIX + key, string.Empty);
		return value == string.Empty ? defaultValue : decimal.Parse(value, CultureInfo.InvariantCulture);
	}

	public void SetList(string key, IList value)
	{
		PlayerPrefs.SetString(PREFIX + key, Json.Serialize(value));
	}

	public IList GetList(string key)
	{
		return Json.Deserialize(PlayerPrefs.GetString(PREFIX + key, "[]")) as IList;
	}

	public void SaveState()
	{
		PlayerPrefs.Save();
	}
}
