// Stand-in for NGUI's input side: UICamera (with Tap, the way the host and tests tap an object),
// UIEventListener, UIButtonColor, UIToggle with UIToggledObjects, UIProgressBar/UISlider, UIInput and UIPlaySound.
//
// Tapping: UICamera.Tap(go) does what a click on go does. As in NGUI, a tap reaches only an
// object that is active in the hierarchy and has an enabled collider (a BoxCollider: build one on
// every button, as the scenes had), and only while the UICamera that sees it is enabled. The
// camera that sees go is the UICamera on go's layer (when a UICamera is on that layer), the
// nearest one in the hierarchy among them; where no UICamera was built at all the tap goes
// through. The click is SendMessage("OnClick") to go: it calls UIEventListener.onClick, flips a
// UIToggle and reaches the game's own OnClick methods.
//
// On top: as in NGUI, a tap reaches only what is drawn on top. A screen-wide blocker is an active
// object whose enabled BoxCollider covers the screen both ways (at least Screen.width x Screen.height, as the
// talk's tap that the still viewer sets back to the screen's size; the host gives RayBlock's panel, popups' backgrounds, the talk's tap and
// MyRoom's AllNoneActive such a collider); an object drawn below an active blocker takes no tap. Drawn order is NGUI's raycast depth: the depth of
// the nearest UIPanel at or above the object x 1000, plus the depth of the object's own UIWidget (0
// where there is none); at equal depth the object later in the hierarchy is drawn above (roots in the
// order they were made, each object before its children, children in their order).
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UICamera : MonoBehaviour
{
	/// <summary>Clicks the object as a tap on the screen would; false when nothing could take the tap.</summary>
	public static bool Tap(GameObject go)
	{
		if (!Takes(go)) return false;
		go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		return true;
	}

	/// <summary>Whether a tap on the object would reach it now.</summary>
	public static bool Takes(GameObject go)
	{
		if (go == null || !go.activeInHierarchy) return false;
		Collider col = go.GetComponent<Collider>();
		return col != null && col.enabled && Allows(go) && !Covered(go);
	}

	/// <summary>Whether an active screen-wide blocker is drawn above the object.</summary>
	static bool Covered(GameObject go)
	{
		var order = new List<GameObject>();
		foreach (GameObject root in Player.LiveObjects().Where(g => g.transform.parent == null && g.activeSelf)) Walk(root.transform, order);
		int at = order.IndexOf(go), depth = Depth(go);
		for (int i = 0; i < order.Count; i++)
		{
			if (!(order[i].GetComponent<Collider>() is BoxCollider box) || !box.enabled || order[i] == go) continue;
			if (box.size.x < Screen.width || box.size.y < Screen.height) continue;
			int d = Depth(order[i]);
			if (d > depth || d == depth && i > at) return true;
		}
		return false;
	}

	static void Walk(Transform t, List<GameObject> order)
	{
		order.Add(t.gameObject);
		foreach (Transform c in t) if (c.gameObject.activeSelf) Walk(c, order);
	}

	/// <summary>NGUI's raycast depth, as the comment at the top says.</summary>
	static int Depth(GameObject go)
	{
		UIPanel panel = go.GetComponentInParent<UIPanel>();
		UIWidget widget = go.GetComponent<UIWidget>();
		return (panel != null ? panel.depth * 1000 : 0) + (widget != null ? widget.depth : 0);
	}

	/// <summary>Whether the UICamera that sees the object is enabled (true where no UICamera exists).</summary>
	static bool Allows(GameObject go)
	{
		List<UICamera> cams = Player.LiveObjects().SelectMany(g => g.GetComponents<UICamera>()).ToList();
		if (cams.Count == 0) return true;
		if (cams.Any(c => c.gameObject.layer == go.layer)) cams = cams.Where(c => c.gameObject.layer == go.layer).ToList();
		int best = cams.Max(c => SharedDepth(c.transform, go.transform));
		return cams.Where(c => SharedDepth(c.transform, go.transform) == best).Any(c => c.isActiveAndEnabled);
	}

	/// <summary>The depth of the deepest object both are under (-1 when they are in different trees).</summary>
	static int SharedDepth(Transform a, Transform b)
	{
		for (Transform t = a; t != null; t = t.parent)
			if (b.IsChildOf(t))
			{
				int depth = 0;
				for (Transform p = t.parent; p != null; p = p.parent) depth++;
				return depth;
			}
		return -1;
	}
}

/// <summary>The callbacks a tap on the object calls.</summary>
public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);

	public VoidDelegate onClick;

	void OnClick()
	{
		if (onClick != null) onClick(gameObject);
	}

	/// <summary>The listener of the object, added when it has none.</summary>
	public static UIEventListener Get(GameObject go)
	{
		UIEventListener listener = go.GetComponent<UIEventListener>();
		if (listener == null) listener = go.AddComponent<UIEventListener>();
		return listener;
	}
}

/// <summary>A button's colour; its default colour is the one the widget shows.</summary>
public class UIButtonColor : MonoBehaviour
{
	[SerializeField] Color mDefaultColor = Color.white;

	public Color defaultColor
	{
		get => mDefaultColor;
		set
		{
			mDefaultColor = value;
			UIWidget w = GetComponent<UIWidget>() ?? GetComponentInChildren<UIWidget>();
			if (w != null) w.color = value;
		}
	}
}

/// <summary>A check box: a tap flips its value; a change runs onChange with UIToggle.current set. Toggles of
/// one group (not 0) are tabs: a tap turns one on and the others of the group off, and an on one stays on.</summary>
public class UIToggle : MonoBehaviour
{
	public static UIToggle current;

	public int group;
	public bool startsActive;
	public List<EventDelegate> onChange = new List<EventDelegate>();

	[SerializeField] bool mIsActive;
	bool mStarted;

	public bool value
	{
		get => mStarted ? mIsActive : startsActive;
		set
		{
			if (!mStarted) { startsActive = value; return; }
			Set(value);
		}
	}

	void Start()
	{
		mStarted = true;
		mIsActive = !startsActive;
		Set(startsActive);
	}

	void OnClick()
	{
		if (enabled && !(group != 0 && value)) value = !value;
	}

	void Set(bool state)
	{
		if (mIsActive == state) return;
		if (state && group != 0)
			foreach (UIToggle other in FindObjectsOfType<UIToggle>())
				if (other != this && other.group == group && other.mStarted) other.Set(false);
		mIsActive = state;
		UIToggle before = current;
		current = this;
		EventDelegate.Execute(onChange);
		current = before;
	}
}

/// <summary>What a toggle shows and hides (a tab's own page): on each change of the toggle on its object, the
/// objects in activate take the toggle's value.</summary>
public class UIToggledObjects : MonoBehaviour
{
	public List<GameObject> activate = new List<GameObject>();

	void Awake()
	{
		EventDelegate.Add(GetComponent<UIToggle>().onChange, Toggle);
	}

	void Toggle()
	{
		if (!enabled) return;
		bool state = UIToggle.current.value;
		foreach (GameObject go in activate) NGUITools.SetActive(go, state);
	}
}

/// <summary>A bar whose value runs 0..1; a change runs onChange.</summary>
public class UIProgressBar : MonoBehaviour
{
	public Transform thumb;
	public List<EventDelegate> onChange = new List<EventDelegate>();

	[SerializeField] float mValue = 1f;

	public float value
	{
		get => mValue;
		set
		{
			float v = Mathf.Clamp01(value);
			if (mValue == v) return;
			mValue = v;
			EventDelegate.Execute(onChange);
		}
	}
}

public class UISlider : UIProgressBar { }

/// <summary>A text field: what the phone's keyboard types sets its value, and its label shows it.</summary>
public class UIInput : MonoBehaviour
{
	public UILabel label;

	[SerializeField] string mValue = "";

	public string value
	{
		get => mValue;
		set
		{
			mValue = value ?? "";
			if (label != null) label.text = mValue;
		}
	}
}

/// <summary>The sound a tap on the object plays, at its volume (no sound is heard here).</summary>
public class UIPlaySound : MonoBehaviour
{
	public float volume = 1f;
}
