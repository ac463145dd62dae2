/*
 * The scene table: what each scene file held that the code reads, since the scene files were not
 * written. Build index 0 is InitScene, 1 is InitApp, then every scene SceneLoadManager names. Each
 * scene gets the root object carrying its manager ("SceneManager", tagged so), the NGUI root its
 * UI hangs from ("UI Root", its camera tagged "MainCamera" with the UICamera, the anchors TopObj,
 * MiddleObj and BottomObj tagged "Top", "Middle" and "Bottom", the scene's RayBlock), and only the
 * objects and references its manager reads in its Awake and Start; nothing is laid out.
 * Register also registers the prefabs those scenes and their first taps load (Prefabs.cs).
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
		SceneManager.Register(SceneLoadManager.SceneName_MyRoom, MyRoom);
		SceneManager.Register(SceneLoadManager.SceneName_Gallery, Gallery);
		SceneManager.Register(SceneLoadManager.SceneName_SpecialStory, SpecialStory);
		SceneManager.Register(SceneLoadManager.SceneName_TrueEnd, TrueEnd);
		SceneManager.Register(SceneLoadManager.SceneName_AnotherEnd, AnotherEnd);
		SceneManager.Register(SceneLoadManager.SceneName_GameOver, GameOver);
		SceneManager.Register(SceneLoadManager.SceneName_GameOver2, GameOver2);
		SceneManager.Register(SceneLoadManager.SceneName_EndCredits, EndCredits);
	}

	// ---- what every scene has ------------------------------------------------------------

	/// <summary>The scene's UI: "UI Root", its camera and the three anchors, with the scene's RayBlock.</summary>
	sealed class UI
	{
		public GameObject root, camera, top, middle, bottom;
	}

	static UI MakeUI()
	{
		var ui = new UI { root = Build.Root("UI Root") };
		ui.camera = Build.Child(ui.root, "Camera");
		ui.camera.tag = "MainCamera";
		ui.camera.AddComponent<UICamera>();
		ui.top = Build.Child(ui.root, "TopObj");
		ui.top.tag = "Top";
		ui.middle = Build.Child(ui.root, "MiddleObj");
		ui.middle.tag = "Middle";
		ui.bottom = Build.Child(ui.root, "BottomObj");
		ui.bottom.tag = "Bottom";

		RayBlock block = Build.Add<RayBlock>(ui.root, "RayBlock");
		Build.Set(block, "ParentUIRoot", ui.root);
		Build.Set(block, "InstRayBlock", Resources.Load<GameObject>(Prefabs.RayBlockPanel));
		return ui;
	}

	/// <summary>The scene's manager on the "SceneManager" root, with the anchors MainSceneManager holds.</summary>
	static T Manager<T>(UI ui) where T : MainSceneManager
	{
		T sm = Build.Root("SceneManager", "SceneManager").AddComponent<T>();
		sm.goUIRootObj = ui.root;
		sm.goTopObj = ui.top;
		sm.goMiddleObj = ui.middle;
		sm.goBottomObj = ui.bottom;
		return sm;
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
		GameObject goApp = Build.Root("AppManager", "AppManager");
		AppManager app = goApp.AddComponent<AppManager>();
		goApp.AddComponent<StageDataManager>();
		app.GC_TicketManager = goApp.AddComponent<TicketManager>();
		app.GC_CoinManager = goApp.AddComponent<CoinManager>();
		app.GC_ExpManager = goApp.AddComponent<ExpManager>();
		app.GC_EarlyClearManager = goApp.AddComponent<EarlyClearManager>();

		Build.Root("PPManager").AddComponent<PPManager>();

		AbdlManager abdl = Build.Root("AbdlManager").AddComponent<AbdlManager>();
		abdl.ResourcesLoad = true;
		abdl.bundleNames = (string[])BundleNames.Clone();

		Build.Root("AudioManager").AddComponent<AudioManager>();
		Build.Root("SceneLoadManager").AddComponent<SceneLoadManager>();
		Build.Root("GlobalData").AddComponent<GlobalData>();
		Build.Root("HotelTimeManager").AddComponent<HotelTimeManager>();
		Build.Root("SocialManager", "SocialManager").AddComponent<SocialManager>();
		Build.Root("PurchaseManager").AddComponent<PurchaseManager>();
		Build.Root("TelvovoAdsManagerController").AddComponent<TelvovoAdsManagerController>();

		UI ui = MakeUI();
		Manager<SM_InitApp>(ui).gameObject.AddComponent<ToTitle>();
	}

	/// <summary>The scene between two scenes: SM_Load opens the scene SceneLoadManager recorded.</summary>
	static void Load()
	{
		Build.Root("SceneManager", "SceneManager").AddComponent<SM_Load>();
	}

	// ---- the title -----------------------------------------------------------------------

	static void Title()
	{
		UI ui = MakeUI();
		SM_Title sm = Manager<SM_Title>(ui);

		// The loading view the start button runs: the asset-bundle check, then the page SM_Title.LoadMyPage decides.
		GameLoading loading = Build.Add<GameLoading>(ui.middle, "GameLoading");
		loading.oPopupLoading = Build.Hidden(loading.gameObject, "PopupLoading");
		Build.Set(loading, "uiLabel", Build.Add<UILabel>(loading.oPopupLoading, "Label"));
		sm.mLoadingView = loading;

		// The start button: its tap sends btn_DownloadCheckDialog_click to the scene's manager.
		Build.SceneButton(ui.middle, "btn_Start", "btn_DownloadCheckDialog_click");
	}
}
