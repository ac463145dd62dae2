// Stand-in for Unity's immediate-mode GUI (GUI, GUIUtility): nothing is drawn; a text field gives
// back its text, and the clipboard is a string kept in memory.
namespace UnityEngine
{
	public static class GUI
	{
		public static string TextField(Rect position, string text) => text;
	}

	public static class GUIUtility
	{
		public static string systemCopyBuffer { get; set; } = "";
	}
}
