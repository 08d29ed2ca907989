// Stand-in for UnityEngine.Physics: ray casts against the bounds of the enabled colliders of active objects.
namespace UnityEngine
{
	public static class Physics
	{
		public const int DefaultRaycastLayers = -5;
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			hitInfo = new RaycastHit();
			bool found = false;
			foreach (Collider c in Object.FindObjectsOfType(typeof(Collider)))
			{
				float d;
				if (!c.enabled || (layerMask & (1 << c.gameObject.layer)) == 0 || !c.bounds.IntersectRay(ray, out d)) continue;
				if (d > maxDistance || (found && d >= hitInfo.distance)) continue;
				found = true;
				// The normal is the reversed ray direction here, not Unity's surface normal.
				hitInfo.collider = c; hitInfo.distance = d; hitInfo.point = ray.GetPoint(d); hitInfo.normal = -ray.direction;
			}
			return found;
		}
	}
}
