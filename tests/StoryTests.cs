// The story jobs: the ticket gate, the chapter title, playing a stage, the stage-clear hub, missions,
// stage select, the answer popup and game over, each from its entry through the real classes, on the
// scenes StoryScenes builds.
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Build;
using static EndingsGalleryScenes;

/// <summary>
/// Every test starts from the state the constructor sets up: fresh statics, the app objects, and
/// the story scenes.
/// </summary>
public class StoryTests : World
{
	public StoryTests()
	{
		StartTimeServer();
		// These GlobalData fields are static, so they keep the last test's values unless they are
		// reset here.
		GlobalData.sPlayingCsvName = string.Empty;
		GlobalData.iChallengeChapter = GlobalData.iChallengeStgNum = -1;
		GlobalData.stSessionTicketPayDate = string.Empty;
		GlobalData.bContinuousGame = false;
		// App must run before StoryScenes.Register, because the scenes are registered over the app
		// objects it makes.
		App();
		StoryScenes.Register();
	}

	static string Active => SceneManager.GetActiveScene().name;

	/// <summary>The last errors and exceptions logged, for a failure's message.</summary>
	static string Recent() => string.Join("\n", Debug.Logs.Where(l => l.type != LogType.Log).Select(l => l.message).Reverse().Take(5));

	/// <summary>Runs frames until the scene is loaded (the fade, the Load scene, then the scene itself).</summary>
	static void RunUntilScene(string scene, float seconds = 10f) =>
		Assert.True(Player.RunUntil(() => Active == scene, seconds), "scene " + scene + " not reached; at " + Active + "\n" + Recent());

	/// <summary>Runs frames, letting the time server's answer arrive, until the condition holds.</summary>
	static void RunUntilAnswered(System.Func<bool> condition)
	{
		// Each pass steps one frame and sleeps 2 ms, so real time passes for the time server's
		// answer. That is at most 300 frames and at least 600 ms of sleep.
		for (int i = 0; i < 300 && !condition(); i++)
		{
			Player.Step();
			Thread.Sleep(2);
		}
		// The condition is checked once more after the loop, so a condition met on the last step
		// still passes. A failure reports the recent errors.
		Assert.True(condition(), Recent());
	}

	static GameObject Find(string path) => GameObject.Find(path);
	static string Label(string path) => Find(path).GetComponent<UILabel>().text;
	/// <summary>
	/// UICamera.Tap returns false when the object takes no tap, and the assertion turns that into a
	/// failure naming the path.
	/// </summary>
	static void Tap(string path) => Assert.True(UICamera.Tap(Find(path)), "no tap on " + path);
	/// <summary>
	/// This overload adds the current show listing to its failure message, to see what could be
	/// tapped instead.
	/// </summary>
	static void Tap(GameObject go) => Assert.True(UICamera.Tap(go), "no tap on " + go.name + Commands.Run("show"));

	/// <summary>Taps the object at the path once it takes a tap, at a player's pace.</summary>
	static void At(string path)
	{
		// Find runs twice in the condition, and the && keeps Takes from running on a missing
		// object. After 5 s without a tappable object, the test fails.
		Assert.True(Player.RunUntil(() => Find(path) != null && UICamera.Takes(Find(path)), 5f), "no tap on " + path + "\n" + Recent());
		Tap(path);
		// A short pause after each tap keeps the next step from landing mid-animation.
		Player.Run(0.3f);
	}

	/// <summary>For each step, taps its object (the first entry) once it takes a tap, then reads the lines
	/// that follow, the talk tapped on after each.</summary>
	static void AtThenRead(params string[][] steps)
	{
		foreach (string[] step in steps)
		{
			// The first entry of a step is the path to tap. Any further entries are lines read in
			// order.
			At(step[0]);
			foreach (string line in step.Skip(1))
			{
				// After each line is checked, a tap on goTap moves the talk on. A step with only a
				// path just taps.
				Line(line);
				Tap(Game.goTap);
			}
		}
	}

	// ---- game over -------------------------------------------------------------------------

	[Fact]
	public void GameOverPlaysItsMusicAndAfterFiveSecondsATapGoesHome()
	{
		// GameOver2 must play only its own track: gameover2 once and gameover never.
		SceneManager.LoadNow("GameOver2");
		Player.Step();
		Assert.Equal(1, Played("gameover2"));
		Assert.Equal(0, Played("gameover"));

		GameObject tap = Find("SceneManager").GetComponent<SM_GameOver>().goTap;
		// For the first 5 s the tap area stays hidden, so no tap can leave early.
		Player.Run(5f);
		Assert.False(tap.activeSelf);
		// After another 0.6 s it takes a tap, and that tap leads to Home.
		Player.Run(0.6f);
		Tap(tap);
		RunUntilScene("Home");
		Assert.Empty(Exceptions());
	}

	// ---- chapter title ---------------------------------------------------------------------

	[Fact]
	public void ChapterTitleShowsTheChapterAndATapOpensTheGame()
	{
		// Starting at 3_0 gives the title screen its chapter, which both labels below show.
		StageDataManager.instance.MainStory_StartSetting("3_0", 0);
		SceneManager.LoadNow("ChapterTitle");
		Player.Step();
		Assert.Equal("第3章", Label("UI Root/MiddleObj/StageStart/Label_ChapterNo"));
		Assert.Equal("第3章のはじまり", Label("UI Root/MiddleObj/StageStart/Label_ChapterTitle"));
		Assert.Equal(1, Played("stagestart"));

		// The title needs 1.6 s before btn_Tap is tapped.
		Player.Run(1.6f);
		Tap("UI Root/MiddleObj/StageStart/btn_Tap");
		Assert.Equal(1, Played("kaien"));
		RunUntilScene("Game");
		// The history shows the Load scene between the title and Game, as every scene change goes
		// through it.
		Assert.Equal(new[] { "ChapterTitle", "Load", "Game" }, SceneManager.History.ToArray());
		Assert.Empty(Exceptions());
	}

	// ---- playing a stage -------------------------------------------------------------------

	static SM_Game Game => Find("SceneManager").GetComponent<SM_Game>();

	/// <summary>Runs frames until the talk has typed the whole line, then a moment as a reader would before tapping, and checks it.</summary>
	static void Line(string line)
	{
		// The talk counts as typed only when it is shown, its typing has stopped, and the full
		// label equals the expected line.
		TypingText typer = Game.goTyperText.GetComponent<TypingText>();
		// RunUntil's result is ignored here. The assertion below reports what the talk actually
		// shows instead.
		Player.RunUntil(() => Game.goTyperText.activeSelf && !typer.bAnimeStart && Game.uilFullLabel.text == line, 10f);
		Player.Run(0.2f);
		Assert.True(line == Game.uilFullLabel.text, "the talk shows " + Game.uilFullLabel.text + "\n" + Recent());
	}

	[Fact]
	public void TapsDuringABackgroundChangeStopAtRayBlockSoNoLineIsSkipped()
	{
		// In 6_16 the third row changes the background.
		StageDataManager.instance.MainStory_StartSetting("6_16", 0);
		SceneManager.LoadNow("Game");
		Line("第6章 第16話。");
		Tap(Game.goTap);
		Line("写真がまだ貼ってある。");
		Tap(Game.goTap);
		// the row changes the background: for the fade, RayBlock covers the talk, and a tap reaches nothing
		for (int i = 0; i < 6; i++)
		{
			Player.Run(0.5f);
			if (!RayBlock.instance.RayBlockActive()) break;
			Assert.False(UICamera.Tap(Game.goTap), "a tap went through RayBlock");
		}
		// The next line is the one right after the change, so no line was skipped.
		Line("暗い部屋に戻った。");
		Tap(Game.goTap);
		Line("次の場所へ向かう。");
		Assert.Empty(Exceptions());
	}

	[Fact]
	public void ALineIsTypedBeforeTheMoveItStartsEndsSoTheRowAfterTheMoveShows()
	{
		StageDataManager.instance.MainStory_StartSetting("6_12", 0);
		SceneManager.LoadNow("Game");
		// The four opening lines of 6_12 are read and tapped past before the search.
		foreach (string line in new[] { "第6章 第12話。", "クローゼットの中を思い出した。", "暗い部屋だ。", "部屋を調べよう。" })
		{
			Line(line);
			Tap(Game.goTap);
		}
		// The chair is a child of the background clone under goBottomObj.
		GameObject chair = Game.goBottomObj.transform.Find("bg_osotodark1(Clone)/bg_osotodark1_chair").gameObject;
		// Frames run until the chair takes a tap, for up to 5 s.
		Assert.True(Player.RunUntil(() => UICamera.Takes(chair), 5f), Recent());
		Tap(chair);
		Line("椅子がある。");
		Tap(Game.goTap);
		// the chair's 1 s move, under RayBlock, ends by going on to the row after its own
		Line("椅子をずらした。");
		Line("蜘蛛の巣が見えた。");
		Assert.Empty(Exceptions());
	}

	[Fact]
	public void ATutorialStageTypesItsLinesOnTapsOrByItselfThenClearsAndTheNextOneFollowsSeamlessly()
	{
		// Loading 1_2 adds its Stg_1_2 component to the Game scene manager after one frame.
		StageDataManager.instance.MainStory_StartSetting("1_2", 0);
		SceneManager.LoadNow("Game");
		Player.Step();
		Assert.NotNull(Game.GetComponent<Stg_1_2>());

		// One second in, the talk is still empty; the first line is typed later.
		Player.Run(1f);
		Assert.Equal("", Game.uilFullLabel.text);
		Line("第1章 第2話。");
		// A narrator line shows no name and the light blue text color. The Color32 is cast to
		// Color so the compare is on the same type.
		Assert.Equal("", Game.UilNameRabel.text);
		Assert.Equal((Color)new Color32(143, 246, 255, 255), Game.uilFullLabel.color);

		Tap(Game.goTap);
		Line("ここで立ち止まってはいられない。");
		// A spoken line shows the speaker's name, and its text turns white.
		Assert.Equal("わたし", Game.UilNameRabel.text);
		Assert.Equal(Color.white, Game.uilFullLabel.color);

		// Auto, from the footer's menu: the talk moves on by itself, and stops at the stage's end.
		Tap("UI Root/MiddleObj/MiddleBtn/bt_TalkSpeedMenu");
		// A short wait lets the footer menu open before Auto is tapped.
		Player.Run(0.4f);
		Tap("UI Root/BottomObj/Footer/SettingMenu/bt_Auto");
		Assert.True(Find("UI Root/BottomObj/Footer/AutoModeButton/Auto").activeSelf);
		// With Auto on, the talk reaches the stage's last line without taps, and the Auto button
		// is hidden there.
		Line("次の場所へ向かう。");
		Assert.False(Find("UI Root/BottomObj/Footer").transform.Find("AutoModeButton").gameObject.activeSelf);

		// The back log holds the lines read, each under its speaker's name.
		Tap("UI Root/MiddleObj/MiddleBtn/bt_Log");
		Assert.True(Game.goBackLog.activeSelf);
		// Back-log entries use \r\n between the name and the text. The narrator's entry has no
		// name, so it begins with \r\n.
		Assert.Contains("わたし\r\nここで立ち止まってはいられない。", Game.uilBackLog.text);
		Assert.Contains("\r\n第1章 第2話。", Game.uilBackLog.text);
		Tap("UI Root/TopObj/BackLog/Close");
		Assert.False(Game.goBackLog.activeSelf);

		Tap(Game.goTap);
		// ReadUpTo writes '2' for read, '1' for open and '0' for not open. Here that means 1_2, at
		// index 2, is read and 1_3, at index 3, is open.
		Assert.Equal("102100", PlayerPrefs.GetString("Stage01_Comp"));

		// The tutorial goes on in the same scene: the next stage's class and its first line.
		Assert.True(Player.RunUntil(() => Game.GetComponent<Stg_1_3>() != null, 3f));
		Line("第1章 第3話。");
		Assert.Null(Game.GetComponent<Stg_1_2>());
		Assert.Equal("Game", Active);
		Assert.Equal("1_3", PlayerPrefs.GetString("Playing.CsvName"));
		Assert.Empty(Exceptions());
	}

	/// <summary>The answer bars of the question shown, with their texts.</summary>
	static Transform Answers() => Game.goBottomObj_UI.transform.Find("QuestionMenu(Clone)");

	[Fact]
	public void SkipStopsAtAQuestionWhichShowsItsAnswersAndTheOneChosenLeadsOnMarkedWhenAskedAgain()
	{
		// Skip runs the talk to the question line. Its answers appear only after a tap and one
		// more frame.
		StageDataManager.instance.MainStory_StartSetting("5_28", 0);
		SceneManager.LoadNow("Game");
		Line("第5章 第28話。");
		Tap(Game.goSkip);
		Line("どちらの扉を開けよう？");
		Assert.Null(Answers());
		Tap(Game.goTap);
		Player.Step();

		Transform menu = Answers();
		Assert.Equal("右の扉", menu.Find("Ans1/QuestionText").GetComponent<UILabel>().text);
		Assert.Equal("左の扉", menu.Find("Ans2/QuestionText").GetComponent<UILabel>().text);
		// This question has two answers, so the third bar is hidden.
		Assert.False(menu.Find("Ans3").gameObject.activeSelf);
		// No answer has been tried yet, so no check mark is shown.
		Assert.False(menu.Find("Ans1/chk").gameObject.activeSelf);
		// goTap is hidden while the answers are shown, so the next tap has to land on an answer.
		Assert.False(Game.goTap.activeSelf);
		Tap(menu.Find("Ans1").gameObject);
		Assert.Equal(1, Played("get"));
		Line("右の扉は開かなかった。");
		Assert.Null(Answers());

		// Back to the question: the answer already tried is checked.
		Tap(Game.goTap);
		Line("どちらの扉を開けよう？");
		Tap(Game.goTap);
		Player.Step();
		Assert.True(Answers().Find("Ans1/chk").gameObject.activeSelf);
		Tap(Answers().Find("Ans2").gameObject);
		Line("左の扉が開いた。");
		Tap(Game.goTap);
		Line("次の場所へ向かう。");
		Tap(Game.goTap);
		RunUntilScene("LoadForGame");
		// By ReadUpTo's digits, a '2' at index 28 of chapter 5's string marks 5_28 as read.
		Assert.Equal('2', PlayerPrefs.GetString("Stage05_Comp")[28]);
		Assert.Empty(Exceptions());
	}

	/// <summary>Taps the tutorial's newest finger, as the player taps where it points.</summary>
	static void TapFinger()
	{
		// Last picks the finger that comes last in sibling order, taken here as the newest.
		// Throwing when there is none fails the test.
		Tap(Game.goBottomObj_UI.transform.Cast<Transform>().Last(t => t.name == "finger(Clone)").gameObject);
		Player.Run(1f);
	}

	[Fact]
	public void TheTutorialsFingerTakesTheTapAboveTheItemViewAndTheFile()
	{
		StageDataManager.instance.MainStory_StartSetting("1_4", 0);
		SceneManager.LoadNow("Game");
		foreach (string line in new[] { "ねこの部屋に入った。", "棚の上に鍵が見える。手が届かない。", "部屋の中を調べてみよう。", "困ったときは答えを見られる。", "指の示すところをタップしよう。" })
		{
			Line(line);
			Tap(Game.goTap);
		}
		// The finger appears a moment after the last line, so the test waits one second.
		Player.Run(1f);
		TapFinger();	// the search
		TapFinger();	// the short stick, shown in the item view over its OverRay
		Assert.True(Game.goItemBack.activeSelf);
		TapFinger();	// the item view's close
		Line("短い棒を手に入れた。");
		Tap(Game.goTap);
		Line("手に入れた品はファイルで見られる。");
		Tap(Game.goTap);
		Player.Run(1f);
		TapFinger();	// the file
		TapFinger();	// the stick's icon, twice: the item view again
		TapFinger();
		Assert.True(Game.goItemBack.activeSelf);
		TapFinger();	// its close
		Line("もう一本棒がありそうだ。探してみよう。");
		Assert.Empty(Exceptions());
	}

	[Fact]
	public void AStagesSceneryAndAnItemPickedUpInTheTalkAreShownThenItsSearchTalkGoesOnAndTheStageKeepsThem()
	{
		// 8_6 sets the place name, the station background and the bar BGM from its first row.
		StageDataManager.instance.MainStory_StartSetting("8_6", 0);
		SceneManager.LoadNow("Game");
		Line("第8章 第6話。");
		Assert.Equal("駅", Game.UilPlaceNameRabel.text);
		Assert.NotNull(Game.goBottomObj.transform.Find("bg_station(Clone)"));
		Assert.Equal("bar", AudioManager.instance.PlayBGMName);
		Tap(Game.goTap);
		Line("机の上に何かある。");
		// The row with "机の上…" plays the "don" sound and opens the scroll still.
		Assert.Equal(1, Played("don"));
		Assert.True(Game.GC_StillManager.goScrollStill.transform.Find("Scroll View").gameObject.activeSelf);
		// The still's opening clip ends by lifting the RayBlock it put up.
		Player.Run(1.2f);
		// After 1.2 s no RayBlock panel clone is left, so the tap below can reach the talk.
		Assert.Null(Find("UI Root/RayBlockPanel(Clone)"));
		Tap(Game.goTap);

		// The item is shown large with its name and text from ItemExplain; the talk waits behind it.
		Assert.True(Game.goItemBack.activeSelf);
		// The talk is hidden while the item view is up, and it goes on only after the view closes.
		Assert.False(Game.goTalkCommon.activeSelf);
		Assert.Equal("kirikopuzzle", Game.goItemBack.transform.Find("item/itemNameLabel").GetComponent<UILabel>().text);
		Assert.Equal("手に入れた品物。", Game.goItemBack.transform.Find("item/itemExplainLabel").GetComponent<UILabel>().text);
		Assert.Equal(1, Played("get"));

		// Closing it plays the item's search talk: SA_item_kirikopuzzle, which the script has as SE_.
		Player.Step();
		Tap(Game.goZmItemColseBtn);
		Assert.False(Game.goItemBack.activeSelf);
		Line("古いパズルを手に入れた。");
		Tap(Game.goTap);
		RunUntilScene("LoadForGame");
		// Leaving the stage saves the item as 1 and records the still in Gallery.Still, where the
		// test checks position 20.
		Assert.Equal(1, PlayerPrefs.GetInt("item_kirikopuzzle"));
		Assert.Equal('1', PlayerPrefs.GetString("Gallery.Still")[20]);
		Assert.Empty(Exceptions());
	}

	[Fact]
	public void ASearchTapOnTheBackgroundsObjectPlaysItsRowAndTheBackgroundsTheClassesFindAreBuilt()
	{
		StageDataManager.instance.MainStory_StartSetting("1_1", 0);
		SceneManager.LoadNow("Game");
		Line("見知らぬ地平に立っていた。");
		Tap(Game.goTap);
		Line("まず辺りを調べよう。矢印で向きを変えられる。");
		Tap(Game.goTap);
		// The talk's end opens the search, where the horizon's sky takes a tap.
		Assert.True(Player.RunUntil(() => Game.goSearchMenu.activeSelf, 5f), Recent());
		Player.Run(0.3f);
		Tap(Game.goBottomObj.transform.Find("bg_horizon(Clone)/tap_bg_horizon_sky").gameObject);
		Line("空を見上げた。");

		// The stages whose classes look their background's objects up at the start.
		foreach (string csv in new[] { "7_4", "8_9", "8_10" })
		{
			StageDataManager.instance.MainStory_StartSetting(csv, 0);
			SceneManager.LoadNow("Game");
			Player.Run(2f);
		}
		Assert.Empty(Exceptions());
	}

	[Fact]
	public void ACaseOpenedWithItsKeyIsStillOpenWhenItsZoomIsOpenedAgainSoWhatItHoldsCanBeTaken()
	{
		// The prefixes keep the long paths short: M for MiddleObj and B for BottomObj.
		const string M = "UI Root/MiddleObj/", B = "UI Root/BottomObj/";
		StageDataManager.instance.MainStory_StartSetting("2_4", 0);
		SceneManager.LoadNow("Game");
		Line("勝負部屋に閉じ込められた。");
		Tap(Game.goTap);
		Line("部屋を調べて出口を探そう。矢印で隣の部屋へ移れる。");
		Tap(Game.goTap);
		// The newspaper, opened out in the item view; with it the match from the vent, struck there too.
		At(M + "SearchMenu/allow/right");
		At(B + "bg_gambler2(Clone)/item_newspaper1");
		At(M + "ItemBack/CloseBtn");
		Line("新聞紙を手に入れた。");
		Tap(Game.goTap);
		// The newspaper is handled first. The match has to be taken from the vent, with the opened
		// newspaper, before its own turn.
		foreach (string item in new[] { "item_newspaper1", "item_match" })
		{
			if (item == "item_match")
			{
				At(M + "SearchMenu/allow/left");
				At(B + "bg_gambler1(Clone)/bg_gambler1_zmvent");
				// item_newspaper2 is the newspaper as it is after its item view, which the loop's
				// first pass opens.
				At(M + "FileMenu/item_newspaper2(Clone)");
				At(M + "bg_gambler1_zmvent(Clone)/bg_gambler1_zmvent");
				Line("広げた新聞紙でマッチをかき出した。");
				Tap(Game.goTap);
				At(M + "ItemBack/CloseBtn");
			}
			// The icon is tapped twice to open it in the item view. The texture tap then changes
			// the item, which is why item_match2 is used at the cigar.
			At(M + "FileMenu/" + item + "(Clone)");
			At(M + "FileMenu/" + item + "(Clone)");
			At(M + "ItemBack/Texture");
			At(M + "ItemBack/CloseBtn");
		}
		// The lit cigar holds the thin key; the player leaves its zoom before taking it, and comes back.
		At(M + "SearchMenu/allow/left");
		At(B + "bg_gambler3(Clone)/bg_gambler3_zmcigar");
		At(M + "FileMenu/item_match2(Clone)");
		At(M + "bg_gambler3_zmcigar(Clone)/bg_gambler3_zmcigar");
		Line("マッチで葉巻に火をつけた。葉巻の中に細い鍵がある。");
		Tap(Game.goTap);
		Line("鍵を取ろう。");
		Tap(Game.goTap);
		// The zoom is closed and opened again, and the thin key must still be there to take.
		At(M + "bg_gambler3_zmcigar(Clone)/close");
		At(B + "bg_gambler3(Clone)/bg_gambler3_zmcigar");
		At(M + "bg_gambler3_zmcigar(Clone)/item_thinkey");
		At(M + "ItemBack/CloseBtn");
		At(M + "bg_gambler3_zmcigar(Clone)/close");
		// The key opens the case; the player leaves its zoom before looking inside, and comes back.
		At(M + "SearchMenu/allow/right");
		At(M + "SearchMenu/allow/right");
		At(B + "bg_gambler2(Clone)/bg_gambler2_zmgeralumincase1");
		At(M + "FileMenu/item_thinkey(Clone)");
		At(M + "bg_gambler2_zmgeralumincase1(Clone)/bg_gambler2_zmgeralumincase1");
		Line("細い鍵でケースが開いた。");
		Tap(Game.goTap);
		Line("中を見てみよう。");
		Tap(Game.goTap);
		// After leaving and returning, the zoom shows the open case (zmgeralumincase2), not the
		// closed one.
		At(M + "bg_gambler2_zmgeralumincase1(Clone)/close");
		At(B + "bg_gambler2(Clone)/bg_gambler2_zmgeralumincase1");
		At(M + "bg_gambler2_zmgeralumincase1(Clone)/bg_gambler2_zmgeralumincase2");
		Line("ケースの中に型紙がある。");
		Assert.Empty(Exceptions());
	}

	[Fact]
	public void TheLastOfTheBarsSearchesEndsTheStageEvenWhenItIsOosotosTalk()
	{
		StageDataManager.instance.MainStory_StartSetting("5_10", 0);
		SceneManager.LoadNow("Game");
		Line("第5章 第10話。");
		Tap(Game.goTap);
		Line("バーの中を調べよう。");
		Tap(Game.goTap);
		// Each step taps an object and reads its lines. The stage's closing line may follow only
		// after the last one, Oosoto's talk.
		const string Bar = "UI Root/BottomObj/bg_bar(Clone)/";
		AtThenRead(
			new[] { Bar + "tap_bg_bar_counter", "カウンターを調べた。", "グラスが並んでいる。", "変わった所はない。" },
			new[] { Bar + "tap_bg_bar_shelf", "棚を調べた。", "酒瓶が並んでいる。", "変わった所はない。" },
			new[] { Bar + "tap_bg_bar_door", "扉を調べた。", "扉は閉まっている。", "外には出られない。" },
			new[] { Bar + "bg_bar_menou", "メノウの話を聞いた。", "覚えておこう。" },
			new[] { Bar + "bg_bar_oosoto", "オソトの話を聞いた。", "覚えておこう。" });
		Line("バーは調べ終えた。");
		Assert.Empty(Exceptions());
	}

	[Fact]
	public void TheKitchensSearchEndsWhenRurisTalkIsHeardAfterItsThings()
	{
		StageDataManager.instance.MainStory_StartSetting("6_1", 0);
		SceneManager.LoadNow("Game");
		foreach (string line in new[] { "第6章 第1話。", "厨房にルリがいる。", "厨房を調べよう。" })
		{
			Line(line);
			Tap(Game.goTap);
		}
		// The search has to be opened from the footer before the kitchen's objects take taps.
		At("UI Root/BottomObj/Footer/btn_Search");
		const string Kitchen = "UI Root/BottomObj/bg_kitchen(Clone)/";
		// The reset button and the character's FullBody are single-entry steps, tapped with no
		// line to read. They lead to the talk menu whose Talk1 is Ruri's talk.
		AtThenRead(
			new[] { Kitchen + "bg_kitchen_pan", "鍋が火にかかっている。", "いい匂いがする。" },
			new[] { Kitchen + "tap_bg_kitchen_pan", "フライパンが置いてある。", "使った跡がある。" },
			new[] { Kitchen + "item_cake", "ケーキが置いてある。", "手は付けないでおこう。" },
			new[] { "UI Root/UIPanel_UI/BottomUI/reset" },
			new[] { "UI Root/MiddleObj/CharacterPosition/FullBody" },
			new[] { "UI Root/BottomObj/BottomObj_UI/TalkMenu(Clone)/Talk1", "ルリの話を聞いた。", "覚えておこう。" });
		Line("厨房は調べ終えた。");
		Assert.Empty(Exceptions());
	}

	[Fact]
	public void ALockFromTheTableTurnsItsDigitsAsTappedAndOpensOnItsNumber()
	{
		StageDataManager.instance.MainStory_StartSetting("3_6", 0);
		SceneManager.LoadNow("Game");
		Line("外の部屋に出た。雨が降っている。");
		Tap(Game.goTap);
		Line("支配人がいる。");
		Tap(Game.goTap);
		Line("部屋を調べよう。");
		Tap(Game.goTap);
		Player.Run(1f);
		// Both one-second waits let the search menu and then the background take taps.
		Tap(Game.goFooter.transform.Find("btn_Search").gameObject);
		Player.Run(1f);
		Tap(Game.goBottomObj.transform.Find("bg_osoto1(Clone)/bg_osoto1_zmdial").gameObject);
		Player.Step();

		// The dial's four digits (Backgrounds.csv gives its oArrayNumber and oCorrectNumber 3917) turn one up a tap.
		Transform dial = Find("UI Root/MiddleObj/bg_osoto1_zmdial(Clone)").transform;
		int[] taps = { 3, 9, 1, 7 };
		for (int d = 0; d < 4; d++)
			for (int i = 0; i < taps[d]; i++)
			{
				// Before every tap the umbrella is still hidden, so the lock has not opened before
				// its last digit.
				Assert.False(dial.Find("item_umbrellablack").gameObject.activeSelf);
				Tap(dial.Find("bg_osoto1_zmdial/" + (d + 1)).gameObject);
			}
		// After nine taps the second digit shows sprite _9, so each tap adds one, counting from 0.
		Assert.Equal("bg_osoto1_zmdial_9", dial.Find("bg_osoto1_zmdial/2").GetComponent<UISprite>().spriteName);
		// After 1.2 s the dial is gone and the umbrella is shown in its place.
		Player.Run(1.2f);
		Assert.True(dial.Find("item_umbrellablack").gameObject.activeSelf, Recent());
		Assert.False(dial.Find("bg_osoto1_zmdial").gameObject.activeSelf);
		Assert.Empty(Exceptions());
	}

	/// <summary>The file's icon of the item, as the file menu lists it.</summary>
	static GameObject Icon(string item) => Game.goFileMenu.transform.Find(item + "(Clone)").gameObject;

	[Fact]
	public void PresentingTheRightEvidenceToTheCharacterPlaysTheStagesSuccessTalk()
	{
		StageDataManager.instance.MainStory_StartSetting("2_11", 0);
		SceneManager.LoadNow("Game");
		Line("勝負師の前に立った。");
		Tap(Game.goTap);

		// The file opens on the items the stage holds, with the question over it.
		Assert.True(Player.RunUntil(() => Game.goFileMenu.activeSelf, 2f));
		Player.Run(0.6f);
		Assert.True(Game.goTeiji.activeSelf);
		Assert.Equal("見せる品を選ぼう", Game.goTeiji.transform.Find("JinmonQuestion").GetComponent<UILabel>().text);
		Assert.False(Game.goTalkCommon.activeSelf);
		Icon("item_notification");
		Tap(Icon("item_borrowedletter"));
		Assert.True(Icon("item_borrowedletter").transform.Find("select").gameObject.activeSelf);
		// Tapping the character's FullBody presents the selected item.
		Tap(Game.goCharacterPosition.transform.Find("FullBody").gameObject);

		Assert.False(Game.goTeiji.activeSelf);
		Assert.False(Game.goFileMenu.activeSelf);
		Line("それだ、その手紙だ。");
		Tap(Game.goTap);
		RunUntilScene("LoadForGame");
		// GetInt's -1 default tells an unset GamblerEnd from the saved 0.
		Assert.Equal(0, PlayerPrefs.GetInt("GamblerEnd", -1));
		Assert.Empty(Exceptions());
	}

	[Fact]
	public void TheWrongEvidenceEmptiesTheGaugeAndTheStageRoutesToItsBadEndThenGameOver()
	{
		StageDataManager.instance.MainStory_StartSetting("2_12", 0);
		SceneManager.LoadNow("Game");
		Line("勝負師がまた問いかけてきた。");
		// This stage shows the power gauge from its first line.
		Assert.True(Game.goPowerGauge.activeSelf);
		Tap(Game.goTap);
		Player.Run(0.6f);
		Tap(Icon("item_10coin"));
		Tap(Game.goCharacterPosition.transform.Find("FullBody").gameObject);

		Line("それは違う。");
		// The gauge sprite's fill is 0 after the wrong item, and the miss sound has played once.
		Assert.Equal(0f, Game.goEXPhide.GetComponent<UISprite>().fillAmount);
		Assert.Equal(1, Played("miss"));
		Tap(Game.goTap);

		// The bad end this stage routes to (2_21) is played on in the same scene, and ends the game.
		Assert.True(Player.RunUntil(() => Game.GetComponent<Stg_2_21>() != null, 3f));
		Line("勝負はここで終わった。");
		Assert.Equal("2_21", PlayerPrefs.GetString("Playing.CsvName"));
		Assert.Equal(1f, PlayerPrefs.GetFloat("fJINMON_2_12"));
		// The bad end's still holds RayBlock up. The tap waits until it lifts, for up to 5 s.
		Assert.True(Player.RunUntil(() => !RayBlock.instance.RayBlockActive(), 5f), "the still stays");
		Tap(Game.goTap);
		Line("ここで道は途切れた。");
		RunUntilScene("GameOver");
		Assert.Equal('2', PlayerPrefs.GetString("Stage02_Comp")[21]);
		Assert.Empty(Exceptions());
	}

	// ---- the ticket gate -------------------------------------------------------------------

	/// <summary>Saved progress: the chapters before the stage's read, its own read up to the stage (that one open).</summary>
	static void ReadUpTo(string csv)
	{
		// cs[0] is the chapter and cs[1] the stage. For 2_7: chapter 1 is all '2' up to its
		// maximum count. Chapter 2 gets "2222222" then "1", padded with '0'. OpenChapter becomes
		// "11000000".
		int[] cs = StageDataManager.instance.GetChapterAndStageNo(csv);
		for (int c = 1; c < cs[0]; c++) PlayerPrefs.SetString(PPKey.Stage_Comp(c), new string('2', PPKey.MAX_DATA_StageCount(c)));
		string comp = new string('2', cs[1]) + "1";
		PlayerPrefs.SetString(PPKey.Stage_Comp(cs[0]), comp.PadRight(PPKey.MAX_DATA_StageCount(cs[0]), '0'));
		PlayerPrefs.SetString("Stage.OpenChapter", new string('1', cs[0]).PadRight(8, '0'));
	}

	/// <summary>
	/// csv[0] is the first character, so the path holds only for chapters 1 to 9.
	/// </summary>
	static GameObject StageButton(string csv) => Find("UI Root/MiddleObj/Scroll View/CreateStageList/CreateStage_" + csv[0] + "(Clone)/Stg_" + csv);

	/// <summary>The ticket popup shown, once the time server has answered.</summary>
	static PopUp_Ticket TicketPopup()
	{
		// The popup appears only after the time server answers. The 0.3 s after that lets it
		// finish opening.
		RunUntilAnswered(() => Object.FindObjectOfType<PopUp_Ticket>() != null);
		Player.Run(0.3f);
		return Object.FindObjectOfType<PopUp_Ticket>();
	}

	/// <summary>
	/// Every popup's labels are under its PopUpBase.
	/// </summary>
	static string PopupLabel(Component popup, string path) => popup.transform.Find("PopUpBase/" + path).GetComponent<UILabel>().text;

	[Fact]
	public void AStageStartAsksForATicketAndOnYesSpendsAFreeOneAndOpensTheGame()
	{
		ReadUpTo("2_7");
		SceneManager.LoadNow("StageSelect");
		Player.Step();
		// The stage list shows one chapter at a time. Chapter 2's tab is tapped so that 2_7's
		// button exists.
		Tap("UI Root/MiddleObj/Header/Chapters/Chapter2");
		Player.Step();
		Tap(StageButton("2_7"));

		PopUp_Ticket popup = TicketPopup();
		Assert.Equal("チケットを1枚使って進みますか？", PopupLabel(popup, "Info/Label_Info"));
		Assert.True(popup.transform.Find("PopUpBase/TicketsObj").gameObject.activeSelf);
		// The stock label shows +0 here.
		Assert.Equal("+0", PopupLabel(popup, "TicketsObj/Stock_Ticket/Label_Ticket"));
		Assert.Equal(1, Played("pera"));

		Tap(popup.transform.Find("PopUpBase/Button/Btn_Yes").gameObject);
		// The start sound plays only once the time server has answered the Yes.
		RunUntilAnswered(() => Played("start") == 1);
		RunUntilScene("Game");
		// Ticket.Free is 4 after one free ticket is spent.
		Assert.Equal(4, PlayerPrefs.GetInt("Ticket.Free"));
		Assert.Equal("2_7", PlayerPrefs.GetString("Playing.CsvName"));
		Assert.Empty(Exceptions());
	}

	/// <summary>Asks for the stage as its button in stage select does, and returns the ticket popup shown.</summary>
	static PopUp_Ticket Ask(string csv)
	{
		// Calling StageButtonAction directly skips the chapter tabs, so any stage can be asked for
		// without its button being shown.
		Find("SceneManager").GetComponent<SM_StageSelect>().StageButtonAction(1, csv);
		return TicketPopup();
	}

	static void Close(Component popup)
	{
		// Some popups have Btn_Close directly under PopUpBase and others under Button. The first
		// one found is tapped.
		Tap((popup.transform.Find("PopUpBase/Btn_Close") ?? popup.transform.Find("PopUpBase/Button/Btn_Close")).gameObject);
		Player.Step();
	}

	static bool Shown(Component popup, string path) => popup.transform.Find("PopUpBase/" + path).gameObject.activeSelf;

	[Fact]
	public void TutorialReadBackAndBadEndStagesAreFreeAndWithoutTicketsTheShopIsOffered()
	{
		ReadUpTo("1_3");
		SceneManager.LoadNow("StageSelect");
		Player.Step();

		// Until 2_5 is read the stages are the tutorial's: free.
		PopUp_Ticket popup = Ask("1_3");
		Assert.Equal("無料で進みますか？", PopupLabel(popup, "Info/Label_Info"));
		Assert.Equal("はじめの章はチケットなしで読めます。", PopupLabel(popup, "Info/Label_Attention"));
		Assert.False(Shown(popup, "TicketsObj"));
		Close(popup);

		// A stage read in a chapter whose read-back is bought, and a bad end: free too.
		ReadUpTo("2_7");
		PlayerPrefs.SetString("Stage.OpenChapter", "12000000");
		popup = Ask("2_4");
		Assert.Equal("無料で進みますか？", PopupLabel(popup, "Info/Label_Info"));
		Assert.Equal("読み返しです。", PopupLabel(popup, "Info/Label_Attention"));
		Close(popup);
		popup = Ask("2_21");
		Assert.Equal("無料で進みますか？", PopupLabel(popup, "Info/Label_Info"));
		// A bad end is free with no attention text.
		Assert.Equal("", PopupLabel(popup, "Info/Label_Attention"));
		Close(popup);

		// Otherwise a ticket; with none left the popup offers the shop instead.
		PlayerPrefs.SetInt("Ticket.Free", 0);
		popup = Ask("2_7");
		Assert.Equal("チケットが足りません。", PopupLabel(popup, "Info/Label_Info"));
		Assert.Equal("しばらくすると無料チケットが増えます。", PopupLabel(popup, "TicketsObj/Label_AddTiime"));
		Assert.False(Shown(popup, "Button"));
		Assert.True(Shown(popup, "Button_Shop"));
		Assert.Empty(Exceptions());
	}

	[Fact]
	public void TheStageLeftMidwayIsOfferedAgainAndAskingForAnotherDropsIt()
	{
		ReadUpTo("2_8");
		// StartSetting for 2_7 leaves it as the stage left midway, while 2_8 is the open one.
		StageDataManager.instance.MainStory_StartSetting("2_7", 0);
		SceneManager.LoadNow("StageSelect");
		Player.Step();

		PopUp_Ticket popup = Ask("2_7");
		Assert.Equal("続きから読みますか？", PopupLabel(popup, "Info/Label_Info"));
		Close(popup);

		// Asking for 2_8 first warns that 2_7 will be dropped. The first Yes turns the same popup
		// into the ticket question, and the second Yes spends the ticket.
		popup = Ask("2_8");
		Assert.Equal("読みかけの話はなくなりました。", PopupLabel(popup, "Info/Label_Info"));
		Assert.Equal("読みかけ：第2章 7", PopupLabel(popup, "Info/Label_Attention"));
		Tap(popup.transform.Find("PopUpBase/Button/Btn_Yes").gameObject);
		Assert.Equal("チケットを1枚使って進みますか？", PopupLabel(popup, "Info/Label_Info"));
		Tap(popup.transform.Find("PopUpBase/Button/Btn_Yes").gameObject);
		RunUntilScene("Game");
		Assert.Equal("2_8", PlayerPrefs.GetString("Playing.CsvName"));
		Assert.Equal(4, PlayerPrefs.GetInt("Ticket.Free"));
		Assert.Empty(Exceptions());
	}

	[Fact]
	public void TheFirstStageOpensTheOpeningAndAChaptersFirstTheChapterTitleAfterTheEarlyClearSkip()
	{
		SceneManager.LoadNow("StageSelect");
		Player.Step();
		Tap(Ask("1_0").transform.Find("PopUpBase/Button/Btn_Yes").gameObject);
		RunUntilAnswered(() => Active == "OP");
		// Ticket.Free is 5 after 1_0, one more than after a spent ticket, so the opening is free.
		Assert.Equal(5, PlayerPrefs.GetInt("Ticket.Free"));

		// Chapter 2 raced and still in time: asking for 3_0 first offers to end the race there.
		ReadUpTo("3_0");
		PlayerPrefs.SetString("EarlyClearing.ChapterComp", "21000000");
		SceneManager.LoadNow("StageSelect");
		// A tenth of a second lets the stage select scene finish setting up before the call.
		Player.Run(0.1f);
		Find("SceneManager").GetComponent<SM_StageSelect>().StageButtonAction(1, "3_0");
		RunUntilAnswered(() => Object.FindObjectOfType<PopUp_EarlyClearMini>() != null);
		PopUp_EarlyClearMini skip = Object.FindObjectOfType<PopUp_EarlyClearMini>();
		// The label's line break is normalized so the compare holds on any platform.
		Assert.Equal("第2章の早解きは終わりました。\n第3章へ進みますか？", PopupLabel(skip, "Info02/Label_Info").Replace(System.Environment.NewLine, "\n"));
		Player.Run(0.3f);
		Tap(skip.transform.Find("PopUpBase/Info02/Btn_Next").gameObject);
		PopUp_Ticket popup = TicketPopup();
		Assert.Equal("読みかけの話はなくなりました。", PopupLabel(popup, "Info/Label_Info"));
		Tap(popup.transform.Find("PopUpBase/Button/Btn_Yes").gameObject);
		Assert.Equal("チケットを1枚使って進みますか？", PopupLabel(popup, "Info/Label_Info"));
		Tap(popup.transform.Find("PopUpBase/Button/Btn_Yes").gameObject);
		RunUntilAnswered(() => Active == "ChapterTitle");
		// Ending the race moves chapter 2's digit from 1 to 2 and chapter 3's from 0 to 1.
		Assert.Equal("22100000", PlayerPrefs.GetString("EarlyClearing.ChapterComp"));
		Assert.Empty(Exceptions());
	}

	// ---- the stage-clear hub ---------------------------------------------------------------

	static T Popup<T>() where T : Component
	{
		// Frames run for up to 3 s until the popup exists. Then 0.3 s lets it finish opening.
		Assert.True(Player.RunUntil(() => Object.FindObjectOfType<T>() != null, 3f), "no " + typeof(T).Name);
		Player.Run(0.3f);
		return Object.FindObjectOfType<T>();
	}

	[Fact]
	public void AfterTheTutorialsLastStageTheHubAsksAReviewShowsTheEarlyClearAndTheShareThenSendsHome()
	{
		// Chapter 1 read in one go (its race started at 1_0), its last stage just cleared.
		string[] chapter = { "1_0", "1_1", "1_2", "1_3", "1_4", "1_5", "2_0" };
		// Each pass starts stage i and clears toward stage i+1. The last pass clears 1_5 with 2_0.
		for (int i = 0; i < 6; i++)
		{
			StageDataManager.instance.MainStory_StartSetting(chapter[i], 0);
			StageDataManager.instance.MainStory_ClearSetting(chapter[i + 1]);
		}
		SceneManager.LoadNow("Home");
		SingletonMB<SceneLoadManager>.Instance.LoadScene_StageClear(0.5f);
		RunUntilScene("LoadForGame");

		PopUp_ReviewView review = Popup<PopUp_ReviewView>();
		Assert.Equal("楽しんでいただけたらレビューをお願いします。", PopupLabel(review, "Label/confirm_Info"));
		// Showing the review popup sets Common.Review to 1.
		Assert.Equal(1, PlayerPrefs.GetInt("Common.Review"));
		Tap(review.transform.Find("PopUpBase/Button_1/Btn_No").gameObject);

		PopUp_EarlyClearMini early = Popup<PopUp_EarlyClearMini>();
		Assert.Equal("早解き達成", PopupLabel(early, "Label/confirm_Title"));
		Assert.Equal("第1章のスチル", PopupLabel(early, "Info01/Label_Bonus1"));
		Assert.Equal(0, PlayerPrefs.GetInt("EarlyClearing.CompChapterGameEnd"));
		// The early-clear popup here has no Btn_Next collider, so it can only be closed.
		Assert.DoesNotContain(early.GetComponentsInChildren<BoxCollider>(), c => c.name == "Btn_Next");
		Close(early);

		PopUp_StageCompSNSshare share = Popup<PopUp_StageCompSNSshare>();
		Assert.Equal("第1章をシェアするとコインが100枚もらえます。", PopupLabel(share, "Common/confirm_Info"));
		Close(share);
		// Closing the share popup writes '3' at chapter 1's index.
		Assert.Equal('3', PlayerPrefs.GetString("Common.StageCompSNSshare")[0]);

		Popup_HomeReturn home = Popup<Popup_HomeReturn>();
		Assert.Equal("第1章を読み終えました。", PopupLabel(home, "Label/confirm_Info"));
		// After the last tutorial stage the hub offers only home, with no ticket popup.
		Assert.Null(Object.FindObjectOfType<PopUp_Ticket>());
		Tap(home.transform.Find("PopUpBase/Btn_Yes").gameObject);
		RunUntilScene("Home");
		Assert.Empty(Exceptions());
	}

	[Fact]
	public void AfterTheLastStageTheHubShowsTheTrueEndClearInfo()
	{
		ReadUpTo("8_24");
		PlayerPrefs.SetString("Common.StageCompSNSshare", "33333333");
		PlayerPrefs.SetInt("Common.Review", 4);
		StageDataManager.instance.MainStory_StartSetting("8_24", 0);
		StageDataManager.instance.MainStory_ClearSetting("8_24");
		// Loading LoadForGame straight away runs the hub for the cleared 8_24.
		SceneManager.LoadNow("LoadForGame");

		PopUp_TrueEndClearInfo info = Popup<PopUp_TrueEndClearInfo>();
		Assert.Equal("本編を読み終えました。", PopupLabel(info, "Label_Info/confirm_Info1"));
		Close(info);
		// Closing the true-end info leaves the special story help in the scene.
		Assert.NotNull(Object.FindObjectOfType<Help_SpecialStoryCtrl>());
		Assert.Empty(Exceptions());
	}

	// ---- missions --------------------------------------------------------------------------

	[Fact]
	public void AStageGatedByExpShowsItAgainstTheTargetAndNextCompletesTheMissionAndOpensTheStage()
	{
		ReadUpTo("2_2");
		StageDataManager.instance.MainStory_StartSetting("2_2", 0);
		StageDataManager.instance.MainStory_ClearSetting("2_3");
		// 40 experience points are over the 30 the gate needs.
		AppManager.instance.GC_ExpManager.ExpUpdate(40);
		SceneManager.LoadNow("LoadForGame");

		PopUp_Mission mission = null;
		RunUntilAnswered(() => (mission = Object.FindObjectOfType<PopUp_Mission>()) != null);
		Player.Run(0.3f);
		Assert.Equal("30ポイント集めると次へ進めます。", PopupLabel(mission, "MissionChallenge/Label_Challenge"));
		Assert.Equal("40", PopupLabel(mission, "MissionChallenge/PointList/mission_clearpoint1/Label"));
		Assert.Equal("30", PopupLabel(mission, "MissionChallenge/PointList/mission_clearpoint2/Label"));
		// The third point shows no number, only the clear image.
		Assert.Equal("", PopupLabel(mission, "MissionChallenge/PointList/mission_clearpoint3/Label"));
		Assert.True(Shown(mission, "MissionChallenge/PointList/mission_clearpoint3/ImgClear"));
		// The popup has no close button, so Next is the only way on.
		Assert.False(Shown(mission, "MissionChallenge/Btn_Close"));
		// The first digit of Game.StageMission goes from 1 here to 2 once the mission is done.
		Assert.Equal("100000000", PlayerPrefs.GetString("Game.StageMission"));
		Tap(mission.transform.Find("PopUpBase/MissionChallenge/BtnNext").gameObject);

		// The mission scene: the banners slide, the door opens, and its animation's end goes on.
		RunUntilScene("Mission");
		// One frame into the mission scene, its start sound has played. Its animation's end leads
		// back to LoadForGame.
		Player.Step();
		Assert.Equal(1, Played("mission_start"));
		RunUntilScene("LoadForGame");

		mission = Popup<PopUp_Mission>();
		Assert.Equal("ミッション達成！", PopupLabel(mission, "MissionComplete/Label_Complete"));
		Assert.Equal("200000000", PlayerPrefs.GetString("Game.StageMission"));
		Tap(mission.transform.Find("PopUpBase/MissionComplete/BtnOK").gameObject);
		PopUp_Ticket popup = TicketPopup();
		// After the mission the stage is free.
		Assert.Equal("無料で進みますか？", PopupLabel(popup, "Info/Label_Info"));
		Assert.Empty(Exceptions());
	}

	// ---- stage select ----------------------------------------------------------------------

	const string Middle = "UI Root/MiddleObj/";

	[Fact]
	public void StageSelectShowsTheChaptersAndStagesWithTheirMarksAndSellsAChaptersReadBack()
	{
		ReadUpTo("2_7");
		PlayerPrefs.SetString("EarlyClearing.ChapterComp", "21000000");
		SceneManager.LoadNow("StageSelect");
		Player.Run(0.1f);

		// From ReadUpTo("2_7"): six read stages in chapter 1 plus seven in chapter 2 make 13.
		Assert.Equal("読んだ話 13/213", Label(Middle + "Texture_Title/Label_Count"));
		Assert.Equal("6/6", Label(Middle + "Header/chapter_number/Label_chapter_number"));
		Assert.True(Find(Middle + "Header/Chapters/Chapter2").GetComponent<BoxCollider>().enabled);
		// OpenChapter "11000000" opens only chapters 1 and 2. Chapter 3's tab takes no tap and is
		// drawn at half alpha.
		Assert.False(Find(Middle + "Header/Chapters/Chapter3").GetComponent<BoxCollider>().enabled);
		Assert.Equal(0.5f, Find(Middle + "Header/Chapters/Chapter3").GetComponent<UIWidget>().alpha);
		// The hint icon appears only after the read-back is bought (995).
		Assert.False(StageButton("1_1").transform.Find("icon_Hint").gameObject.activeSelf);

		Tap(Middle + "Header/Chapters/Chapter2");
		Player.Step();
		Assert.Equal("7/23", Label(Middle + "Header/chapter_number/Label_chapter_number"));
		Assert.Equal("2_6", StageButton("2_6").GetComponent<StageButtton>().uilTitle.text);
		// 2_7, the open stage, has the colored title. 2_8, not yet open, shows "？？？" and takes no
		// tap.
		Assert.Equal((Color)new Color32(0xff, 0xc8, 0x54, 0xff), StageButton("2_7").GetComponent<StageButtton>().uilTitle.color);
		Assert.Equal("？？？", StageButton("2_8").GetComponent<StageButtton>().uilTitle.text);
		Assert.False(StageButton("2_8").GetComponent<BoxCollider>().enabled);
		Assert.True(StageButton("2_3").transform.Find("icon_Mission").gameObject.activeSelf);
		Assert.False(StageButton("2_4").transform.Find("icon_Mission").gameObject.activeSelf);
		Assert.True(StageButton("2_19").transform.Find("icon_EarlyClearFlg").gameObject.activeSelf);

		// Chapter 1's read-back: too few coins offer the shop; with enough it is bought.
		Tap(Middle + "Header/Chapters/Chapter1");
		Player.Step();
		Tap(Middle + "Header/button_readS/button_read");
		PopUp_ReadBack readBack = Popup<PopUp_ReadBack>();
		Assert.Equal("第1章を読み返せるようにしますか？\nコイン100枚", PopupLabel(readBack, "InfoBase/Label/Label_Yomikaesi_03").Replace(System.Environment.NewLine, "\n"));
		Tap(readBack.transform.Find("PopUpBase/InfoBase/Btn_Yes").gameObject);
		Tap(readBack.transform.Find("PopUpBase/CheckBase/Btn_Buy").gameObject);
		PopUp_DontEnoughCoin lacking = Popup<PopUp_DontEnoughCoin>();
		Assert.Equal("コインが100枚足りません。", PopupLabel(lacking, "Label/confirm_Info"));
		Assert.True(Shown(lacking, "Btn_Shop"));
		Close(lacking);
		// The failed purchase leaves OpenChapter unchanged.
		Assert.Equal("11000000", PlayerPrefs.GetString("Stage.OpenChapter"));

		// 150 coins pay the 100 the read-back costs, leaving 50. Chapter 1's digit turns from 1 to
		// 2.
		AppManager.instance.GC_CoinManager.CoinUpdate(150);
		Tap(Middle + "Header/button_readS/button_read");
		readBack = Popup<PopUp_ReadBack>();
		Tap(readBack.transform.Find("PopUpBase/InfoBase/Btn_Yes").gameObject);
		Tap(readBack.transform.Find("PopUpBase/CheckBase/Btn_Buy").gameObject);
		PopUp_ContentsOpen open = Popup<PopUp_ContentsOpen>();
		Assert.Equal("第1章を読み返せるようになりました。", PopupLabel(open, "Info_text/Label"));
		Assert.Equal(50, AppManager.instance.GC_CoinManager.GetCoinQty());
		Assert.Equal("21000000", PlayerPrefs.GetString("Stage.OpenChapter"));
		Assert.True(Find(Middle + "Header/button_readS/button_read_ok").activeSelf);
		Assert.True(StageButton("1_1").transform.Find("icon_Hint").gameObject.activeSelf);
		Assert.Empty(Exceptions());
	}

	// ---- the answer popup ------------------------------------------------------------------

	[Fact]
	public void TheHeadersAnswerButtonShowsOnlyForAStageWithAnswersAndListsThemAfterTheMovie()
	{
		StageDataManager.instance.MainStory_StartSetting("1_2", 0);
		SceneManager.LoadNow("Game");
		Player.Step();
		// 1_2 has no answers, so the header hides the answer button.
		Assert.False(Find("UI Root/TopObj/Common_header").transform.Find("button_header_answer").gameObject.activeSelf);

		StageDataManager.instance.MainStory_StartSetting("1_1", 0);
		SceneManager.LoadNow("Game");
		Player.Step();
		Tap("UI Root/TopObj/Common_header/button_header_answer");
		PopUp_Answers popup = Popup<PopUp_Answers>();
		Transform cell = popup.oTable.transform.GetChild(0);
		Assert.Equal(1, popup.oTable.transform.childCount);
		Assert.Equal("進め方", cell.Find("Label_Title").GetComponent<UILabel>().text);
		Assert.Equal("画面をタップして話を進める。", cell.Find("Label_Answer").GetComponent<UILabel>().text);
		// The list is shown only after one movie has played.
		Assert.Equal(1, TelvovoAdsManagerController.Instance.MoviesPlayed);
		// After Popup's 0.3 s wait, PopUpBase has reached full scale.
		Assert.Equal(Vector3.one, popup.transform.Find("PopUpBase").localScale);
		Assert.Empty(Exceptions());
	}
}
