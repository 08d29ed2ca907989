// Stand-in for UnityEngine.PropertyAttribute: base of the attributes an inspector drawer handles.
namespace UnityEngine
{
	public abstract class PropertyAttribute : System.Attribute { }
}
