// Test helper for the endings, special-story and gallery jobs: the few objects their scenes and
// prefabs held (the scene and prefab files were not written), built with host/Build.cs's blocks;
// the app the tests start from (Build.AppObjects, the Load scene, its fade panel) and what the tests
// drive the scenes with (taps, labels, sounds played).
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using MyBtnLib;
using static Build;

public static class EndingsGalleryScenes
{
	// ---- the app ---------------------------------------------------------------------------

	/// <summary>The objects InitApp keeps for the whole run, the Load scene a scene change passes
	/// through, its fade panel, and an empty scene for each name given (scenes of other areas).</summary>
	public static void App(params string[] otherScenes)
	{
		Build.AppObjects();
		GlobalData.PopUpView = false;
		Resources.RegisterPrefab("Effect/BlackFadeOut_Panel", Prefabs.BlackFadeOut_Panel);
		SceneManager.Register("Load", SceneTable.Load);
		foreach (string name in otherScenes)
			SceneManager.Register(name, () => new GameObject(name));
		Player.Step();
	}

	/// <summary>How many times the sound was played (AudioManager keeps one AudioSource per sound).</summary>
	public static int Played(string sound)
	{
		Transform t = AudioManager.instance.transform.Find(sound);
		return t == null ? 0 : t.GetComponent<AudioSource>().PlayCount;
	}

	/// <summary>Whether the sound is playing now.</summary>
	public static bool Playing(string sound)
	{
		Transform t = AudioManager.instance.transform.Find(sound);
		return t != null && t.GetComponent<AudioSource>().isPlaying;
	}

	// ---- driving the scenes ----------------------------------------------------------------

	/// <summary>Taps the active object at the path (from the scene's roots) and runs a frame.</summary>
	public static void Tap(string path)
	{
		GameObject go = GameObject.Find(path);
		if (go == null) throw new InvalidOperationException("no active object " + path);
		if (!UICamera.Tap(go)) throw new InvalidOperationException(path + " takes no tap now" + Commands.Run("show"));
		Player.Step();
	}

	/// <summary>The object at the path from an active root, active or not.</summary>
	public static GameObject Obj(string path)
	{
		int i = path.IndexOf('/');
		GameObject root = GameObject.Find(i < 0 ? path : path.Substring(0, i));
		Transform t = root == null || i < 0 ? root?.transform : root.transform.Find(path.Substring(i + 1));
		return t == null ? null : t.gameObject;
	}

	public static T Find<T>(string path) where T : Component => Obj(path).GetComponent<T>();

	public static string Text(string path) => Find<UILabel>(path).text;

	public static string ActiveScene => SceneManager.GetActiveScene().name;

	/// <summary>Whether the RayBlock is up (taps blocked).</summary>
	public static bool Blocked() => RayBlock.instance.RayBlockActive();

	// ---- the scenes --------------------------------------------------------------------------

	/// <summary>The endings', special stories' and gallery's scenes and prefabs (the start's, host/EndingsGallery.cs)
	/// over the title's and home's (TitleHomeScenes.Register, which makes the app).</summary>
	public static void RegisterEndingsGallery() => EndingsGalleryScene.Register();
}
