/*
 * Serializable ProductConfig subtype for Facebook that adds no fields of its own.
 */
using System;

using UnityEngine;

[Serializable]
public class FacebookConfig : ProductConfig
{
}
