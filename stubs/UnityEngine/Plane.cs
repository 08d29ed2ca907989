// Stand-in for UnityEngine.Plane: a plane (normal, distance from the origin) and ray casts against it.
using System;

namespace UnityEngine
{
	public struct Plane
	{
		public Vector3 normal;
		public float distance;
		public Plane(Vector3 inNormal, Vector3 inPoint) { normal = inNormal.normalized; distance = -Vector3.Dot(normal, inPoint); }
		public bool Raycast(Ray ray, out float enter)
		{
			float vd = Vector3.Dot(ray.direction, normal), od = -Vector3.Dot(ray.origin, normal) - distance;
			if (Math.Abs(vd) < 1e-6f) { enter = 0; return false; }
			enter = od / vd;
			return enter > 0;
		}
	}
}
