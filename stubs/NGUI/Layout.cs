// Stand-in for NGUI's scrolling and layout: UIScrollView, UIDragScrollView, SpringPanel, UIGrid
// and UITable. There is no dragging here: a scroll view moves when the game moves it, a spring
// panel eases its object to a target on the frame loop, and Reposition lays the children out in
// their order.
using System.Collections.Generic;
using UnityEngine;

/// <summary>A scrolled panel: moving it shifts the panel's clip the other way.</summary>
public class UIScrollView : MonoBehaviour
{
	[SerializeField] bool mStartKept;
	[SerializeField] Vector3 mStartPosition;
	[SerializeField] Vector2 mStartClipOffset;

	void Awake() => KeepStart();

	void KeepStart()
	{
		if (mStartKept) return;
		mStartKept = true;
		mStartPosition = transform.localPosition;
		UIPanel panel = GetComponent<UIPanel>();
		mStartClipOffset = panel != null ? panel.clipOffset : Vector2.zero;
	}

	/// <summary>Moves the content by the offset.</summary>
	public void MoveRelative(Vector3 relative)
	{
		KeepStart();
		transform.localPosition += relative;
		UIPanel panel = GetComponent<UIPanel>();
		if (panel != null) panel.clipOffset = panel.clipOffset - new Vector2(relative.x, relative.y);
	}

	/// <summary>Scrolls back to the start of the content, stopping a spring under way.</summary>
	public void ResetPosition()
	{
		KeepStart();
		SpringPanel sp = GetComponent<SpringPanel>();
		if (sp != null) sp.enabled = false;
		transform.localPosition = mStartPosition;
		UIPanel panel = GetComponent<UIPanel>();
		if (panel != null) panel.clipOffset = mStartClipOffset;
	}
}

/// <summary>Drags on the object scroll this scroll view.</summary>
public class UIDragScrollView : MonoBehaviour
{
	public UIScrollView scrollView;
}

/// <summary>Eases the object's local position to the target, shifting the panel's clip with it, then disables itself.</summary>
public class SpringPanel : MonoBehaviour
{
	public Vector3 target = Vector3.zero;
	public float strength = 10f;

	void Update()
	{
		Vector3 before = transform.localPosition;
		Vector3 after = Vector3.Lerp(before, target, 1f - Mathf.Pow(2.718282f, -strength * Time.deltaTime));
		if ((after - target).magnitude < 0.01f)
		{
			after = target;
			enabled = false;
		}
		transform.localPosition = after;
		UIPanel panel = GetComponent<UIPanel>();
		Vector3 moved = after - before;
		if (panel != null) panel.clipOffset = panel.clipOffset - new Vector2(moved.x, moved.y);
	}
}

/// <summary>Lays the children out in cells, in their order, row by row (or column by column).</summary>
public class UIGrid : MonoBehaviour
{
	public enum Arrangement { Horizontal, Vertical }

	public Arrangement arrangement = Arrangement.Horizontal;
	public int maxPerLine;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool hideInactive;

	List<Transform> ChildList()
	{
		var list = new List<Transform>();
		foreach (Transform t in transform)
			if (!hideInactive || t.gameObject.activeSelf) list.Add(t);
		return list;
	}

	/// <summary>The child at the index among those the grid lays out.</summary>
	public Transform GetChild(int index)
	{
		List<Transform> list = ChildList();
		return index < list.Count ? list[index] : null;
	}

	public void Reposition()
	{
		int x = 0, y = 0;
		foreach (Transform t in ChildList())
		{
			float z = t.localPosition.z;
			t.localPosition = arrangement == Arrangement.Horizontal
				? new Vector3(cellWidth * x, -cellHeight * y, z)
				: new Vector3(cellWidth * y, -cellHeight * x, z);
			if (++x >= maxPerLine && maxPerLine > 0) { x = 0; y++; }
		}
	}
}

/// <summary>Lays the active children out downward, each under the one before by its widget's height,
/// in rows of `columns` when columns is set.</summary>
public class UITable : MonoBehaviour
{
	public int columns;
	public Vector2 padding = Vector2.zero;
	public bool hideInactive = true;

	public void Reposition()
	{
		float x = 0f, y = 0f, rowHeight = 0f;
		int col = 0;
		foreach (Transform t in transform)
		{
			if (hideInactive && !t.gameObject.activeSelf) continue;
			UIWidget w = t.GetComponent<UIWidget>();
			float width = w != null ? w.widthForLayout : 0f, height = w != null ? w.heightForLayout : 0f;
			t.localPosition = new Vector3(x + padding.x, y - padding.y, t.localPosition.z);
			rowHeight = Mathf.Max(rowHeight, height + padding.y * 2f);
			if (columns > 0 && ++col < columns) x += width + padding.x * 2f;
			else { col = 0; x = 0f; y -= rowHeight; rowHeight = 0f; }
		}
	}
}
