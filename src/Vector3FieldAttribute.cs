/*
 * Carries no data and only tags a Vector3 field so that a matching property drawer handles it.
 */
using UnityEngine;

public class Vector3FieldAttribute : PropertyAttribute {
	public Vector3FieldAttribute ()
	{
	}
}
