/*
 * The scene table: what each scene file held that the code reads, since the scene files were not
 * written. Build index 0 is InitScene, 1 is InitApp, then every scene SceneLoadManager names. Each
 * scene gets the root object carrying its manager ("SceneManager", tagged so), the NGUI root its
 * UI hangs from ("UI Root", its camera tagged "MainCamera" with the UICamera, the anchors TopObj,
 * MiddleObj and BottomObj tagged "Top", "Middle" and "Bottom", the scene's RayBlock), and only the
 * objects and references its manager reads in its Awake and Start; nothing is laid out.
 * The scenes are built by area (TitleHome.cs, Story.cs, StoryScenes.cs, MyRoom.cs, EndingsGallery.cs);
 * Register also registers the prefabs those scenes and their taps load (Prefabs.cs and the same files).
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public static partial class SceneTable
{
	/// <summary>The asset bundles AbdlManager downloads (the names the code loads from).</summary>
	public static readonly string[] BundleNames = { "bg", "zoombg", "chara", "zmchara", "zmitem", "still", "archive", "profile", "gallery" };

	/// <summary>Registers every scene with the stand-in SceneManager, in build order, and the prefabs.</summary>
	public static void Register()
	{
		Prefabs.Register();
		SceneManager.Register("InitScene", InitScene);
		SceneManager.Register(SceneLoadManager.SceneName_InitApp, InitApp);
		SceneManager.Register("Load", Load);
		SceneManager.Register(SceneLoadManager.SceneName_Title, Title);
		SceneManager.Register(SceneLoadManager.SceneName_OP, OP);
		SceneManager.Register(SceneLoadManager.SceneName_Home, Home);
		SceneManager.Register(SceneLoadManager.SceneName_StageSelect, StageSelect);
		SceneManager.Register(SceneLoadManager.SceneName_ChapterTitle, ChapterTitle);
		SceneManager.Register(SceneLoadManager.SceneName_Game, Game);
		SceneManager.Register(SceneLoadManager.SceneName_LoadForGame, LoadForGame);
		SceneManager.Register(SceneLoadManager.SceneName_Mission, Mission);
		MyRoomScene.Register();
		SceneManager.Register(SceneLoadManager.SceneName_GameOver, GameOver);
		SceneManager.Register(SceneLoadManager.SceneName_GameOver2, GameOver);
		EndingsGalleryScene.Register();
	}

	// ---- what every scene has ------------------------------------------------------------

	/// <summary>The scene's CSV tables: a CsvManager holding the names it loads.</summary>
	static CsvManager Tables(GameObject go, params string[] names)
	{
		CsvManager csv = go.AddComponent<CsvManager>();
		Build.Set(csv, "CsvNameList", names);
		return csv;
	}

	/// <summary>The builder the table registers under the scene's name (for tests that take a few of the scenes).</summary>
	public static System.Action Scene(string name)
	{
		switch (name)
		{
			case "ChapterTitle": return ChapterTitle;
			case "Game": return Game;
			case "LoadForGame": return LoadForGame;
			case "StageSelect": return StageSelect;
			case "Mission": return Mission;
			case "GameOver": case "GameOver2": return GameOver;
			default: throw new System.ArgumentException(name);
		}
	}

	// ---- the boot ------------------------------------------------------------------------

	/// <summary>Build index 0: InitScene, which loads build index 1 after 1.2 s.</summary>
	static void InitScene()
	{
		Build.Root("InitScene").AddComponent<InitScene>();
	}

	/// <summary>Build index 1: the objects kept for the whole run (each its own root, as DontDestroyOnLoad keeps roots).</summary>
	static void InitApp()
	{
		Build.AppObjects();

		Build.UI ui = Build.SceneUI();
		Build.Manager<SM_InitApp>(ui);
	}

	/// <summary>The scene between two scenes: SM_Load opens the scene SceneLoadManager recorded.</summary>
	public static void Load()
	{
		Build.Root("SceneManager", "SceneManager").AddComponent<SM_Load>();
	}
}
