/*
 * Serializable ProductConfig subtype that adds a keychain access group string for iOS.
 */
using System;

using UnityEngine;

[Serializable]
public class IosConfig : ProductConfig
{
	public string KEYCHAIN_ACCESS_GROUP = "(PROG) TEAM_ID_PLACEHOLDER";
}
