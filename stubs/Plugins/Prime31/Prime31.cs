// Stand-in for Prime31's plugins: MonoBehaviourGUI, the base of their demo GUI managers, and the namespaces
// P31RestKit and P31Utility.Utilities, which scripts import but use no type of (a namespace of another
// assembly exists only through a type, hence the empty markers).
using UnityEngine;

namespace Prime31
{
	public class MonoBehaviourGUI : MonoBehaviour { }
}

namespace P31RestKit
{
	internal static class NamespaceMarker { }
}

namespace P31Utility.Utilities
{
	internal static class NamespaceMarker { }
}
