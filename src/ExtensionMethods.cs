/*
 * Small helpers on engine types: destroy all children of a transform, and copy a vector with one
 * coordinate replaced; and one on saved text: read back a date that DateTime.ToString wrote.
 */
using UnityEngine;

public static class ExtensionMethods
{
	public static void DestroyChildren(this Transform transform)
	{
		for (int i = transform.childCount - 1; i >= 0; i--)
			Object.Destroy(transform.GetChild(i).gameObject);
	}

	public static Vector3 SetX(this Vector3 vector, float x)
	{
		vector.x = x;
		return vector;
	}

	public static Vector3 SetY(this Vector3 vector, float y)
	{
		vector.y = y;
		return vector;
	}

	// Text saved with ToString was written in whatever culture the device had then (the sortable
	// format saved now parses in any), so the current culture is tried first and the invariant one
	// next. On failure date is DateTime.MinValue.
	public static bool TryParseDate(this string text, out System.DateTime date)
	{
		return System.DateTime.TryParse(text, out date)
			|| System.DateTime.TryParse(text, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out date);
	}
}
