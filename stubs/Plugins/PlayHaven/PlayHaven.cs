// Stand-in for the PlayHaven SDK's namespace, which a script imports but uses no type of; a namespace of
// another assembly exists only through a type, hence the empty marker.
namespace com.playhaven
{
	internal static class NamespaceMarker { }
}
