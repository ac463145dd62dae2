/*
 * The backgrounds and their zoom views (Resources "Bg/<name>" and "ZoomBg/<name>" under the asset
 * bundles' folder), registered as prefabs from one plain table, Backgrounds.csv beside the program,
 * since the prefab files were not written. A row a child object: the prefab, the object's path under
 * it, whether it starts active, the method its tap sends to the scene's manager with the object's
 * name (ctrlAction for a search tap, as the prefab's button did; "method:N" sends the number N
 * instead, "method:a|b" the strings a and b; empty for none), and the components
 * the code gets from it (separated by ';'). A prefab with no row is the blank placeholder.
 */
using System;
using System.Collections.Generic;
using System.IO;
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
			Resources.RegisterPrefab(BundleFolder + path, () => Background(Path.GetFileName(path), objects));
		}
	}

	/// <summary>A background or zoom view: its child objects, on or off, with their taps and components.</summary>
	static GameObject Background(string name, List<string[]> objects)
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
			if (cells.Length > 2 && cells[2] == "0") obj.SetActive(false);
		}
		return go;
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
