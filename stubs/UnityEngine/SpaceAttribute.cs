// Stand-in for UnityEngine.SpaceAttribute: an inspector gap above a field.
namespace UnityEngine
{
	public class SpaceAttribute : PropertyAttribute
	{
		public readonly float height;
		public SpaceAttribute(float height) { this.height = height; }
	}
}
