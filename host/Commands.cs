/*
 * The start's commands, a line of standard input each, run between two frames (Program reads them):
 *   show                   the active scene, the path and text of every active label, and the path of
 *                          every object that takes a tap now: how a person looks at the screen
 *   tap <path>             what a finger on the object does (UICamera.Tap)
 *   slide <path> <value>   sets the slider to the value (0..1) as a drag on it would, calling its change handlers
 *   type <path> <text>     types the text into the input as the phone's keyboard would (its value, shown by its label)
 *   pause, resume          OnApplicationPause(true), then (false) to every active object, as the player does when
 *                          the app goes to the background and comes back; no frame runs in between
 * A path is the object's names from its root, separated by '/'. Where one parent holds more than one
 * active object of a name (the how-to-play cells, the shop's rows, MyRoom's foods), "Name[n]" is the
 * n-th of them, counted from 1 in the children's order; show prints them so, and "Name" alone is the first.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Commands
{
	/// <summary>Runs one line and gives what it prints (no trailing newline).</summary>
	public static string Run(string line)
	{
		string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return "";
		string arg = words.Length > 1 ? words[1].Trim() : "";
		switch (words[0])
		{
			case "show": return Show();
			case "tap": return Tap(arg);
			case "slide": return Slide(arg);
			case "type": return Type(arg);
			case "pause": return Pause(true);
			case "resume": return Pause(false);
		}
		return "?? " + line + " (say: show, tap <path>, slide <path> <value>, type <path> <text>, pause, resume)";
	}

	/// <summary>Whether the app is in the background: the start runs no frame then.</summary>
	public static bool Paused { get; private set; }

	static string Pause(bool pause)
	{
		if (Paused == pause) return "== already " + (pause ? "paused" : "running");
		Paused = pause;
		foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
			t.gameObject.SendMessage("OnApplicationPause", pause, SendMessageOptions.DontRequireReceiver);
		return pause ? "== pause" : "== resume";
	}

	static string Slide(string arg)
	{
		int space = arg.LastIndexOf(' ');
		string path = space < 0 ? arg : arg.Substring(0, space);
		if (space < 0 || !float.TryParse(arg.Substring(space + 1), NumberStyles.Float, CultureInfo.InvariantCulture, out float value))
			return "?? slide " + arg + " (say: slide <path> <value from 0 to 1>)";
		GameObject go = Find(path);
		UIProgressBar bar = go == null ? null : go.GetComponent<UIProgressBar>();
		if (bar == null) return "== slide " + path + ": no such active slider";
		if (!UICamera.Takes(go)) return "== slide " + path + ": it takes no drag now";
		bar.value = value;
		return "== slide " + path + " " + bar.value.ToString(CultureInfo.InvariantCulture);
	}

	/// <summary>The path is the first words that name an active input; the text is the rest, spaces and all.</summary>
	static string Type(string arg)
	{
		int space = arg.IndexOf(' ');
		while (space > 0 && Find(arg.Substring(0, space))?.GetComponent<UIInput>() == null) space = arg.IndexOf(' ', space + 1);
		if (space < 0) return "?? type " + arg + " (say: type <path of an active input> <text>)";
		string path = arg.Substring(0, space);
		GameObject go = Find(path);
		if (!UICamera.Takes(go)) return "== type " + path + ": it takes no typing now";
		go.GetComponent<UIInput>().value = arg.Substring(space + 1);
		return "== type " + path + " " + go.GetComponent<UIInput>().value;
	}

	static string Tap(string path)
	{
		GameObject go = Find(path);
		if (go == null) return "== tap " + path + ": no such active object";
		if (!UICamera.Tap(go)) return "== tap " + path + ": it takes no tap now";
		return "== tap " + path;
	}

	/// <summary>The active scene, then "label &lt;path&gt;: &lt;text&gt;" for each active label (line breaks as \n),
	/// then "tap &lt;path&gt;" for each object that takes a tap now, in the hierarchy's order.</summary>
	static string Show()
	{
		var labels = new StringBuilder();
		var taps = new StringBuilder();
		foreach (GameObject go in Walk())
		{
			foreach (UILabel label in go.GetComponents<UILabel>())
				if (label.enabled) labels.Append("\nlabel " + PathOf(go) + ": " + label.text.Replace("\r", "").Replace("\n", "\\n"));
			if (go.GetComponent<Collider>() != null && UICamera.Takes(go)) taps.Append("\ntap " + PathOf(go));
		}
		return "== show: scene " + SceneManager.GetActiveScene().name + labels + taps;
	}

	/// <summary>The live roots that are active, in the order they were made.</summary>
	static List<Transform> Roots() => UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.parent == null).ToList();

	/// <summary>Every active object, each before its children, roots in order.</summary>
	static IEnumerable<GameObject> Walk()
	{
		var stack = new Stack<Transform>(Enumerable.Reverse(Roots()));
		while (stack.Count > 0)
		{
			Transform t = stack.Pop();
			yield return t.gameObject;
			for (int i = t.childCount - 1; i >= 0; i--)
				if (t.GetChild(i).gameObject.activeSelf) stack.Push(t.GetChild(i));
		}
	}

	/// <summary>The active objects among which an object counts its place: its active siblings, or the active roots.</summary>
	static IEnumerable<Transform> Among(Transform parent) =>
		parent == null ? Roots() : parent.Cast<Transform>().Where(c => c.gameObject.activeSelf);

	/// <summary>The object's path as show prints it and Find reads it.</summary>
	public static string PathOf(GameObject go)
	{
		var parts = new List<string>();
		for (Transform t = go.transform; t != null; t = t.parent)
		{
			List<Transform> same = Among(t.parent).Where(c => c.name == t.name).ToList();
			parts.Insert(0, same.Count > 1 ? t.name + "[" + (same.IndexOf(t) + 1) + "]" : t.name);
		}
		return string.Join("/", parts);
	}

	/// <summary>The active object at the path ("Name[n]" the n-th active one of that name), or null.</summary>
	public static GameObject Find(string path)
	{
		Transform t = null;
		foreach (string part in path.Split('/', StringSplitOptions.RemoveEmptyEntries))
		{
			string name = part;
			int n = 1;
			int open = part.LastIndexOf('[');
			if (open > 0 && part.EndsWith("]") && int.TryParse(part.Substring(open + 1, part.Length - open - 2), out int k))
			{
				name = part.Substring(0, open);
				n = k;
			}
			t = Among(t).Where(c => c.name == name).Skip(n - 1).FirstOrDefault();
			if (t == null) return null;
		}
		return t?.gameObject;
	}
}
