/*
 * Serializable ProductConfig subtype that adds an Apple ID string for Mac.
 */
using System;

using UnityEngine;

[Serializable]
public class MacConfig : ProductConfig
{
	public string appleId = "iTunes Connect Apple ID";
}
