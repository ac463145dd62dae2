/*
 * The backgrounds and their zoom views (Resources "Bg/<name>" and "ZoomBg/<name>" under the asset
 * bundles' folder), registered as prefabs from one plain table, Backgrounds.csv beside the program,
 * since the prefab files were not written. A row a child object: the prefab, the object's path under
 * it, whether it starts active, the method its tap sends to the scene's manager with the object's
 * name (ctrlAction for a search tap, as the prefab's button did; "method:N" sends the number N
 * instead, "method:a|b" the strings a and b; empty for none), the components
 * the code gets from it (separated by ';'; an empty path is the prefab's root), and the inspector values the prefab held (separated by
 * ';'): "field=value" sets a field or property of the first of the row's components that has it,
 * "Type.field=value" that of the object's component Type (BoxCollider.enabled=0 starts the object
 * with its collider off). A value is a number (0 or 1 for a bool), a text, the path of an object in
 * the same prefab for a GameObject or component field, or values separated by '|' for an array.
 * A prefab with no row is the blank placeholder. A zoom view's taps are drawn above the OverRay the
 * code puts under it (Build.AboveOverRay).
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine;
using MyBtnLib;

public static partial class Prefabs
{
	/// <summary>Where AbdlManager loads the backgrounds from when it reads Resources.</summary>
	const string BundleFolder = "AssetBundle/AssetBundleResources/";

	/// <summary>Registers every prefab Backgrounds.csv names.</summary>
	static void RegisterBackgrounds()
	{
		var rows = new Dictionary<string, List<string[]>>();
		string[] lines = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Backgrounds.csv"));
		for (int i = 1; i < lines.Length; i++)
		{
			string[] cells = lines[i].Split(',');
			if (cells.Length < 2) continue;
			if (!rows.TryGetValue(cells[0], out List<string[]> list)) rows[cells[0]] = list = new List<string[]>();
			list.Add(cells);
		}
		foreach (KeyValuePair<string, List<string[]>> prefab in rows)
		{
			List<string[]> objects = prefab.Value;
			string path = prefab.Key;
			int depth = path.StartsWith("ZoomBg/") ? Build.AboveOverRay : 0;
			Resources.RegisterPrefab(BundleFolder + path, () => Background(Path.GetFileName(path), objects, depth));
		}
	}

	/// <summary>A background or zoom view: its child objects, on or off, with their taps (at the depth given, where
	/// not 0), components and values.</summary>
	static GameObject Background(string name, List<string[]> objects, int depth)
	{
		GameObject go = new GameObject(name);
		foreach (string[] cells in objects)
		{
			string[] tap = (cells.Length > 3 ? cells[3] : "").Split(':');
			GameObject obj = tap[0] == "" ? Build.Child(go, cells[1])
				: Build.Button(go, cells[1], method: tap[0], arg: tap.Length > 1 && int.TryParse(tap[1], out int n) ? n : null);
			if (tap[0] != "" && tap.Length == 1) obj.GetComponent<BtnMng>().DataType = BtnData.EnumBtnDataType.ObjectName;
			else if (tap.Length > 1 && !int.TryParse(tap[1], out _)) obj.GetComponent<BtnMng>().Argument_strArr = tap[1].Split('|');
			if (cells.Length > 4)
				foreach (string type in cells[4].Split(';', StringSplitOptions.RemoveEmptyEntries))
				{
					Type t = TypeNamed(type);
					if (obj.GetComponent(t) == null) obj.AddComponent(t);
					if (t == typeof(Am_Common)) AmClip(obj);
				}
			if (depth != 0 && obj.GetComponent<Collider>() != null) (obj.GetComponent<UIWidget>() ?? obj.AddComponent<UIWidget>()).depth = depth;
			if (cells.Length > 2 && cells[2] == "0") obj.SetActive(false);
		}
		// The values last, as they may name objects of later rows.
		foreach (string[] cells in objects)
			if (cells.Length > 5)
				foreach (string setting in cells[5].Split(';', StringSplitOptions.RemoveEmptyEntries))
					SetValue(go, go.transform.Find(cells[1]).gameObject, cells[4].Split(';', StringSplitOptions.RemoveEmptyEntries), setting);
		return go;
	}

	/// <summary>Sets one "field=value" or "Type.field=value" of the row's object, as its inspector did.</summary>
	static void SetValue(GameObject root, GameObject obj, string[] types, string setting)
	{
		string[] pair = setting.Split('=', 2);
		string[] name = pair[0].Split('.');
		string member = name[name.Length - 1];
		foreach (string type in name.Length > 1 ? new[] { name[0] } : types)
		{
			Component c = obj.GetComponent(TypeNamed(type));
			if (c == null) continue;
			FieldInfo f = c.GetType().GetField(member, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			PropertyInfo p = f == null ? c.GetType().GetProperty(member) : null;
			if (f != null) f.SetValue(c, Value(root, pair[1], f.FieldType));
			else if (p != null) p.SetValue(c, Value(root, pair[1], p.PropertyType));
			else continue;
			return;
		}
		throw new ArgumentException("no field " + setting + " on " + obj.name);
	}

	/// <summary>The text as a value of the type: a number, a text, the object at a path in the prefab (or its component), or an array.</summary>
	static object Value(GameObject root, string text, Type type)
	{
		if (type.IsArray)
		{
			string[] parts = text.Split('|');
			Array a = Array.CreateInstance(type.GetElementType(), parts.Length);
			for (int i = 0; i < parts.Length; i++) a.SetValue(Value(root, parts[i], type.GetElementType()), i);
			return a;
		}
		if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
		{
			Transform t = root.transform.Find(text) ?? throw new ArgumentException("no object " + text + " in " + root.name);
			return type == typeof(GameObject) ? t.gameObject : t.GetComponent(type);
		}
		if (type == typeof(bool)) return text == "1";
		return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
	}

	/// <summary>An Am_Common's clip (the clip's own file was not written): named after its object, of 1 s, its end
	/// sending Animation_Finished, which calls back the code that played it.</summary>
	static void AmClip(GameObject obj)
	{
		var clip = new AnimationClip { name = obj.name, length = 1f };
		clip.AddEvent(new AnimationEvent { functionName = "Animation_Finished", time = 1f });
		obj.AddComponent<Animation>().AddClip(clip, clip.name);
		Build.Set(obj.GetComponent<Am_Common>(), "strAnimationName", clip.name);
	}

	/// <summary>The game's, NGUI's or the engine's component class of that name.</summary>
	static Type TypeNamed(string name)
	{
		foreach (System.Reflection.Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			foreach (Type t in a.GetTypes())
				if (t.Name == name && typeof(Component).IsAssignableFrom(t)) return t;
		throw new ArgumentException("no component class " + name);
	}
}
