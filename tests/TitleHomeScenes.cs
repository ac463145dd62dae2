// Test helper: the few objects the title, opening and home scenes held and the prefabs their jobs
// load (the scene and prefab files were not written): only what the code reads. It builds with
// host/Build.cs's blocks (SceneUI, Manager, Child, Add, Set, Fill, Button) over EndingsGalleryScenes.App.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using static Build;
using static EndingsGalleryScenes;

public static class TitleHomeScenes
{
	/// <summary>The app objects, the start's title, opening, home and stage-clear scenes and its prefabs; the
	/// other scenes they move to are a bare UI Root (a scene change puts its fade panel there).</summary>
	public static void Register()
	{
		App();
		AbdlManager.Instance.bundleNames = new[] { "bg", "still" };
		foreach (string name in new[] { "ChapterTitle", "Game", "StageSelect", "Gallery", "MyRoom", "SpecialStory" })
			SceneManager.Register(name, () => SceneUI());
		SceneManager.Register("LoadForGame", SceneTable.Scene("LoadForGame"));
		SceneManager.Register("Title", SceneTable.Title);
		SceneManager.Register("OP", SceneTable.OP);
		SceneManager.Register("Home", SceneTable.Home);
		Prefabs.Register();
	}
}
