// Test helper for the additional-data download and the debug tools: the local data server with the
// bundles a test builds into a temp folder it deletes, the asset-bundle popup the title's loading
// view adds, and the development build's game scene holding the debug panel and its mini stage
// select (the scene and prefab files were not written): only what the code reads. It builds with
// host/Build.cs's blocks.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using static Build;
using static EndingsGalleryScenes;

public static class DownloadDebugScenes
{
	/// <summary>A folder served by the local data server, AbdlManager's URL pointed at it; the
	/// bundles go under Android/, where AssetBundleDownloader asks for them.</summary>
	public sealed class DataServer : IDisposable
	{
		readonly string folder = Path.Combine(Path.GetTempPath(), "abdl-" + Guid.NewGuid().ToString("N"));
		readonly string url = AbdlManager.AssetBundleURL;
		public readonly Servers.FileServer Server;

		public DataServer()
		{
			Directory.CreateDirectory(Path.Combine(folder, "Android"));
			Server = Servers.FileServer.Start(folder);
			AbdlManager.AssetBundleURL = Server.Url;
		}

		public string PathOf(string file) => Path.Combine(folder, "Android", file);

		/// <summary>Builds the bundle (with its .manifest) from text files of the given names and contents; returns its CRC.</summary>
		public uint Build(string bundle, params (string name, string text)[] files)
		{
			string src = Path.Combine(folder, "src-" + bundle);
			Directory.CreateDirectory(src);
			var paths = Array.ConvertAll(files, f => Path.Combine(src, f.name));
			for (int i = 0; i < files.Length; i++) File.WriteAllText(paths[i], files[i].text);
			return AssetBundle.Build(Path.Combine(folder, "Android"), bundle, paths);
		}

		public void Dispose()
		{
			Server.Stop();
			AbdlManager.AssetBundleURL = url;
			Directory.Delete(folder, true);
		}
	}

	/// <summary>The asset-bundle popup (the start's, Prefabs.PopUp_AssetBundle): the confirmation (download / close),
	/// the progress, and the result (play).</summary>
	public static void RegisterAssetBundlePopup() => Resources.RegisterPrefab("PopUpView/PopUp_AssetBundle", Prefabs.PopUp_AssetBundle);

	public const string DebugPanel = "UI Root/UIPanel_UI/TopUI/DebugGame";

	/// <summary>The app and the game scene of a development build: the debug panel where StageBase
	/// looks for it (its labels, the reload, mini stage select and end-flag buttons), whose mini stage
	/// select prefab holds the scroll view with chapter 5's list and its debug stage buttons.</summary>
	public static void RegisterDebugGame()
	{
		App();
		Resources.RegisterPrefab("Tests/StageSelect_Mini", StageSelect_Mini);
		SceneManager.Register("Game", () =>
		{
			UI ui = SceneUI();
			GameObject go = Child(ui.root, "UIPanel_UI/TopUI/DebugGame");
			foreach (string label in new[] { "Debug_CsvName", "Debug_CsvIndex", "Sound/Voice", "Sound/BGM", "Sound/SE", "Root/CharaRootAB",
				"Root/CharaRootCD", "Root/c6-02", "DebugVersion/LogText", "OpenFlg/EndFlg/TrueEndFlg", "ErrorLog/LogText" })
				Add<UILabel>(go, label);
			foreach (char c in "abcdef") Add<UILabel>(go, "OpenFlg/EndFlg/c7-04-" + c + "1");
			Button(go, "Btn_Reload", go, "SceneReload");
			Button(go, "Btn_StageSelect", go, "OpenStageSelect");
			Button(go, "Btn_EndFlg", go, "EndFlgView");
			Set(go.AddComponent<DebugGame>(), "StageSelect_MiniObj", Resources.Load<GameObject>("Tests/StageSelect_Mini"));
		});
	}

	/// <summary>The mini stage select: the button that scrolls to the test stage, and the scroll view
	/// (its spring at rest) holding chapter 5's list with the debug buttons of 5_1 and 5_38.</summary>
	static GameObject StageSelect_Mini()
	{
		GameObject go = new GameObject("StageSelect_Mini", typeof(UIPanel));
		SelectUIScrollview select = go.AddComponent<SelectUIScrollview>();
		GameObject scroll = Child(go, "Scroll View");
		scroll.AddComponent<UIPanel>();
		scroll.AddComponent<UIScrollView>();
		scroll.AddComponent<SpringPanel>().enabled = false;
		Set(select, "goUIScrollview", scroll);
		Button(go, "Btn_Select", go, "StartSelectObjView");
		GameObject list = Child(scroll, "CreateStageList/CreateStage_5(Clone)");
		foreach (int stage in new[] { 1, 38 })
		{
			GameObject button = Child(list, "Stg_5_" + stage);
			button.transform.localPosition = new Vector3(0f, -120f * stage, 0f);
			Button(list, "Stg_5_" + stage, button, "click_StageButtton");
			StageButtton_Debug debug = button.AddComponent<StageButtton_Debug>();
			Set(debug, "pCsvName", "5_" + stage);
			Set(debug, "pChapterNo", 5);
			Set(debug, "pStageNo", stage);
			debug.uilTitle = Add<UILabel>(button, "Label");
			debug.uilTitle.text = "5-" + stage + " %C";
			Hidden(button, "Now");
		}
		return go;
	}
}
