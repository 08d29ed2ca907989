// Stand-in for the namespaces of outside plugins that scripts import but use no type of (SPPAndroidMarket,
// SPPAppStore, Com.Scorpion.Json, IAP); a namespace of another assembly exists only through a type, hence the
// empty markers.
namespace SPPAndroidMarket { internal static class NamespaceMarker { } }
namespace SPPAppStore { internal static class NamespaceMarker { } }
namespace Com.Scorpion.Json { internal static class NamespaceMarker { } }
namespace IAP { internal static class NamespaceMarker { } }
