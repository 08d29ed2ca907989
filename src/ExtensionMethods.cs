/*
 * Small helpers on engine types: destroy all children of a transform, and copy a vector with one
 * coordinate replaced.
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
}
