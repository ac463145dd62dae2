// The start-up, the title and its side buttons, the opening, the home and the settings: each job
// driven from its entry through the real scene managers, popups and app managers on the stand-in
// engine, with the local time server standing in for the NTP server the game asks.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Build;
using static EndingsGalleryScenes;

/// <summary>
/// Each test registers the scenes itself with TitleHomeScenes.Register, drives taps and frames
/// through the shared helpers, and ends by asserting that no exception was recorded while it ran.
/// </summary>
public class TitleHomeTests : World
{
	/// <summary>
	/// xUnit builds a new instance for each test, so this setup runs before every one of them.
	/// </summary>
	public TitleHomeTests()
	{
		// Started before any scene loads, so the time requests made by the title or home have a
		// local server to answer them.
		StartTimeServer();
		// The title copies the day's pay date into this static. Emptying it here means the
		// equality check in the title test can only pass if that test's own load set the value.
		GlobalData.stSessionTicketPayDate = string.Empty;
		// Sent is a static list. Clearing it keeps the single 'UserQtyData' event checked on first
		// start-up from being counted together with events from earlier tests.
		UnityEngine.Analytics.Analytics.Sent.Clear();
	}

	/// <summary>
	/// Only compares the active scene's name. Tests poll it with Player.RunUntil to wait out a
	/// scene change through the Load scene.
	/// </summary>
	static bool InScene(string name) => SceneManager.GetActiveScene().name == name;

	/// <summary>
	/// GameObject.Find returns null for a wrong path, so GetComponent then throws and fails the
	/// test instead of comparing against null.
	/// </summary>
	static string Label(string path) => GameObject.Find(path).GetComponent<UILabel>().text;

	/// <summary>Loads the scene; Home with the day's calendar seen (the login bonus is ShopBonusTests' job), ready for a tap.</summary>
	static void Load(string scene)
	{
		// Written before the load, so Home reads the flag as it starts. The title test shows that
		// the title sets the same key to 1 once it knows the day.
		if (scene == "Home") PlayerPrefs.SetInt("Ntp.bIsGetLoginBonus", 0);
		// LoadNow switches straight to the scene without going through Load. That is why every
		// History array asserted below begins with the scene passed here.
		SceneManager.LoadNow(scene);
		// One frame, so the scene's start-up code has run before the test looks for its objects.
		Player.Step();
		// Only Home waits here, because it is not ready for taps until the time server has
		// answered.
		if (scene == "Home") WaitForHome();
	}

	// ---- start-up ---------------------------------------------------------------------------

	[Fact]
	public void ANewSaveGetsEveryDefaultOnceAndASecondStartKeepsWhatThePlayerChanged()
	{
		// The save is empty on this first call, so every key checked below was written by the
		// start-up that Register runs.
		TitleHomeScenes.Register();

		Assert.Equal("1_0", PlayerPrefs.GetString("Playing.NextCsvName"));
		Assert.Equal((1f, 1f, 1f), (PlayerPrefs.GetFloat("Setting.BGMVolume"), PlayerPrefs.GetFloat("Setting.SEVolume"), PlayerPrefs.GetFloat("Setting.VOICEVolume")));
		Assert.Equal((1, 1), (PlayerPrefs.GetInt("Setting.VibeMode"), PlayerPrefs.GetInt("Setting.AdsCMPlayMode")));
		Assert.Equal((5, 0, 0), (PlayerPrefs.GetInt("Ticket.Free"), PlayerPrefs.GetInt("Ticket.Stock"), PlayerPrefs.GetInt("Game.Coin")));
		// The stage strings hold one character per stage: six for chapter 1 and 25 for chapter 8.
		// Only the first stage of chapter 1 starts as '1', and other tests in this class write
		// cleared stages as '2'.
		Assert.Equal("100000", PlayerPrefs.GetString("Stage01_Comp"));
		Assert.Equal(new string('0', 25), PlayerPrefs.GetString("Stage08_Comp"));
		// One character per chapter, and only chapter 1 is open on a new save.
		Assert.Equal("10000000", PlayerPrefs.GetString("Stage.OpenChapter"));
		Assert.Equal("10000000", PlayerPrefs.GetString("SpecialStory_Comp"));
		Assert.Equal("000000000", PlayerPrefs.GetString("Title.Animation"));
		Assert.Equal("000", PlayerPrefs.GetString("Common.PresentMission"));
		Assert.Equal(new string('0', 39), PlayerPrefs.GetString("Gallery.Still"));
		// The second flag defaults to -1, which is not the 0 that GetInt returns for a key that
		// was never set.
		Assert.Equal((1, -1), (PlayerPrefs.GetInt("Ntp.bIsGetFirstPresentBox"), PlayerPrefs.GetInt("Ntp.bIsGetWhiteDayAnd15kDLBonus")));

		// what the player changed by playing
		PlayerPrefs.SetFloat("Setting.BGMVolume", 0.25f);
		// These values all differ from the defaults, so the second start can keep them only if it
		// leaves keys that already exist alone.
		PlayerPrefs.SetFloat("Setting.SEVolume", 0.5f);
		PlayerPrefs.SetFloat("Setting.VOICEVolume", 0f);
		PlayerPrefs.SetInt("Setting.VibeMode", 0);
		PlayerPrefs.SetString("Playing.NextCsvName", "1_3");
		PlayerPrefs.SetString("Stage01_Comp", "222200");
		PlayerPrefs.SetInt("Ticket.Free", 2);
		PlayerPrefs.SetString("Title.Animation", "110000000");

		// The reset and a second Register act as a restart over the same PlayerPrefs.
		Player.Reset();
		TitleHomeScenes.Register();

		Assert.Equal("1_3", PlayerPrefs.GetString("Playing.NextCsvName"));
		Assert.Equal("222200", PlayerPrefs.GetString("Stage01_Comp"));
		Assert.Equal(2, PlayerPrefs.GetInt("Ticket.Free"));
		Assert.Equal(0, PlayerPrefs.GetInt("Setting.VibeMode"));
		Assert.Equal("110000000", PlayerPrefs.GetString("Title.Animation"));
		// The audio manager's maximum volumes come from the saved settings at start, so they match
		// the values set above rather than 1.
		Assert.Equal((0.25f, 0.5f, 0f), (AudioManager.instance.Max_BGM_Volme, AudioManager.instance.Max_SE_Volme, AudioManager.instance.Max_VOICE_Volme));
		// the balances are reported once, on the first start
		Assert.Single(UnityEngine.Analytics.Analytics.Sent, e => e.name == "UserQtyData");
		Assert.Empty(Exceptions());
	}

	// ---- the title --------------------------------------------------------------------------

	[Fact]
	public void TheTitlePlaysItsMusicAndAVoiceFixesTheDayAndRollsBackAnInterruptedGacha()
	{
		TitleHomeScenes.Register();
		// Set before the load, so the title's start finds an ad that was still running for the
		// first gacha.
		PlayerPrefs.SetInt("Gacha.Status", (int)GlobalData.GachaStatus.FirstTimeWatchAds);
		Load("Title");

		Assert.Equal("title", AudioManager.instance.PlayBGMName);
		Assert.True(Playing("title"));
		// The title picks one of these seven voices. None of them has played at load time.
		string[] voices = { "neko_s_01", "shihai_s_01", "ruri_s_01", "osoto_s_01", "menou_s_01", "kiriko_s_01", "atori_s_01" };
		Assert.All(voices, v => Assert.Equal(0, Played(v)));
		// After 0.9 seconds one voice has played. Summing over all seven lets the check pass
		// whichever voice was picked.
		Player.Run(0.9f);
		Assert.Equal(1, voices.Sum(Played));
		// the ad watched for the first gacha was cut off: back to its result
		Assert.Equal((int)GlobalData.GachaStatus.FirstTimeResult, PlayerPrefs.GetInt("Gacha.Status"));

		// the day of this play, from the time server
		Assert.True(WaitWithServer(() => HotelTimeManager.instance.GetDataComplete));
		// Not empty, and equal to the session static that the constructor emptied, so the title
		// both saved the day and copied it for the session.
		Assert.NotEqual("", PlayerPrefs.GetString("Ntp.iTicketPayData"));
		Assert.Equal(PlayerPrefs.GetString("Ntp.iTicketPayData"), GlobalData.stSessionTicketPayDate);
		// The title raises this flag once the day is known.
		Assert.Equal(1, PlayerPrefs.GetInt("Ntp.bIsGetLoginBonus"));

		// The same rollback is checked for the second gacha's ad, this time on a fresh title load.
		PlayerPrefs.SetInt("Gacha.Status", (int)GlobalData.GachaStatus.SecondTimeWatchAds);
		Load("Title");
		Assert.Equal((int)GlobalData.GachaStatus.SecondTimeResult, PlayerPrefs.GetInt("Gacha.Status"));
		Assert.Empty(Exceptions());
	}

	[Fact]
	public void OfflineTheTitleShowsTheInternetPopupWhoseOkReloadsTheTitle()
	{
		TitleHomeScenes.Register();
		// With no reachability the title never asks the time server, so the pay-date key stays
		// absent.
		Application.internetReachability = NetworkReachability.NotReachable;
		Load("Title");

		Assert.Equal("通信できませんでした。\nもう一度お試しください。", Label("UI Root/CheckInternetDialog(Clone)/Sprite_Popup/confirmData/confirm_Info"));
		Assert.False(PlayerPrefs.HasKey("Ntp.iTicketPayData"));

		// OK reloads the title through the Load scene. That gives three History entries, which the
		// wait below counts.
		Tap("UI Root/CheckInternetDialog(Clone)/Sprite_Popup/Btn_Yes");
		Assert.Equal(1, Played("button"));
		// Gives the reload up to 3 seconds to finish.
		Assert.True(Player.RunUntil(() => SceneManager.History.Count == 3, 3f));
		Assert.Equal(new[] { "Title", "Load", "Title" }, SceneManager.History);
		Assert.Empty(Exceptions());
	}

	[Fact]
	public void WhenTheTimeCannotBeAskedHomeShowsTheInternetPopupWhoseOkAsksAgain()
	{
		TitleHomeScenes.Register();
		// Host and port are statics. They are saved here so the steps below can restore them, and
		// the last request reaches the local server again.
		string host = NtpTimeManager.NtpHost;
		int port = NtpTimeManager.NtpPort;
		const string Internet = "UI Root/CheckInternetDialog(Clone)";

		// the request cannot be sent
		NtpTimeManager.NtpPort = 0;
		// LoadNow is used instead of Load, because Load would wait for a Home that can never get
		// the time this round.
		PlayerPrefs.SetInt("Ntp.bIsGetLoginBonus", 0);
		SceneManager.LoadNow("Home");
		// The popup appears after the send fails. The failure leaves GetDataComplete false, so
		// Home is still not ready.
		Assert.True(WaitWithServer(() => GameObject.Find(Internet) != null), "no popup after a failed send");
		Assert.Equal("通信できませんでした。\nもう一度お試しください。", Label(Internet + "/Sprite_Popup/confirmData/confirm_Info"));
		Assert.False(HotelTimeManager.instance.GetDataComplete);

		// the time server's name does not resolve (its empty label fails before any lookup leaves the machine)
		NtpTimeManager.NtpHost = "time..invalid";
		// The port is good again, so only the host name can fail this round.
		NtpTimeManager.NtpPort = port;
		Player.Run(0.5f);
		Tap(Internet + "/Sprite_Popup/Btn_Yes");
		// One frame after the tap, so the wait below cannot be satisfied by the popup that was
		// just tapped.
		Player.Step();
		Assert.True(WaitWithServer(() => GameObject.Find(Internet) != null), "no popup after a failed name lookup");
		Assert.False(HotelTimeManager.instance.GetDataComplete);

		// back online, OK asks again and the day is known
		NtpTimeManager.NtpHost = host;
		// With the real host back, the request sent by the next OK reaches the local server.
		Player.Run(0.5f);
		Tap(Internet + "/Sprite_Popup/Btn_Yes");
		// WaitForHome returns once Home has the time, and by then the popup is gone.
		WaitForHome();
		Assert.True(HotelTimeManager.instance.GetDataComplete);
		Assert.Null(GameObject.Find(Internet));
		Assert.Empty(Exceptions());
	}

	[Fact]
	public void TheStartButtonTakesAPlayerIntoTheTutorialsStageOnceTheTimeIsKnownAndAfterTheTutorialHome()
	{
		TitleHomeScenes.Register();
		// The start tests mark the bundles as loaded before tapping start. The other title tests
		// leave this unset.
		AbdlManager.Instance.AssetBundleLoaded = true;
		Load("Title");
		// The tap waits until the day is known, which is the order this test is about.
		Assert.True(WaitWithServer(() => HotelTimeManager.instance.GetDataComplete));

		Tap("UI Root/MiddleObj/btn_Start");
		// A single tap asks the ads controller for one fetch.
		Assert.Equal(1, TelvovoAdsManagerController.Instance.Fetches);
		Assert.True(WaitWithServer(() => Played("start") == 1));
		// On a new save the start leads to OP through Load.
		Assert.True(Player.RunUntil(() => InScene("OP"), 4f));
		// '1_0' has moved from NextCsvName to CsvName, and no free ticket was spent, so the count
		// is still the default 5.
		Assert.Equal(("1_0", ""), (PlayerPrefs.GetString("Playing.CsvName"), PlayerPrefs.GetString("Playing.NextCsvName")));
		Assert.Equal(5, PlayerPrefs.GetInt("Ticket.Free"));
		Assert.Equal(new[] { "Title", "Load", "OP" }, SceneManager.History);

		// back in the middle of the tutorial: that stage again
		PlayerPrefs.SetString("Playing.CsvName", "1_2");
		// CsvName is not '1_0' and the tutorial has not ended, so the start goes straight to Game
		// and keeps that CsvName.
		Load("Title");
		Tap("UI Root/MiddleObj/btn_Start");
		Assert.True(WaitWithServer(() => InScene("Game")));
		Assert.Equal("1_2", PlayerPrefs.GetString("Playing.CsvName"));

		// Once the first tutorial is marked as ended, the start goes to Home instead.
		PlayerPrefs.SetInt("TutorialEnd.Stage1", 1);
		Load("Title");
		Tap("UI Root/MiddleObj/btn_Start");
		Assert.True(Player.RunUntil(() => InScene("Home"), 3f));
		// History keeps growing across the three starts, and each of them passes through Load.
		Assert.Equal(new[] { "Title", "Load", "OP", "Title", "Load", "Game", "Title", "Load", "Home" }, SceneManager.History.ToArray());
		Assert.Empty(Exceptions());
	}

	[Fact]
	public void AStartAfter1_5WasClearedShowsErrorTitle0001AndEndsTheTutorial()
	{
		TitleHomeScenes.Register();
		AbdlManager.Instance.AssetBundleLoaded = true;
		// All six stages of chapter 1 are cleared and the next stage is in chapter 2, while
		// TutorialEnd.Stage1 was never set.
		PlayerPrefs.SetString("Stage01_Comp", "222222");
		PlayerPrefs.SetString("Playing.NextCsvName", "2_0");
		Load("Title");

		Tap("UI Root/MiddleObj/btn_Start");
		// The start shows the error popup instead of changing scene.
		Assert.True(WaitWithServer(() => GameObject.Find("UI Root/MiddleObj/PopUp_ERROR(Clone)") != null));
		Assert.Equal("ERROR:Title-0001", Label("UI Root/MiddleObj/PopUp_ERROR(Clone)/PopUpBase/Label/confirm_Info"));
		// The start records that the tutorial has ended but leaves NextCsvName as it was.
		Assert.Equal(1, PlayerPrefs.GetInt("TutorialEnd.Stage1"));
		Assert.Equal("2_0", PlayerPrefs.GetString("Playing.NextCsvName"));
		// Three seconds later History still holds only the first title, so no scene change
		// followed the error.
		Player.Run(3f);
		Assert.Equal(new[] { "Title" }, SceneManager.History);
		Assert.Empty(Exceptions());
	}

	[Fact]
	public void TheTitlePictureAndItsChapterIconsFollowTitleAnimation()
	{
		TitleHomeScenes.Register();
		// Some of the nine flags are set but not all, which gives the first picture with its frame
		// and tap prompt.
		PlayerPrefs.SetString("Title.Animation", "101000100");
		Load("Title");

		const string title = "UI Root/MiddleObj/Title/";
		Assert.Equal("title1_bg", GameObject.Find(title + "Background").GetComponent<UITexture>().mainTexture.name);
		Assert.NotNull(GameObject.Find(title + "title2flame"));
		Assert.NotNull(GameObject.Find(title + "TitleAnimatio_UI/TapStart"));
		Assert.Null(GameObject.Find(title + "TitleAnimatio_2"));
		UISprite[] icons = GameObject.Find(title + "TitleAnimatio_1").GetComponent<TitleAnimatio_1>().uisCharacterImg;
		// Pins exactly which of the twelve icons this flag string enables. There are more icons
		// than flags, so any change in how flags map to icons fails here.
		Assert.Equal(new[] { 0, 1, 3, 4, 6, 11 }, Enumerable.Range(0, 12).Where(i => icons[i].enabled));
		Assert.Equal("title_box_atori1", icons[11].spriteName);

		// every chapter's hope found: the second picture
		PlayerPrefs.SetString("Title.Animation", "111111111");
		// With all nine flags set the second picture appears, without the frame, the tap prompt or
		// the first icon set.
		Load("Title");
		Assert.Equal("title2_bg", GameObject.Find(title + "Background").GetComponent<UITexture>().mainTexture.name);
		Assert.Null(GameObject.Find(title + "title2flame"));
		Assert.Null(GameObject.Find(title + "TitleAnimatio_UI/TapStart"));
		Assert.Null(GameObject.Find(title + "TitleAnimatio_1"));
		Assert.NotNull(GameObject.Find(title + "TitleAnimatio_2"));
		Assert.Empty(Exceptions());
	}

	// ---- the title's side buttons -----------------------------------------------------------

	[Fact]
	public void TheTitleSideButtonsOpenThePolicyAndTheInquiryAndClearTheCache()
	{
		TitleHomeScenes.Register();
		// A cached bundle version key, which the cache clear below must delete.
		PlayerPrefs.SetInt("crc_assetbundleversioncache_bg", 12345);
		Load("Title");

		Tap("UI Root/BottomObj/btn_PrivacyPolicy");
		// OpenedURLs records every URL the app asks to open, so a single entry means a single
		// call.
		Assert.Equal(new[] { SocialManager.PrivacyPolicyURL }, Application.OpenedURLs);

		Tap("UI Root/BottomObj/btn_Inquiry");
		// The inquiry popup is placed directly under UI Root, not under MiddleObj.
		const string inquiry = "UI Root/Popup_Inquiry(Clone)";
		Assert.Equal("お問い合わせ", Label(inquiry + "/PopUpBase/Label/uilTitle"));
		Assert.Equal("ご意見・ご質問は support@example.com までメールでお送りください。", Label(inquiry + "/PopUpBase/Label/uilMain"));
		Tap(inquiry + "/PopUpBase/Button/Btn_Close");
		Assert.Null(GameObject.Find(inquiry));
		// Closing the popup plays 'cancel' rather than 'button'.
		Assert.Equal(1, Played("cancel"));

		Tap("UI Root/BottomObj/btn_CacheClear");
		Assert.False(PlayerPrefs.HasKey("crc_assetbundleversioncache_bg"));
		Assert.Equal("キャッシュクリア完了", Label("UI Root/MiddleObj/PopUp_Text/BaseView/Label_Title"));
		Assert.NotNull(GameObject.Find("UI Root/MiddleObj/PopUp_Text/BaseView/Buttons/Btn_Yes"));
		// This count covers every tap made since the title loaded.
		Assert.Equal(2, Played("button"));
		Assert.Empty(Exceptions());
	}

	// ---- the opening ------------------------------------------------------------------------

	[Fact]
	public void TheOpeningPlaysItsTextsUnlocksItsStillAndGoesOnToTheChapterTitle()
	{
		TitleHomeScenes.Register();
		// Vibrations is a running count, so the test checks the increase rather than the total.
		int vibrations = Handheld.Vibrations;
		Load("OP");

		// A first viewing offers no skip button.
		Assert.Null(GameObject.Find("UI Root/TopObj/btn_Skip"));
		Assert.Equal("ある夜のこと。", Label("UI Root/MiddleObj/Label_First"));
		Assert.Equal("kowai", AudioManager.instance.PlayBGMName);
		// FirstStartGame is written once the server has answered. At that point the analytics save
		// flags are all '0'.
		Assert.True(WaitWithServer(() => PlayerPrefs.HasKey("FirstStartGame")));
		Assert.Equal("000", PlayerPrefs.GetString("UnityAnalyticsSaveFlg"));

		// After 30 seconds the next text is showing, the phone has vibrated once, and the water,
		// dosa and gutya sounds have played.
		Player.Run(30f, 0.25f);
		Assert.Equal("見知らぬ宿で目が覚めた。", GameObject.Find("UI Root/MiddleObj").transform.Find("Label").GetComponent<UILabel>().text);
		Assert.Equal(vibrations + 1, Handheld.Vibrations);
		Assert.True(Played("water") == 2 && Played("dosa") == 1 && Played("gutya") == 1);
		Player.Run(14f, 0.25f);
		Assert.Equal("物語がはじまる。", Label("UI Root/MiddleObj/Label2"));
		// At its end the opening goes on to ChapterTitle through Load.
		Assert.True(Player.RunUntil(() => InScene("ChapterTitle"), 8f));
		Assert.Equal(new[] { "OP", "Load", "ChapterTitle" }, SceneManager.History);
		// The first character of Gallery.Still is the opening's still, which is unlocked by
		// watching to the end.
		Assert.Equal('1', PlayerPrefs.GetString("Gallery.Still")[0]);
		// This flag is what lets a later viewing offer skip, as the next test relies on.
		Assert.Equal(1, PlayerPrefs.GetInt("Movie.OpeningSawitonce"));
		Assert.Empty(Exceptions());
	}

	[Fact]
	public void OnceSeenTheOpeningOffersSkipAndFromTheGalleryGoesBackThere()
	{
		TitleHomeScenes.Register();
		// Marks the opening as seen, so it shows its skip button.
		PPManager.instance.SetBool("Movie.OpeningSawitonce", true);
		Load("Gallery");
		// Starting the opening from Gallery makes it return there instead of going on to
		// ChapterTitle.
		SceneLoadManager.Instance.LoadScene_OP();
		Assert.True(Player.RunUntil(() => InScene("OP"), 3f));

		Tap("UI Root/TopObj/btn_Skip");
		Assert.Equal(1, Played("button"));
		// Skip leaves through Load back to Gallery, which gives five History entries.
		Assert.True(Player.RunUntil(() => SceneManager.History.Count == 5, 3f));
		Assert.Equal(new[] { "Gallery", "Load", "OP", "Load", "Gallery" }, SceneManager.History);
		// A skipped opening leaves its still locked.
		Assert.Equal('0', PlayerPrefs.GetString("Gallery.Still")[0]);
		Assert.Empty(Exceptions());
	}

	// ---- the home ---------------------------------------------------------------------------

	const string HomeUI = "UI Root/MiddleObj/HomeAnimatio_UI/";
	/// <summary>
	/// The popup that the start button opens to ask before going in.
	/// </summary>
	const string Ticket = "UI Root/MiddleObj/PopUp_Ticket(Clone)/PopUpBase/";

	[Fact]
	public void StartAtHomeOffersTheStageInProgressOrTheNextAndItsYesGoesIn()
	{
		TitleHomeScenes.Register();
		// A stage in progress with no next stage set, so the popup only reports the stage being
		// read.
		PlayerPrefs.SetString("Playing.CsvName", "1_3");
		PlayerPrefs.SetString("Playing.NextCsvName", "");
		Load("Home");

		Tap(HomeUI + "ButtonS_1/button_start");
		Assert.True(WaitWithServer(() => GameObject.Find(Ticket) != null));
		Assert.Equal("読みかけの話があります。", Label(Ticket + "Info/Label_Info"));
		Assert.Equal("読みかけ：第1章 3", Label(Ticket + "Info/Label_Attention"));
		// Close cancels the popup without starting anything.
		Tap(Ticket + "Button/Btn_Close");
		Assert.Null(GameObject.Find(Ticket));
		Assert.Equal(1, Played("cancel"));

		// 1_3 read: the next one, free while the first chapters are the tutorial
		PlayerPrefs.SetString("Playing.CsvName", "");
		// Nothing is in progress and the next stage is '1_4'. Chapter 1 still counts as tutorial,
		// so the popup offers a free start.
		PlayerPrefs.SetString("Playing.NextCsvName", "1_4");
		Tap(HomeUI + "ButtonS_1/button_start");
		Assert.True(WaitWithServer(() => GameObject.Find(Ticket) != null));
		Assert.Equal("無料で進みますか？", Label(Ticket + "Info/Label_Info"));
		Assert.Equal("はじめの章はチケットなしで読めます。", Label(Ticket + "Info/Label_Attention"));
		// Yes goes into Game with the next stage and spends no ticket, so Ticket.Free stays at the
		// default 5.
		Tap(Ticket + "Button/Btn_Yes");
		Assert.True(WaitWithServer(() => Played("start") == 1));
		Assert.True(Player.RunUntil(() => InScene("Game"), 4f));
		Assert.Equal("1_4", PlayerPrefs.GetString("Playing.CsvName"));
		Assert.Equal(5, PlayerPrefs.GetInt("Ticket.Free"));
		Assert.Equal(new[] { "Home", "Load", "Game" }, SceneManager.History);
		Assert.Empty(Exceptions());
	}

	[Fact]
	public void TheStageSelectStaysLockedUntil2_5IsCleared()
	{
		TitleHomeScenes.Register();
		// 23 characters with only the first four stages of chapter 2 cleared, so stage 5 is not
		// yet read.
		PlayerPrefs.SetString("Stage02_Comp", "22220" + new string('0', 18));
		Load("Home");

		Assert.NotNull(GameObject.Find(HomeUI + "ButtonS_1/button_stage/rock_icon"));
		Tap(HomeUI + "ButtonS_1/button_stage");
		const string rock = "UI Root/MiddleObj/Popup_HomeStageSelectRock(Clone)/PopUpBase/";
		Assert.Equal("ステージ選択", Label(rock + "Label/confirm_Title"));
		Assert.Equal("第2章 5を読み終えるとひらきます。", Label(rock + "Label/confirm_Info"));
		Tap(rock + "Button/Btn_Close");
		Assert.Null(GameObject.Find(rock));
		// A second passes and History is unchanged, so the locked button started no scene change.
		Player.Run(1f);
		Assert.Equal(new[] { "Home" }, SceneManager.History);

		// The fifth character is now '2', so the lock icon is gone and the button opens
		// StageSelect.
		PlayerPrefs.SetString("Stage02_Comp", "222222" + new string('0', 17));
		Load("Home");
		Assert.Null(GameObject.Find(HomeUI + "ButtonS_1/button_stage/rock_icon"));
		Tap(HomeUI + "ButtonS_1/button_stage");
		Assert.True(Player.RunUntil(() => InScene("StageSelect"), 3f));
		Assert.Empty(Exceptions());
	}

	[Fact]
	public void TheHomeButtonsHeaderAndFooterMoveToTheirScenesAndTheOtherAppsPage()
	{
		TitleHomeScenes.Register();
		// Reloads Home before each tap, since the previous tap left it.
		void MovesTo(string button, string scene)
		{
			Load("Home");
			Tap(button);
			Assert.True(Player.RunUntil(() => InScene(scene), 3f), button + " -> " + scene);
		}
		MovesTo(HomeUI + "ButtonS_2/button_gallery", "Gallery");
		MovesTo(HomeUI + "ButtonS_2/button_myroom", "MyRoom");
		MovesTo("UI Root/TopObj/Common_header/button_Title", "Title");
		MovesTo("UI Root/BottomObj/Footer/button_myroom", "MyRoom");

		// the special stories, open to a player who has read the true ending and bought them
		PlayerPrefs.SetString("Stage08_Comp", new string('2', 25));
		PlayerPrefs.SetInt("Purchased.SpecialStory", 1);
		MovesTo(HomeUI + "ButtonS_2/button_story", "SpecialStory");

		Load("Home");
		// The footer's home button on Home and the app list button both leave the scene unchanged.
		// The app list only opens DevWebURL.
		Tap("UI Root/BottomObj/Footer/button_home");
		Tap(HomeUI + "ButtonS_2/button_applist");
		Assert.Equal(new[] { SocialManager.DevWebURL }, Application.OpenedURLs);
		Player.Run(1f);
		Assert.Equal("Home", SceneManager.History.Last());
		Assert.Empty(Exceptions());
	}

	[Fact]
	public void TheHeaderShopButtonOpensTheShopBehindItsTermsAndClosingItRestoresTheHeader()
	{
		TitleHomeScenes.Register();
		Load("Home");
		// The header's shop button is visible before the tap, so its absence after the tap below
		// is caused by the shop opening.
		Assert.NotNull(GameObject.Find("UI Root/TopObj/Common_header/button_header_shop"));

		Tap("UI Root/TopObj/Common_header/button_header_shop");
		Assert.Equal(1, Played("button"));
		// The first tap shows the terms confirmation, not the shop view, and hides the header's
		// shop button.
		Assert.NotNull(GameObject.Find("UI Root/PopUp_PaidShop/PopUp_ShopConfirm/PopUpBase/CheckBox"));
		Assert.Null(GameObject.Find("UI Root/PopUp_PaidShop/PopUpBase"));
		Assert.Null(GameObject.Find("UI Root/TopObj/Common_header/button_header_shop"));

		Tap("UI Root/PopUp_PaidShop/PopUp_ShopConfirm/PopUpBase/Btn_Close");
		Assert.Null(GameObject.Find("UI Root/PopUp_PaidShop"));
		Assert.NotNull(GameObject.Find("UI Root/TopObj/Common_header/button_header_shop"));
		// Closing without accepting does not save the terms flag as 1.
		Assert.False(PlayerPrefs.GetInt("Shop.iConfirmTerms") == 1);

		// terms accepted: the shop itself, its tickets listed
		Tap("UI Root/TopObj/Common_header/button_header_shop");
		// The checkbox is ticked before Yes. After that the terms flag is saved and the ticket
		// list appears.
		Tap("UI Root/PopUp_PaidShop/PopUp_ShopConfirm/PopUpBase/CheckBox");
		Tap("UI Root/PopUp_PaidShop/PopUp_ShopConfirm/PopUpBase/Btn_Yes");
		Assert.Equal(1, PlayerPrefs.GetInt("Shop.iConfirmTerms"));
		Assert.NotNull(GameObject.Find("UI Root/PopUp_PaidShop/PopUpBase/ShopView/Ticket/Scroll/Grid/ShopCell"));
		Assert.Empty(Exceptions());
	}

	[Fact]
	public void ThePresentBadgeCountsThePresentsNotYetReceived()
	{
		TitleHomeScenes.Register();
		// One flag per present, with '1' meaning received, so '010' leaves two presents for the
		// badge.
		PlayerPrefs.SetString("Common.PresentMission", "010");
		Load("Home");
		Assert.Equal("2", Label(HomeUI + "ButtonS_1/button_present/button_present_count/Label_Count"));

		PlayerPrefs.SetString("Common.PresentMission", "111");
		Load("Home");
		// With every present received the badge object is not shown at all.
		Assert.Null(GameObject.Find(HomeUI + "ButtonS_1/button_present/button_present_count"));
		Assert.Empty(Exceptions());
	}

	// ---- the settings -----------------------------------------------------------------------

	const string Setting = "UI Root/PopUp_Setting/";
	const string Cells = Setting + "BaseView/MainView/Table/";

	[Fact]
	public void TheSettingsSlidersSetTheVolumesAndTheSwitchesVibrationAndForABuyerTheAds()
	{
		TitleHomeScenes.Register();
		Load("Home");
		Player.Run(1f);
		Tap(HomeUI + "ButtonS_2/button_setting");
		Assert.Equal(1f, Find<UISlider>(Cells + "Cell_BGM/Slider").value);

		// The slider values are set directly rather than by taps, and each change updates both
		// PlayerPrefs and the audio manager's maximum.
		Find<UISlider>(Cells + "Cell_BGM/Slider").value = 0.3f;
		Find<UISlider>(Cells + "Cell_SE/Slider").value = 0.5f;
		Find<UISlider>(Cells + "Cell_VOICE/Slider").value = 0f;
		Assert.Equal((0.3f, 0.5f, 0f), (PlayerPrefs.GetFloat("Setting.BGMVolume"), PlayerPrefs.GetFloat("Setting.SEVolume"), PlayerPrefs.GetFloat("Setting.VOICEVolume")));
		Assert.Equal((0.3f, 0.5f, 0f), (AudioManager.instance.Max_BGM_Volme, AudioManager.instance.Max_SE_Volme, AudioManager.instance.Max_VOICE_Volme));
		// The playing 'title' source under the audio manager follows the new BGM maximum, compared
		// to three decimal places.
		Assert.Equal(0.3f, AudioManager.instance.transform.Find("title").GetComponent<AudioSource>().volume, 3);

		// Each tap on the toggle flips VibeMode, from 1 to 0 and back.
		Tap(Cells + "Cell_Viba/Toggle");
		Assert.Equal(0, PlayerPrefs.GetInt("Setting.VibeMode"));
		Tap(Cells + "Cell_Viba/Toggle");
		Assert.Equal(1, PlayerPrefs.GetInt("Setting.VibeMode"));

		// the ads stay on for a player who bought nothing
		Assert.False(UICamera.Tap(GameObject.Find(Cells + "Cell_CM/Toggle")));
		// UICamera.Tap returned false because the toggle took no tap. The annotation is shown
		// instead, and AdsCMPlayMode keeps its default of 1.
		Assert.NotNull(GameObject.Find(Cells + "Cell_CM/Label_Annotation"));
		Assert.Equal(1, PlayerPrefs.GetInt("Setting.AdsCMPlayMode"));
		Tap(Setting + "BaseView/Btn_Close");
		Assert.Null(GameObject.Find(Setting));

		// One purchase unlocks the ads toggle. Reopening the settings also shows that the BGM
		// slider kept 0.3.
		PlayerPrefs.SetInt("Purchased.Usedaproduct", 1);
		Tap(HomeUI + "ButtonS_2/button_setting");
		Assert.Equal(0.3f, Find<UISlider>(Cells + "Cell_BGM/Slider").value);
		Assert.Null(GameObject.Find(Cells + "Cell_CM/Label_Annotation"));
		Tap(Cells + "Cell_CM/Toggle");
		Assert.Equal(0, PlayerPrefs.GetInt("Setting.AdsCMPlayMode"));
		Assert.Empty(Exceptions());
	}

	[Fact]
	public void TheSettingsHelpPagesOpenAndCloseAndNoReturnsToTheTitle()
	{
		TitleHomeScenes.Register();
		Load("Home");
		Tap(HomeUI + "ButtonS_2/button_setting");

		// How to play replaces the settings' BaseView until it is closed.
		Tap(Setting + "BaseView/Btn_HTP");
		Assert.Null(GameObject.Find(Setting + "BaseView"));
		const string htp = Setting + "Popup_HowToPlay/";
		Transform list = GameObject.Find(htp + "MainView/Scroll/Table").transform;
		Assert.Equal(new[] { "Section:遊び方", "Cell:話を読む", "Cell:調べる", "Cell:チケット" },
			list.Cast<Transform>().Select(t => t.name + ":" + t.Find("Label").GetComponent<UILabel>().text));
		Player.Run(1.5f);
		Tap(htp + "MainView/Scroll/Table/Cell");
		Assert.Equal("画面をタップすると話が進みます。", Label(htp + "DetailView/Scroll/Table/Label_Detail"));
		// The first close returns from the detail to the list. The second closes the page and
		// brings BaseView back.
		Tap(htp + "Btn_Close");
		Assert.NotNull(GameObject.Find(htp + "MainView"));
		Tap(htp + "Btn_Close");
		Assert.Null(GameObject.Find(htp));
		Assert.NotNull(GameObject.Find(Setting + "BaseView"));

		Tap(Setting + "BaseView/Btn_QandA");
		const string qa = Setting + "Popup_QandA/";
		// The question list has three cells.
		Assert.Equal(3, GameObject.Find(qa + "QuestionScroll/Table").transform.childCount);
		Player.Run(1.5f);
		// Tapping a question replaces the list with its answer view. Closing works back one level
		// at a time, as on the how to play page.
		Tap(qa + "QuestionScroll/Table/Cell");
		Assert.Null(GameObject.Find(qa + "QuestionScroll"));
		Assert.Equal("くじは何回ひけますか？", Label(qa + "AnswerView/Label_Question"));
		Assert.Equal("午前と午後にそれぞれ3回ひけます。2回目と3回目は動画を見るとひけます。", Label(qa + "AnswerView/Label_Answer"));
		Tap(qa + "Btn_Close");
		Assert.NotNull(GameObject.Find(qa + "QuestionScroll"));
		Tap(qa + "Btn_Close");
		Assert.Null(GameObject.Find(Setting + "Popup_QandA"));
		Assert.NotNull(GameObject.Find(Setting + "BaseView"));

		Tap(Setting + "BaseView/Btn_Inquiry");
		Assert.Equal("お問い合わせ", Label(Setting + "Popup_Inquiry/PopUpBase/Label/uilTitle"));
		Tap(Setting + "Popup_Inquiry/PopUpBase/Button/Btn_Close");
		Assert.Null(GameObject.Find(Setting + "Popup_Inquiry"));
		Assert.NotNull(GameObject.Find(Setting + "BaseView"));

		// No on the settings leaves Home for the title.
		Tap(Setting + "BaseView/Btn_No");
		Assert.True(Player.RunUntil(() => InScene("Title"), 3f));
		Assert.Empty(Exceptions());
	}
}
