// Stand-ins for namespaces that src/ only imports: UnityEngine.Networking and UnityEngine.Events
// (Unity engine) and SimpleJSON (a JSON library). Nothing from them is used; a namespace reaches
// another assembly only with a type in it, hence the empty markers.
namespace UnityEngine.Networking
{
    internal static class NamespaceMarker
    {
    }
}

namespace UnityEngine.Events
{
    internal static class NamespaceMarker
    {
    }
}

namespace SimpleJSON
{
    internal static class NamespaceMarker
    {
    }
}
