// Stand-in for NGUI's NGUITools, with the three helpers this game added to it:
// AddChild(parent, resourcesPath), DestroyBoxCollider and DisableBoxCollider.
using UnityEngine;

public static class NGUITools
{
	/// <summary>Clones the prefab under the parent, named as the prefab, on the parent's layer, at the parent's origin.</summary>
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = parent != null ? Object.Instantiate(prefab, parent.transform, false) : Object.Instantiate(prefab);
		go.name = prefab.name;
		if (parent != null)
		{
			Transform t = go.transform;
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
			t.localScale = Vector3.one;
			go.layer = parent.layer;
		}
		return go;
	}

	/// <summary>Loads the prefab at the Resources path (a blank placeholder where there is none) and adds a clone of it under the parent.</summary>
	public static GameObject AddChild(GameObject parent, string resourcesPath)
	{
		return AddChild(parent, Resources.Load<GameObject>(resourcesPath));
	}

	/// <summary>Destroys the object at the end of the frame; a GameObject leaves its parent at once.</summary>
	public static void Destroy(Object obj)
	{
		if (obj == null) return;
		if (obj is GameObject go) go.transform.SetParent(null);
		Object.Destroy(obj);
	}

	public static void DestroyImmediate(Object obj)
	{
		if (obj != null) Object.DestroyImmediate(obj);
	}

	public static void SetActive(GameObject go, bool state)
	{
		if (go != null) go.SetActive(state);
	}

	/// <summary>Removes the object's box collider, so taps no longer reach it.</summary>
	public static void DestroyBoxCollider(GameObject go)
	{
		if (go == null) return;
		BoxCollider bc = go.GetComponent<BoxCollider>();
		if (bc != null) Object.Destroy(bc);
	}

	/// <summary>Turns the object's box collider on or off (false: taps no longer reach it).</summary>
	public static void DisableBoxCollider(GameObject go, bool enabled)
	{
		if (go == null) return;
		BoxCollider bc = go.GetComponent<BoxCollider>();
		if (bc != null) bc.enabled = enabled;
	}
}
