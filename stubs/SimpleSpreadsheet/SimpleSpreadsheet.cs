// Stand-in for the SimpleSpreadsheet library's namespace: the game imports it and uses nothing of
// it, so it only has to exist.
namespace SimpleSpreadsheet
{
	internal static class NamespaceMarker { }
}
