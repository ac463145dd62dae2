/*
 * String edits for the puzzle locks. ReplaceAt puts a text in place of the characters starting at
 * an index: "0000".ReplaceAt(2, 1, "7") gives "0070" (BoxLockController keeps the digits a player
 * has dialled this way).
 */
namespace Example
{
	public static class StringExtensions
	{
		public static string ReplaceAt(this string str, int index, int length, string replace)
		{
			return str.Remove(index, System.Math.Min(length, str.Length - index)).Insert(index, replace);
		}
	}
}
