// Stand-in for the KZ host's KZControls namespace, which the add-in imports.
namespace KZControls { internal static class NamespaceMarker { } }
