// The start's commands (host/Commands.cs) as a person types them: show to read the screen, tap by
// a path with places among same-named objects.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static EndingsGalleryScenes;

/// <summary>
/// Each test drives the game through Commands.Run, the same text a person would type at the host.
/// Each result is checked as text: the reply to a command, the screen that show prints, or what was
/// written to the console.
/// </summary>
public class StartTests : World
{
	/// <summary>
	/// xUnit builds a new instance for every test, so the time server is started again before each
	/// one.
	/// </summary>
	public StartTests() => StartTimeServer();

	/// <summary>
	/// The assertion needs the reply to be exactly the command echoed after "== ". Any reply with
	/// more text, such as a refusal, fails the test.
	/// </summary>
	static void Run(string line) => Assert.Equal("== " + line, Commands.Run(line));

	[Fact]
	public void ShowReadsTheFirstStoryLine()
	{
		App();
		StoryScenes.Register();
		StageDataManager.instance.MainStory_StartSetting("1_0", 0);
		SceneManager.LoadNow("Game");
		const string close = "UI Root/MiddleObj/PopUp_EarlyClear(Clone)/PopUpBase/Btn_Close";
		// The early-clear popup takes a while to appear, so frames run for up to 5 s until its
		// close button exists.
		Player.RunUntil(() => Commands.Find(close) != null, 5f);
		// While that popup is up, show prints no line ending in /Btn_Yes. So the stage-start
		// popup's Yes is not yet on the screen.
		Assert.DoesNotContain("/Btn_Yes\n", Commands.Run("show"));
		Run("tap " + close);
		Run("tap UI Root/MiddleObj/PopUp_EarlyClear_StageStart(Clone)/PopUpBase/StatusBase/Btn_Yes");
		Player.Run(3f);
		string screen = Commands.Run("show");
		Assert.StartsWith("== show: scene Game\n", screen);
		Assert.True(screen.Contains(": 気がつくと見知らぬ地平にいた。\n"), screen);
	}

	[Fact]
	public void TheSecondHowToPlayCellOpensByItsPlace()
	{
		TitleHomeScenes.Register();
		SceneManager.LoadNow("Home");
		WaitForHome();
		Run("tap UI Root/MiddleObj/HomeAnimatio_UI/ButtonS_2/button_setting");
		Run("tap UI Root/PopUp_Setting/BaseView/Btn_HTP");
		Player.Run(1.5f);
		// Cell[2] picks the second of the objects named Cell under Table. A path can name a place
		// among siblings that share a name.
		const string cell = "UI Root/PopUp_Setting/Popup_HowToPlay/MainView/Scroll/Table/Cell[2]";
		// show prints each object that takes a tap as its own "tap <path>" line. The cell's full
		// path, place included, must appear as one.
		Assert.Contains("\ntap " + cell + "\n", Commands.Run("show"));
		Run("tap " + cell);
		Assert.Contains(": 気になる場所をタップすると調べられます。", Commands.Run("show"));
	}

	[Fact]
	public void ASecondTapOnTheTitlesStartIsRefusedWhileTheDownloadPopupIsOpen()
	{
		using var data = new DownloadDebugScenes.DataServer();
		data.Build("bg");
		data.Build("still");
		TitleHomeScenes.Register();
		DownloadDebugScenes.RegisterAssetBundlePopup();
		SceneManager.LoadNow("Title");
		Player.Step();
		Run("tap UI Root/MiddleObj/btn_Start");
		// WaitWithServer lets the data server answer while frames run, for up to 30 s. A false
		// result means the download popup never opened.
		Assert.True(WaitWithServer(() => Commands.Find("UI Root/MiddleObj/GameLoading/PopUp_AssetBundle/BaseView") != null, 30f));
		// While the popup is open, the start button is left out of show's list. A tap on it gets a
		// refusal instead of the plain echo.
		Assert.DoesNotContain("tap UI Root/MiddleObj/btn_Start", Commands.Run("show"));
		Assert.Equal("== tap UI Root/MiddleObj/btn_Start: it takes no tap now", Commands.Run("tap UI Root/MiddleObj/btn_Start"));
	}

	[Fact]
	public void TheBgmVolumeSlidToAThirdStaysAfterARestart()
	{
		TitleHomeScenes.Register();
		SceneManager.LoadNow("Home");
		WaitForHome();
		Run("tap UI Root/MiddleObj/HomeAnimatio_UI/ButtonS_2/button_setting");
		Run("slide UI Root/PopUp_Setting/BaseView/MainView/Table/Cell_BGM/Slider 0.3");
		// slide moves the slider to 0.3, and the BGM maximum volume takes the same value.
		Assert.Equal(0.3f, AudioManager.instance.Max_BGM_Volme);
		// Reset and a fresh Register rebuild the app, so the value read back must come from what
		// was saved.
		Player.Reset();
		TitleHomeScenes.Register();
		Assert.Equal(0.3f, AudioManager.instance.Max_BGM_Volme);
	}

	[Fact]
	public void AMyRoomFoodGrowsWhileTheAppIsInTheBackground()
	{
		MyRoomScenes.Register();
		PlayerPrefs.SetInt("MyRoom_HelpViewed", 1);
		SM_MyRoom room = MyRoomScenes.Open();
		// The count is taken before the pause so the growth can be measured from it.
		int foods = room.listFoodAppear.Count;
		Run("pause");
		PlayerPrefs.SetString("LastFoorAppearTime", DateTime.Now.AddSeconds(-MyRoomScene.FoodTime * 2.5).Ticks.ToString());		// 25 s away
		Run("resume");
		// The last appear time is set 2.5 food periods back. On resume the test expects exactly
		// two more foods, so the half period adds none.
		Assert.Equal(foods + 2, room.listFoodAppear.Count);
	}

	[Fact]
	public void ThePrivacyPolicysAddressIsPrinted()
	{
		TitleHomeScenes.Register();
		SceneManager.LoadNow("Title");
		Player.Step();
		// The console is captured to read the phone line. The finally block puts the old writer
		// back even when the tap's assertion throws, so later output is not lost into the
		// StringWriter.
		TextWriter console = Console.Out;
		var printed = new StringWriter();
		Console.SetOut(printed);
		try { Run("tap UI Root/BottomObj/btn_PrivacyPolicy"); }
		finally { Console.SetOut(console); }
		// Carriage returns are removed so the compare works whatever line ending WriteLine uses.
		Assert.Equal("[phone] web page " + SocialManager.PrivacyPolicyURL + "\n", printed.ToString().Replace("\r", ""));
	}
}
