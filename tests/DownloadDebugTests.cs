// The development build's calls into the debug panel (View_StageData and the like are kept only
// where this is defined, as in the editor or a development build).
#define DEVELOPMENT_BUILD
// The additional-data download from the title's start button against the local data server, the
// debug panel and its mini stage select, and the sound manager's BGM and volumes on the stand-in
// AudioSource: each driven from its entry through the real classes on the stand-in engine.
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Build;
using static EndingsGalleryScenes;

/// <summary>
/// Each test starts from an emptied bundle cache and builds only the scenes it drives: the download
/// tests build the title, the debug tests the Game scene, and the sound test a bare AudioManager
/// object.
/// </summary>
public class DownloadDebugTests : World
{
	/// <summary>
	/// Clearing the cache here keeps a bundle downloaded by one test from being found cached by the
	/// next, so every test's downloads go to its own data server.
	/// </summary>
	public DownloadDebugTests() => Caching.ClearCache();

	/// <summary>
	/// The popup paths end in a slash so that a child's name can be appended; where the popup
	/// object itself is wanted, the slash is trimmed off.
	/// </summary>
	const string Popup = "UI Root/MiddleObj/GameLoading/PopUp_AssetBundle/";
	/// <summary>
	/// The text popup shown when a fetch fails; its Btn_Customize is the retry button.
	/// </summary>
	const string Retry = "UI Root/MiddleObj/GameLoading/PopUp_Text/BaseView/";
	const string Panel = DownloadDebugScenes.DebugPanel;

	/// <summary>The title of a player past the tutorial, whose start goes home once the data is there.</summary>
	static void Title()
	{
		TitleHomeScenes.Register();
		DownloadDebugScenes.RegisterAssetBundlePopup();
		// With the tutorial flag saved, the start button's route is the one that reaches Home once
		// the data is there.
		PlayerPrefs.SetInt("TutorialEnd.Stage1", 1);
		SceneManager.LoadNow("Title");
		Player.Step();
	}

	/// <summary>Whether the object is shown, giving a popup just shown the time to grow in (a player taps no sooner).</summary>
	static bool Shown(string path)
	{
		// GameObject.Find returns only active objects, so a hidden popup counts as not shown and
		// no time is run for it.
		if (GameObject.Find(path) == null) return false;
		Player.Run(0.3f);
		return true;
	}

	// ---- the additional-data download -------------------------------------------------------

	[Fact]
	public void TheStartFetchesTheManifestsAsksThenDownloadsTheNewDataWithItsProgressAndRecordsTheCrcs()
	{
		// Disposing at the end of the test stops the server, restores AbdlManager's URL and
		// deletes the temp folder, even when an assert fails.
		using var data = new DownloadDebugScenes.DataServer();
		uint bg = data.Build("bg", ("title1_bg.txt", "the title's background"));
		uint still = data.Build("still", ("still_01.txt", "a still"));
		Title();

		Tap("UI Root/MiddleObj/btn_Start");
		Assert.True(Shown("UI Root/MiddleObj/GameLoading/PopupLoading"));
		Assert.True(WaitWithServer(() => Shown(Popup + "BaseView/Btn_Download"), 30f));
		// When the manifests are in, the loading popup is gone and the confirmation waits; nothing
		// is loaded and no CRC is saved until the player agrees.
		Assert.False(Shown("UI Root/MiddleObj/GameLoading/PopupLoading"));
		Assert.Empty(AbdlManager.Instance.GetAllAssetBundleName());
		Assert.False(PlayerPrefs.HasKey("crc_assetbundleversioncache_bg"));

		Tap(Popup + "BaseView/Btn_Download");
		Assert.True(WaitWithServer(() => Shown(Popup + "ResultView/Btn_PlayGame")));
		// Two bundles, bg and still, are served, so the file counter ends at "2/2".
		Assert.Equal("2/2", Text(Popup + "DownloadingView/Progress_File"));
		// Each saved CRC is the one Build returned for that bundle, which is what a later start
		// compares against.
		Assert.Equal((bg.ToString(), still.ToString()), (PlayerPrefs.GetString("crc_assetbundleversioncache_bg"), PlayerPrefs.GetString("crc_assetbundleversioncache_still")));
		Assert.Equal("the title's background", AbdlManager.Instance.GetAsset<TextAsset>("bg", "title1_bg").text);

		Tap(Popup + "ResultView/Btn_PlayGame");
		Assert.True(Player.RunUntil(() => ActiveScene == "Home", 3f));
		Assert.True(AbdlManager.Instance.AssetBundleLoaded);
		Assert.Empty(Exceptions());
	}

	[Fact]
	public void WhenTheSavedCrcsMatchTheStartDownloadsWithoutAskingAndGoesOn()
	{
		using var data = new DownloadDebugScenes.DataServer();
		// Saving the CRCs that Build returns makes the saved and served versions match, the case
		// where no confirmation is shown.
		PlayerPrefs.SetString("crc_assetbundleversioncache_bg", data.Build("bg").ToString());
		PlayerPrefs.SetString("crc_assetbundleversioncache_still", data.Build("still").ToString());
		Title();

		Tap("UI Root/MiddleObj/btn_Start");
		Assert.True(WaitWithServer(() => ActiveScene == "Home", 30f));
		// The history shows the start went through Load straight to Home, with no stop for the
		// confirmation, and both bundles were still loaded.
		Assert.Equal(new[] { "Title", "Load", "Home" }, SceneManager.History);
		Assert.Equal(new[] { "bg", "still" }, AbdlManager.Instance.GetAllAssetBundleName().OrderBy(n => n));
		Assert.Empty(Exceptions());
	}

	[Fact]
	public void AFailedManifestOrBundleFetchOffersARetryThatGoesOnOnceTheServerHasIt()
	{
		using var data = new DownloadDebugScenes.DataServer();
		data.Build("bg");
		Title();

		// still.manifest is missing: the check stops and offers a retry
		Tap("UI Root/MiddleObj/btn_Start");
		// Only bg was built, so the fetch of still.manifest fails and the error popup offers a
		// retry.
		Assert.True(WaitWithServer(() => Shown(Retry + "Buttons/Btn_Customize"), 30f));
		Assert.Equal(("錯誤", "重新嘗試"), (Text(Retry + "Label_Title"), Text(Retry + "Buttons/Btn_Customize/Label")));

		// the manifest is there but not the bundle: bg comes, still fails, and the retry downloads at once
		data.Build("still");
		// Moving the bundle aside keeps still.manifest served but makes the bundle's fetch fail,
		// so the check passes and the download fails halfway.
		System.IO.File.Move(data.PathOf("still"), data.PathOf("still.away"));
		Tap(Retry + "Buttons/Btn_Customize");
		Assert.True(WaitWithServer(() => Shown(Popup + "BaseView/Btn_Download")));
		Tap(Popup + "BaseView/Btn_Download");
		Assert.True(WaitWithServer(() => Shown(Retry + "Buttons/Btn_Customize")));
		// While the retry is offered, the asset-bundle popup is no longer shown.
		Assert.False(Shown(Popup.TrimEnd('/')));

		System.IO.File.Move(data.PathOf("still.away"), data.PathOf("still"));
		Tap(Retry + "Buttons/Btn_Customize");
		Assert.True(WaitWithServer(() => ActiveScene == "Home"));
		Assert.Equal(new[] { "bg", "still" }, AbdlManager.Instance.GetAllAssetBundleName().OrderBy(n => n));
		// The failed fetches leave exceptions behind; only those of a WWW download error are
		// accepted.
		Assert.All(Exceptions(), e => Assert.StartsWith("Exception: WWW download had an error", e));
	}

	// ---- the debug tools --------------------------------------------------------------------

	[Fact]
	public void TheDebugPanelShowsTheStageAndSoundTogglesTheEndFlagsAndReloadsTheScene()
	{
		DownloadDebugScenes.RegisterDebugGame();
		SceneManager.LoadNow("Game");
		Player.Step();
		GameObject panel = Obj(Panel);
		// The panel starts inactive and DebugGame.Instance is null until the panel is activated,
		// so the debug calls below follow SetActive(true).
		Assert.False(panel.activeSelf);
		Assert.Null(DebugGame.Instance);

		panel.SetActive(true);
		GlobalData.sPlayingCsvName = "3_4";
		DebugGame.Instance.View_StageData();
		DebugGame.Instance.Set_BGMName("kowai");
		// The labels carry prefixes: the saved CSV name "3_4" reads "CSV:3_4".
		Assert.Equal(("CSV:3_4", "BGM:kowai"), (Text(Panel + "/Debug_CsvName"), Text(Panel + "/Sound/BGM")));
		Assert.Equal("PlayVersion;\n" + Application.version, Text(Panel + "/DebugVersion/LogText"));

		Tap(Panel + "/Btn_EndFlg");
		Assert.False(Obj(Panel + "/OpenFlg").activeSelf);
		Tap(Panel + "/Btn_EndFlg");
		Assert.True(Obj(Panel + "/OpenFlg").activeSelf);
		// Btn_EndFlg toggles OpenFlg, hidden by the first tap and shown by the second; each tap
		// plays the button sound once, hence 2.
		Assert.Equal(2, Played("button"));

		AudioManager.instance._PlayBGM("kowai");
		Tap(Panel + "/Btn_Reload");
		// The reload loads Game again directly, with no Load scene between the two entries.
		Assert.Equal(new[] { "Game", "Game" }, SceneManager.History);
		Player.Run(0.6f);
		// 0.6 s after the reload the BGM from before it has stopped, and the new scene's panel is
		// inactive again.
		Assert.False(Playing("kowai"));
		Assert.False(Obj(Panel).activeSelf);
		Assert.Empty(Exceptions());
	}

	[Fact]
	public void TheMiniStageSelectScrollsToItsStageAndStartsAnyStageDirectly()
	{
		DownloadDebugScenes.RegisterDebugGame();
		// Saving 5_1 as the playing stage is what shows Stg_5_1's Now object while 5_38's stays
		// hidden.
		PlayerPrefs.SetString("Playing.CsvName", "5_1");
		SceneManager.LoadNow("Game");
		Player.Step();
		Obj(Panel).SetActive(true);

		Tap(Panel + "/Btn_StageSelect");
		const string mini = "UI Root/StageSelect_Mini(Clone)/";
		const string list = mini + "Scroll View/CreateStageList/CreateStage_5(Clone)/";
		// The scene builder set this label to "5-38 %C"; opening the select replaces the %C with
		// the stage's state text.
		Assert.Equal("5-38 未解放(未クリア)", Text(list + "Stg_5_38/Label"));
		Assert.True(Obj(list + "Stg_5_1/Now").activeSelf);
		Assert.False(Obj(list + "Stg_5_38/Now").activeSelf);

		Tap(mini + "Btn_Select");
		Assert.True(Blocked());
		Player.Run(1f);
		Assert.False(Blocked());
		// Stg_5_38 sits at y = -120 × 38 = -4560, so the scroll view moving to +4560 brings it to
		// the origin; taps are blocked while it scrolls and free again after 1 s.
		Assert.Equal(new Vector3(0f, 120f * 38, 0f), Obj(mini + "Scroll View").transform.localPosition);

		Tap(list + "Stg_5_38");
		Assert.True(Player.RunUntil(() => SceneManager.History.Count == 3, 6f));
		Assert.Equal(new[] { "Game", "Load", "Game" }, SceneManager.History);
		// Starting a stage goes through Load to a fresh Game, so the history reaches three
		// entries, with the chosen stage saved and the mode set to the main story.
		Assert.Equal(("5_38", enumGameMode.MainStory), (PlayerPrefs.GetString("Playing.CsvName"), AppManager.instance.AppGameMode));
		Assert.Empty(Exceptions());
	}

	// ---- the sound manager ------------------------------------------------------------------

	[Fact]
	public void ABgmChangeFadesTheOldTrackOutAndLoopsTheNewAtTheVolumeSet()
	{
		AudioManager audio = new GameObject("AudioManager").AddComponent<AudioManager>();
		// _PlayBGM adds a child named after the track, holding its own AudioSource, which is how
		// the sources are found below.
		audio._PlayBGM("title");
		audio.SetAudioVolume(enumSoundType.BGM, 0.5f);
		AudioSource title = audio.transform.Find("title").GetComponent<AudioSource>();
		Assert.Equal((true, true, 0.5f), (title.isPlaying, title.loop, title.volume));

		// A change to kowai with title as the old track over 1 s: at 0.5 s both are below 0.5, one
		// fading out and one in; by 1.1 s title has stopped and kowai loops at the full 0.5.
		audio._PlayBGM("kowai", "title", 1f);
		AudioSource kowai = audio.transform.Find("kowai").GetComponent<AudioSource>();
		Player.Run(0.5f);
		Assert.True(title.isPlaying && title.volume < 0.5f && kowai.volume < 0.5f);
		Player.Run(0.6f);
		Assert.Equal((false, true, true, 0.5f), (title.isPlaying, kowai.isPlaying, kowai.loop, kowai.volume));
		Assert.Equal("kowai", audio.PlayBGMName);

		audio.SetAudioVolume(enumSoundType.BGM, 0.2f);
		// A volume set while kowai plays reaches it at once; the float is compared to three
		// decimal places.
		Assert.Equal(0.2f, kowai.volume, 3);
		Assert.Empty(Exceptions());
	}
}
