// Stand-in for the Unity engine: namespaces that the code names only in `using` lines. A namespace
// of a referenced assembly is visible only if it holds a public type, so each holds one marker.

namespace UnityEngineInternal
{
    public static class NamespaceMarker
    {
    }
}

namespace UnityEngine.UI
{
    public static class NamespaceMarker
    {
    }
}

namespace UnityEngine.EventSystems
{
    public static class NamespaceMarker
    {
    }
}
