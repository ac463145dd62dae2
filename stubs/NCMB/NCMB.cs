// Stand-in for the NCMB (cloud backend) SDK's namespace: the game imports it and uses nothing of
// it, so it only has to exist.
namespace NCMB
{
	internal static class NamespaceMarker { }
}
