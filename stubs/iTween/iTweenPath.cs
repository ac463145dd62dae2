// Stand-in for iTween's iTweenPath: a component holding a named list of points; each enabled one
// is listed in iTweenPath.paths under its name, and GetPath gives its points for iTween's "path".
using System.Collections.Generic;
using UnityEngine;

public class iTweenPath : MonoBehaviour
{
	public static Dictionary<string, iTweenPath> paths = new Dictionary<string, iTweenPath>();

	public string pathName = "";
	public List<Vector3> nodes = new List<Vector3>();

	void OnEnable()
	{
		paths[pathName] = this;
	}

	/// <summary>The points of the path of that name, or null (logged) when none is listed.</summary>
	public static Vector3[] GetPath(string requestedName)
	{
		if (requestedName != null && paths.TryGetValue(requestedName, out iTweenPath p) && p != null) return p.nodes.ToArray();
		Debug.LogError("iTweenPath: no path is named \"" + requestedName + "\"");
		return null;
	}
}
