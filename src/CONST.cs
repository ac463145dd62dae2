/*
 * Small integer constants the scripts compare saved flags, indexes and digit strings with.
 * They are constants so that switch cases can use them.
 */
public static class CONST
{
	public const int ZERO = 0;
	public const int ONE = 1;
	public const int TWO = 2;
	/// <summary>A saved flag that is set (Purchased.* 0:未, 1:済).</summary>
	public const int ON = 1;
}
