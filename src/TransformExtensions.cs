/*
 * Transform shortcuts used across the scenes. FindChild returns the GameObject at a child path
 * under a GameObject (inactive children included, as Transform.Find finds them), or null; it is
 * called both as an extension (goBgZm.FindChild("item_gun")) and statically
 * (TransformExtensions.FindChild(goBgZm, "item_gun")). SetLocalPositionY moves only the local y,
 * SetLocalScale sets the local scale from three numbers.
 */
using UnityEngine;

public static class TransformExtensions
{
	public static GameObject FindChild(this GameObject go, string path)
	{
		Transform tf = go.transform.Find(path);
		return (null == tf) ? null : tf.gameObject;
	}

	public static void SetLocalPositionY(this Transform tf, float y)
	{
		Vector3 v3Pos = tf.localPosition;
		v3Pos.y = y;
		tf.localPosition = v3Pos;
	}

	public static void SetLocalScale(this Transform tf, float x, float y, float z)
	{
		tf.localScale = new Vector3(x, y, z);
	}
}
