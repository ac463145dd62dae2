// Test helper for the story jobs: what the scenes and prefabs of the story held, since their files
// were not written. The objects InitApp keeps for the whole run, the scenes the story passes through
// (Load, ChapterTitle, Game, LoadForGame, StageSelect, Mission, GameOver/GameOver2; OP and Home as
// bare scenes to arrive at), and the popups and prefabs they load. Each holds only what the code
// reads; buttons carry the collider a tap needs and the BtnMng message their tap sends.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using MyBtnLib;

public static class StoryScenes
{
	// ---- building blocks -------------------------------------------------------------------

	public static GameObject Root(string name, string tag = null)
	{
		var go = new GameObject(name);
		if (tag != null) go.tag = tag;
		return go;
	}

	/// <summary>The object at the path under the parent ("a/b"), made where missing.</summary>
	public static GameObject Child(GameObject parent, string path)
	{
		Transform t = parent.transform;
		foreach (string name in path.Split('/'))
		{
			Transform found = t.Find(name);
			if (found == null)
			{
				found = new GameObject(name).transform;
				found.SetParent(t, false);
			}
			t = found;
		}
		return t.gameObject;
	}

	public static GameObject Hidden(GameObject parent, string path)
	{
		GameObject go = Child(parent, path);
		go.SetActive(false);
		return go;
	}

	public static T Add<T>(GameObject parent, string path) where T : Component => Child(parent, path).AddComponent<T>();

	/// <summary>A button whose tap sends the method (with its argument) to the target, or to the scene's manager when none is given.</summary>
	public static GameObject Button(GameObject parent, string path, string method = null, GameObject target = null, object arg = null)
	{
		GameObject go = Child(parent, path);
		go.AddComponent<BoxCollider>();
		if (method == null) return go;
		BtnMng btn = go.AddComponent<BtnMng>();
		btn.strFuncName = method;
		btn.BtnTarget = target == null ? BtnData.EnumBtnTarget.Tag_SceneManager : BtnData.EnumBtnTarget.SelectObject;
		btn.goTarget = target;
		if (arg is int i) btn.Argument_Int = i;
		else if (arg is string s) btn.Argument_String = s;
		else if (arg is string[] a) btn.Argument_strArr = a;
		return go;
	}

	/// <summary>A sprite with the collider a tap needs (the footer's and the menus' buttons the code greys out).</summary>
	static GameObject SpriteButton(GameObject parent, string path, string method = null, object arg = null)
	{
		GameObject go = Button(parent, path, method, null, arg);
		go.AddComponent<UISprite>();
		return go;
	}

	/// <summary>Sets a field as the scene file did, public or [SerializeField], declared on the type or a base.</summary>
	public static void Set(object target, string field, object value)
	{
		for (Type t = target.GetType(); t != null; t = t.BaseType)
		{
			FieldInfo f = t.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
			if (f == null) continue;
			f.SetValue(target, value);
			return;
		}
		throw new MissingFieldException(target.GetType().Name, field);
	}

	static TweenAlpha Fade(GameObject go)
	{
		TweenAlpha tw = go.AddComponent<TweenAlpha>();
		tw.duration = 0.3f;
		tw.enabled = false;
		return tw;
	}

	// ---- what InitApp keeps ----------------------------------------------------------------

	/// <summary>The managers InitApp builds and keeps, each on its own root; a frame runs their Start
	/// (AppManager fills the saved keys of a fresh install). The time server, when given, is the one the game asks.</summary>
	public static void App(Servers.NtpServer ntp = null)
	{
		if (ntp != null)
		{
			NtpTimeManager.NtpHost = ntp.Host;
			NtpTimeManager.NtpPort = ntp.Port;
		}
		GlobalData.sPlayingCsvName = string.Empty;
		GlobalData.sPlayingShortStoryName = string.Empty;
		GlobalData.iChallengeChapter = GlobalData.iChallengeStgNum = -1;
		GlobalData.stSessionTicketPayDate = string.Empty;
		GlobalData.bContinuousGame = false;
		GlobalData.PopUpView = false;

		Player.BeginDefer();
		GameObject goApp = Root("AppManager", "AppManager");
		AppManager app = goApp.AddComponent<AppManager>();
		goApp.AddComponent<StageDataManager>();
		app.GC_TicketManager = goApp.AddComponent<TicketManager>();
		app.GC_CoinManager = goApp.AddComponent<CoinManager>();
		app.GC_ExpManager = goApp.AddComponent<ExpManager>();
		app.GC_EarlyClearManager = goApp.AddComponent<EarlyClearManager>();
		Root("PPManager").AddComponent<PPManager>();
		AbdlManager abdl = Root("AbdlManager").AddComponent<AbdlManager>();
		abdl.ResourcesLoad = true;
		Root("AudioManager").AddComponent<AudioManager>();
		Root("SceneLoadManager").AddComponent<SceneLoadManager>();
		Root("GlobalData").AddComponent<GlobalData>();
		Root("HotelTimeManager").AddComponent<HotelTimeManager>();
		Root("SocialManager", "SocialManager").AddComponent<SocialManager>();
		Root("TelvovoAdsManagerController").AddComponent<TelvovoAdsManagerController>();
		Player.EndDefer();
		Player.Step();
		Debug.unityLogger.logEnabled = true;
	}

	/// <summary>How many times the sound was played (0 when it was never set).</summary>
	public static int Played(string sound)
	{
		Transform t = AudioManager.instance.transform.Find(sound);
		return t == null ? 0 : t.GetComponent<AudioSource>().PlayCount;
	}

	// ---- the scenes ------------------------------------------------------------------------

	/// <summary>Registers the scenes the story passes through, in a table of their names, and the prefabs they load.</summary>
	public static void Register()
	{
		SceneManager.Register("Load", () => Root("SceneManager", "SceneManager").AddComponent<SM_Load>());
		SceneManager.Register("OP", () => MakeUI());
		SceneManager.Register("Home", () => MakeUI());
		SceneManager.Register("MyRoom", () => MakeUI());
		SceneManager.Register("Title", () => MakeUI());
		SceneManager.Register("ChapterTitle", ChapterTitle);
		SceneManager.Register("Game", Game);
		SceneManager.Register("LoadForGame", LoadForGame);
		SceneManager.Register("StageSelect", StageSelect);
		SceneManager.Register("Mission", Mission);
		SceneManager.Register("GameOver", GameOver);
		SceneManager.Register("GameOver2", GameOver);
		RegisterPrefabs();
	}

	/// <summary>Loads a scene at once, as the player does when it is opened.</summary>
	public static void Open(string scene)
	{
		SceneManager.LoadNow(scene);
	}

	/// <summary>The scene's UI: "UI Root", its camera (tagged MainCamera, with the UICamera), the anchors and the RayBlock.</summary>
	public sealed class UI
	{
		public GameObject root, camera, top, middle, bottom;
	}

	public static UI MakeUI()
	{
		var ui = new UI { root = Root("UI Root") };
		ui.camera = Child(ui.root, "Camera");
		ui.camera.tag = "MainCamera";
		ui.camera.AddComponent<UICamera>();
		ui.top = Child(ui.root, "TopObj");
		ui.top.tag = "Top";
		ui.middle = Child(ui.root, "MiddleObj");
		ui.middle.tag = "Middle";
		ui.bottom = Child(ui.root, "BottomObj");
		ui.bottom.tag = "Bottom";
		RayBlock block = Add<RayBlock>(ui.root, "RayBlock");
		Set(block, "ParentUIRoot", ui.root);
		Set(block, "InstRayBlock", Resources.Load<GameObject>("Test/RayBlockPanel"));
		return ui;
	}

	static T Manager<T>(UI ui) where T : MainSceneManager
	{
		T sm = Root("SceneManager", "SceneManager").AddComponent<T>();
		sm.goUIRootObj = ui.root;
		sm.goTopObj = ui.top;
		sm.goMiddleObj = ui.middle;
		sm.goBottomObj = ui.bottom;
		return sm;
	}

	/// <summary>The header of the scenes that show tickets and coins, with its answer and shop buttons.</summary>
	static Common_header Header(CommonSceneManager sm, UI ui)
	{
		Common_header header = Add<Common_header>(ui.top, "Common_header");
		GameObject goTicket = Child(header.gameObject, "header_ticket");
		for (int i = 1; i <= 5; i++) Add<UISprite>(goTicket, "ticket_barS/ticket_bar_" + i);
		Add<UILabel>(goTicket, "header_ticket_frame/Label_TicketCount");
		GameObject goCoin = Child(header.gameObject, "header_coin");
		Add<UILabel>(goCoin, "Label_CoinCount");
		GameObject goBell = Child(header.gameObject, "header_bell");
		Add<UILabel>(goBell, "Label_CoinCount");
		GameObject goShop = Button(header.gameObject, "button_header_shop", "click_shop", header.gameObject);
		Child(goShop, "home_timesale");
		Set(header, "go_header_ticket", goTicket);
		Set(header, "go_header_coin", goCoin);
		Set(header, "go_header_bell", goBell);
		Set(header, "go_button_header_shop", goShop);
		Set(header, "go_button_header_answer", Button(header.gameObject, "button_header_answer", "click_answer", header.gameObject));
		Set(header, "go_button_Title", Button(header.gameObject, "button_Title", "click_MoveTitle", header.gameObject));
		Set(header, "go_Text_PlaceName", Child(header.gameObject, "Text_PlaceName"));
		Set(sm, "GC_Common_header", header);
		return header;
	}

	static CsvManager Tables(GameObject parent, params string[] names)
	{
		CsvManager csv = Add<CsvManager>(parent, "CsvManager");
		Set(csv, "CsvNameList", names);
		return csv;
	}

	/// <summary>ChapterTitle: the chapter number and title, and the screen-wide button to the game.</summary>
	static void ChapterTitle()
	{
		UI ui = MakeUI();
		SM_ChapterTitle sm = Manager<SM_ChapterTitle>(ui);
		Set(sm, "GC_CsvManager", Tables(sm.gameObject, "ChapterTitle"));
		Add<UILabel>(ui.middle, "StageStart/Label_ChapterNo");
		Add<UILabel>(ui.middle, "StageStart/Label_ChapterTitle");
		Button(ui.middle, "StageStart/btn_Tap", "click_MoveGame");
	}

	/// <summary>GameOver and GameOver2: the tap that shows after a while and goes home.</summary>
	static void GameOver()
	{
		UI ui = MakeUI();
		SM_GameOver sm = Manager<SM_GameOver>(ui);
		sm.goTap = Button(ui.middle, "Tap", "SceneLoad_MyPage");
		sm.goTap.SetActive(false);
	}

	/// <summary>Game: SM_Game with the ItemManager beside it and every object SM_Game names, at the paths
	/// StageBase, TypingText, StillManager and ItemManager look them up by. The talk window's "Tap" is
	/// the tap that moves the talk on (goTap); the footer's buttons open the search, file and move menus.</summary>
	static void Game()
	{
		UI ui = MakeUI();
		SM_Game sm = Manager<SM_Game>(ui);
		sm.gameObject.AddComponent<ItemManager>();
		Header(sm, ui);
		sm.goCameraUI = ui.camera;
		sm.goCameraGame = Child(ui.root, "CameraGame");
		sm.goCameraGame.AddComponent<UICamera>();

		sm.goBottomObj_UI = Child(ui.bottom, "BottomObj_UI");
		sm.goBottomObj_Fade = Child(ui.bottom, "BottomObj_Fade");
		sm.goMiddleObj_UI = Child(ui.middle, "MiddleObj_UI");
		sm.goTopObj_UI = Child(ui.top, "TopObj_UI");
		sm.goBlackScreen = Hidden(ui.middle, "BlackScreen");
		sm.objBackgroundParent = Child(ui.bottom, "Background");
		sm.objLoveUP = Child(ui.bottom, "LoveUP");
		sm.goOverRay = Button(ui.middle, "OverRay");
		sm.goOverRay.AddComponent<UISprite>().depth = 60;
		sm.goOverRay.SetActive(false);
		sm.UilPlaceNameRabel = Add<UILabel>(ui.top, "PlaceName");

		// The talk window: the label the typer fills, the name plate, the blinking cue and the tap.
		sm.goTalkCommon = Hidden(sm.goBottomObj_UI, "TalkCommon");
		sm.uilFullLabel = Add<UILabel>(sm.goTalkCommon, "Label");
		sm.goNamePlate = Child(sm.goTalkCommon, "NamePlate");
		sm.UilNameRabel = Add<UILabel>(sm.goNamePlate, "Label");
		GameObject tenmetu = Child(sm.goTalkCommon, "tenmetu");
		Fade(tenmetu);
		tenmetu.AddComponent<TweenPosition>().enabled = false;
		sm.goTap = Button(sm.goTalkCommon, "Tap", "Call_TapEvent");
		sm.goTyperText = Hidden(sm.goTalkCommon, "TyperText");
		TypingText typer = sm.goTyperText.AddComponent<TypingText>();
		typer.fNormalSpeedText = 0.05f;
		typer.fFastSpeedText = 0.001f;
		typer.fHighSpeedText = 0.03f;
		typer.fLowSpeedText = 0.1f;
		sm.goSkip = Button(ui.top, "Skip", "Call_TextSkip");

		// The talking character.
		CharacterInstanceManager chara = Add<CharacterInstanceManager>(sm.goMiddleObj_UI, "Character");
		Character(chara);
		sm.C_CharacterManager = chara;
		sm.goCharacterPosition = Hidden(ui.middle, "CharacterPosition");
		GameObject fullBody = Button(sm.goCharacterPosition, "FullBody");
		Character(fullBody.AddComponent<CharacterInstanceManager>());
		sm.goComment = Hidden(sm.goCharacterPosition, "Comment");

		// The back log and the buttons above the footer.
		sm.goBackLog = Hidden(ui.top, "BackLog");
		Add<UIScrollView>(sm.goBackLog, "Scroll View");
		sm.uilBackLog = Add<UILabel>(sm.goBackLog, "Scroll View/Label");
		Button(sm.goBackLog, "Close", "closeBackLog");
		sm.goMiddleBtn = Child(ui.middle, "MiddleBtn");
		SpriteButton(sm.goMiddleBtn, "bt_TalkSpeedMenu");
		Button(sm.goMiddleBtn, "bt_Log", "openBackLog");
		sm.goMenuReset = Button(ui.middle, "MenuReset");
		sm.goMenuReset.SetActive(false);
		sm.goBtn_Main = Child(ui.middle, "Btn_Main");

		// The footer: search, file and move; the menus they open.
		sm.goFooter = Child(ui.bottom, "Footer");
		Hidden(sm.goFooter, "SettingMenu");
		Child(sm.goFooter, "SettingMenu/bt_Close");
		Child(sm.goFooter, "AutoModeButton/Auto");
		Child(sm.goFooter, "AutoModeButton/Auto_2");
		sm.goFooter.AddComponent<Animation>();
		sm.goFooter.AddComponent<Am_Footer>();
		sm.goSearchBtn = SpriteButton(sm.goFooter, "btn_Search", "openFooterMenu", new[] { "Search", "SoundOn" });
		sm.goFileBtn = SpriteButton(sm.goFooter, "btn_File", "openFooterMenu", new[] { "File", "SoundOn" });
		sm.goMoveBtn = SpriteButton(sm.goFooter, "btn_Move", "openFooterMenu", new[] { "Move", "SoundOn" });
		sm.goSearchMenu = Hidden(ui.middle, "SearchMenu");
		Child(sm.goSearchMenu, "allow/right");
		Child(sm.goSearchMenu, "allow/left");
		sm.goFileMenu = Hidden(ui.middle, "FileMenu");
		sm.goFileMenu.AddComponent<TweenPosition>().enabled = false;
		Child(SpriteButton(sm.goFileMenu, "fileBar/item", "setFileItemBtn"), "on");
		Child(SpriteButton(sm.goFileMenu, "fileBar/chara", "setFileCharaBtn"), "on");
		sm.goMoveMenu = Hidden(ui.middle, "MoveMenu");
		Child(sm.goMoveMenu, "MoveMenu").AddComponent<TweenPosition>().enabled = false;
		Add<UIScrollView>(sm.goMoveMenu, "MoveMenu/SelectBtns/Scroll View");
		sm.goMoveScrollBtn = Child(sm.goMoveMenu, "MoveMenu/SelectBtns/Scroll View/Grid");

		// The enlarged item or character, and its close button.
		sm.goItemBack = Hidden(ui.middle, "ItemBack");
		Add<UILabel>(sm.goItemBack, "item/itemExplainLabel");
		Add<UILabel>(sm.goItemBack, "item/itemNameLabel");
		Add<UILabel>(sm.goItemBack, "chara/charaExplainLabel");
		Add<UILabel>(sm.goItemBack, "chara/charaNameLabel");
		Button(sm.goItemBack, "detail");
		Button(sm.goItemBack, "kirikae");
		Add<UITexture>(sm.goItemBack, "Texture");
		sm.goZmItemColseBtn = Button(sm.goItemBack, "CloseBtn");

		// Presenting evidence, the damage gauge.
		sm.goTeiji = Hidden(ui.middle, "Teiji");
		Fade(sm.goTeiji);
		Add<UILabel>(sm.goTeiji, "JinmonQuestion");
		sm.uilJinmonQuestion = Add<UILabel>(sm.goFileMenu, "JinmonQuestion");
		sm.goPowerGauge = Hidden(ui.top, "PowerGauge");
		sm.goEXP = Child(sm.goPowerGauge, "EXP");
		sm.goEXP.AddComponent<UISprite>();
		sm.goEXPhide = Child(sm.goPowerGauge, "EXPhide");
		sm.goEXPhide.AddComponent<UISprite>();

		// The archive popup and the stills.
		GameObject archive = Hidden(ui.top, "Archive");
		archive.AddComponent<Animation>();
		sm.GC_Am_archive = archive.AddComponent<Am_archive>();
		Set(sm.GC_Am_archive, "uitArchiveImg", Add<UITexture>(archive, "Img"));
		Set(sm.GC_Am_archive, "twaArchiveView", Fade(archive));
		sm.GC_StillManager = Still(ui);
	}

	/// <summary>A character's portrait: body, face and the face fading over it, the eyes.</summary>
	static void Character(CharacterInstanceManager chara)
	{
		GameObject go = chara.gameObject;
		go.AddComponent<UIWidget>();
		Set(chara, "twaFullBody", Fade(go));
		Set(chara, "uitBody", Add<UITexture>(go, "Body"));
		UITexture face = Add<UITexture>(go, "Face");
		Set(chara, "uitFace", face);
		Set(chara, "twaFace", Fade(face.gameObject));
		UITexture faceEffect = Add<UITexture>(go, "FaceEffect");
		Set(chara, "uitFaceEffect", faceEffect);
		Set(chara, "twaFaceEffect", Fade(faceEffect.gameObject));
		UISprite eye = Add<UISprite>(go, "Eye");
		Set(chara, "uisEye", eye);
		TweenColor twc = eye.gameObject.AddComponent<TweenColor>();
		twc.enabled = false;
		Set(chara, "twcEye", twc);
		Set(chara, "EyeAm", eye.gameObject.AddComponent<EyeAnimation>());
		chara.CharaData = new CharacterData[0];
	}

	/// <summary>The stills: the one shown over the talk, the scrolling one and its buttons.</summary>
	static StillManager Still(UI ui)
	{
		GameObject go = Child(ui.middle, "Still");
		StillManager still = go.AddComponent<StillManager>();
		GameObject main = Hidden(go, "StillMain");
		Hidden(go, "Block");
		UITexture bass = Add<UITexture>(main, "Bass");
		Set(still, "uitImg1Bass", bass);
		UITexture img2 = Add<UITexture>(main, "Play/Img2");
		img2.gameObject.AddComponent<AnimatedColor>();
		Set(still, "uitImg2", img2);
		Set(still, "uitImg3", Add<UITexture>(main, "Play/Img3"));
		Set(still, "uitImgItem", Add<UITexture>(main, "Item"));
		Set(still, "AmAlphaBass", bass.gameObject.AddComponent<AnimatedAlpha>());
		Set(still, "AmAlphaPlay", Child(main, "Play").AddComponent<AnimatedAlpha>());
		Set(still, "AmAlphaReverse", main.AddComponent<AnimatedAlpha>());
		go.AddComponent<Animation>();
		Set(still, "amStill", go.AddComponent<Am_Still>());
		still.goScrollStill = Child(go, "ScrollStill");
		GameObject view = Hidden(still.goScrollStill, "Scroll View");
		view.AddComponent<UIScrollView>();
		GameObject area = Child(view, "col_Area");
		area.AddComponent<UIWidget>();
		Fade(area);
		Set(still, "uitImgScrollBase", Add<UITexture>(area, "Img1"));
		Set(still, "uitScrollImg2", Add<UITexture>(area, "Img2"));
		still.goMoveStillBtn = Hidden(go, "MoveStillBtn");
		Child(still.goMoveStillBtn, "zoomBtn");
		Fade(Child(still.goMoveStillBtn, "info"));
		still.goFrontBottom = Child(ui.bottom, "FrontBottom");
		return still;
	}

	/// <summary>LoadForGame: the hub after a stage, with its header.</summary>
	static void LoadForGame()
	{
		UI ui = MakeUI();
		Header(Manager<SM_LoadForGame>(ui), ui);
	}

	/// <summary>Mission: the cat, the two banners that slide in and out, the text and the door.</summary>
	static void Mission()
	{
		UI ui = MakeUI();
		SM_Mission sm = Manager<SM_Mission>(ui);
		sm.uisImgChara = Add<UISprite>(ui.middle, "ImgChara");
		sm.twpMissionObj = Add<TweenPosition>(ui.middle, "MissionObj");
		sm.twpStartObj = Add<TweenPosition>(ui.middle, "StartObj");
		EventDelegate.Add(sm.twpMissionObj.onFinished, sm.moveMissionSecond);
		EventDelegate.Add(sm.twpStartObj.onFinished, sm.moveStartSecond);
		sm.goText = Hidden(ui.middle, "Text");
		sm.twaText = Fade(sm.goText);
		EventDelegate.Add(sm.twaText.onFinished, sm.ctrlTextObj);
		sm.goDoor = Hidden(ui.middle, "Door");
		sm.goWhite_Mission = Hidden(ui.middle, "White_Mission");
		sm.goWhite_Start = Hidden(ui.middle, "White_Start");
		sm.goParticleImgChara = Hidden(ui.middle, "ParticleImgChara");
		sm.goParticleCenterCircle = Hidden(ui.middle, "ParticleCenterCircle");
	}

	/// <summary>StageSelect: the chapter tabs and banners, the list the chapter's stage buttons are put
	/// in, the read-back button, the counts, and the header.</summary>
	static void StageSelect()
	{
		UI ui = MakeUI();
		SM_StageSelect sm = Manager<SM_StageSelect>(ui);
		Header(sm, ui);
		Set(sm, "GC_CsvManager", Tables(sm.gameObject, "StageSelect"));
		Set(sm, "uit_ChapterBannerS", new[] { Add<UITexture>(ui.middle, "Banner/Front"), Add<UITexture>(ui.middle, "Banner/Back") });
		Set(sm, "twa_ChapterBanner_Front", Fade(Child(ui.middle, "Banner/Front")));
		Texture[] banners = new Texture[8];
		for (int i = 0; i < 8; i++) banners[i] = Resources.Load<Texture>("StageSelect/banner_" + (i + 1));
		Set(sm, "txChapterBanner", banners);

		Type tabType = typeof(SM_StageSelect).GetNestedType("ClassChapterButtonS", BindingFlags.NonPublic);
		Array tabs = Array.CreateInstance(tabType, 8);
		for (int i = 0; i < 8; i++)
		{
			GameObject tab = Button(ui.middle, "Header/Chapters/Chapter" + (i + 1), "click_ChapterButton", null, i);
			object c = Activator.CreateInstance(tabType);
			Set(c, "uiwMain", tab.AddComponent<UIWidget>());
			Set(c, "uisBtn", Add<UISprite>(tab, "Sprite"));
			Set(c, "bcBtn", tab.GetComponent<BoxCollider>());
			Set(c, "tfMain", tab.transform);
			tabs.SetValue(c, i);
		}
		Set(sm, "C_ChapterButtonS", tabs);

		GameObject view = Child(ui.middle, "Scroll View");
		view.AddComponent<UIPanel>();
		view.AddComponent<UIScrollView>();
		view.AddComponent<SpringPanel>();
		GameObject list = Child(view, "CreateStageList");
		Set(sm, "goParentCreateStageList", list);
		Set(sm, "twaParentCreateStageList", Fade(list));
		SelectUIScrollview scroll = Child(ui.middle, "SelectUIScrollview").AddComponent<SelectUIScrollview>();
		Set(scroll, "goUIScrollview", view);
		Set(sm, "GC_SelectUIScrollview", scroll);

		Add<UILabel>(ui.middle, "Texture_Title/Label_Count");
		Add<UILabel>(ui.middle, "Header/chapter_number/Label_chapter_number");
		Button(ui.middle, "Header/button_readS/button_read", "click_ReadBack");
		Child(ui.middle, "Header/button_readS/button_read_ok");
		Button(ui.middle, "Header/btn_Home", "click_MoveHome");
	}

	/// <summary>A chapter's stage buttons (StageSelect/CreateStage_N): one a stage, its title, its mission
	/// and hint icons, the early-clear mark on the chapter's last stage; a tap asks for the stage.</summary>
	static GameObject CreateStage(int chapter)
	{
		GameObject go = Root("CreateStage_" + chapter);
		go.AddComponent<CreateStage>();
		string[,] missions = MyLibCSV.CSVMethod.CSVLoad("Csv/JP/Mission_Data", true, false);
		var answers = MyExtensions.LoadCSVToListDictionary("StageAnswer");
		for (int stage = 0; stage < PPKey.MAX_DATA_StageCount(chapter); stage++)
		{
			string csv = chapter + "_" + stage;
			GameObject btn = Child(go, "Stg_" + chapter + "_" + stage);
			btn.AddComponent<BoxCollider>();
			StageButtton sb = btn.AddComponent<StageButtton>();
			Set(sb, "pCsvName", csv);
			Set(sb, "pChapterNo", chapter);
			Set(sb, "pStageNo", stage);
			sb.uilTitle = Add<UILabel>(btn, "Label_Title");
			sb.uilTitle.text = csv;
			Set(sb, "goIconMission", Button(btn, "icon_Mission", "click_MissionButtton", btn));
			Set(sb, "goIconHint", Button(btn, "icon_Hint", "click_HintButtton", btn));
			Child(btn, "icon_EarlyClearFlg");
			bool bMission = false;
			for (int i = 0; i < missions.GetLength(0); i++) bMission |= missions[i, 0] == csv;
			Set(sb, "bMissionFlg", bMission);
			var hint = answers.Find(row => row["StageTag"] == csv);
			Set(sb, "bHintFlg", hint != null);
			Set(sb, "sHintString", hint == null ? "" : hint["Answer"]);
			Set(sb, "pTrueRootEnd", StageDataManager.instance.StageClearEvent(csv));
			BtnMng tap = btn.AddComponent<BtnMng>();
			tap.BtnTarget = BtnData.EnumBtnTarget.ThisObject;
			tap.strFuncName = "click_StageButtton";
		}
		return go;
	}

	// ---- the popups and prefabs ------------------------------------------------------------

	static void RegisterPrefabs()
	{
		Resources.RegisterPrefab("Test/RayBlockPanel", () => new GameObject("RayBlockPanel", typeof(BoxCollider)));
		Resources.RegisterPrefab("Effect/BlackFadeOut_Panel", () =>
		{
			GameObject go = new GameObject("BlackFadeOut_Panel", typeof(UIPanel));
			Add<UISprite>(go, "Fade").gameObject.AddComponent<TweenAlpha>();
			return go;
		});
		for (int chapter = 1; chapter <= 8; chapter++)
		{
			int c = chapter;
			Resources.RegisterPrefab("StageSelect/CreateStage_" + c, () => CreateStage(c));
		}
		Resources.RegisterPrefab("Game/QuestionMenu", QuestionMenu);
		string[,] items = MyLibCSV.CSVMethod.CSVLoad("Csv/JP/ItemExplain", true, false);
		for (int i = 1; i < items.GetLength(0); i++) Icon(items[i, 0], "ItemIcon");
		string[,] charas = MyLibCSV.CSVMethod.CSVLoad("Csv/JP/CharaExplain", false, false);
		for (int j = 1; j < charas.GetLength(1); j++) Icon(charas[0, j], "CharaIcon");
		Resources.RegisterPrefab("PopUpView/PopUp_Ticket", PopUp_Ticket);
		Resources.RegisterPrefab("PopUpView/PopUp_Mission", PopUp_Mission);
		Resources.RegisterPrefab("PopUpView/PopUp_ReviewView", PopUp_ReviewView);
		Resources.RegisterPrefab("PopUpView/PopUp_EarlyClearMini", PopUp_EarlyClearMini);
		Resources.RegisterPrefab("PopUpView/PopUp_StageCompSNSshare", PopUp_StageCompSNSshare);
		Resources.RegisterPrefab("PopUpView/Popup_HomeReturn", () =>
		{
			Popup_HomeReturn popup = Popup<Popup_HomeReturn>("Popup_HomeReturn", "Label/confirm_Title", "Label/confirm_Info", "Label/confirm_Info2");
			PopupButton(popup, "Btn_Yes", "Btn_Yes_Click");
			return popup.gameObject;
		});
		Resources.RegisterPrefab("PopUpView/PopUp_ReadBack", PopUp_ReadBack);
		Resources.RegisterPrefab("PopUpView/PopUp_DontEnoughCoin", () =>
		{
			PopUp_DontEnoughCoin popup = Popup<PopUp_DontEnoughCoin>("PopUp_DontEnoughCoin", "Label/confirm_Title", "Label/confirm_Info");
			PopupButton(popup, "Btn_Shop", "Btn_Click_Shop");
			return popup.gameObject;
		});
		Resources.RegisterPrefab("PopUpView/PopUp_ContentsOpen", () =>
		{
			PopUp_ContentsOpen popup = Popup<PopUp_ContentsOpen>("PopUp_ContentsOpen", "Label/confirm_Title", "Info_text/Label", "Info_Img/Label");
			Hidden(popup.gameObject, "PopUpBase/Info_text");
			Hidden(popup.gameObject, "PopUpBase/Info_Img");
			Set(popup, "uisProfile", Add<UISprite>(popup.gameObject, "PopUpBase/Info_Img/Profile"));
			Set(popup, "uisStill", Add<UISprite>(popup.gameObject, "PopUpBase/Info_Img/Still"));
			return popup.gameObject;
		});
		Resources.RegisterPrefab("PopUpView/PopUp_Answers", PopUp_Answers);
	}

	/// <summary>A popup: its component, the table named after it, the base that grows in, the given labels
	/// under the base, and the close button.</summary>
	static T Popup<T>(string name, params string[] labels) where T : PopUpManager
	{
		GameObject go = new GameObject(name, typeof(UIPanel));
		T popup = go.AddComponent<T>();
		Set(popup, "CsvNameList", new[] { name });
		GameObject basis = Child(go, "PopUpBase");
		TweenScale grow = basis.AddComponent<TweenScale>();
		grow.from = Vector3.zero;
		grow.to = Vector3.one;
		grow.duration = 0.2f;
		Set(popup, "goPopUpBase", basis);
		Set(popup, "TwS_Sprite_Popup", grow);
		Set(popup, "uis_BackOverRay", Add<UISprite>(go, "BackOverRay"));
		foreach (string label in labels) Add<UILabel>(basis, label);
		PopupButton(popup, "Btn_Close", "Btn_Close_Click");
		return popup;
	}

	/// <summary>A button of the popup whose tap sends the method to the popup.</summary>
	static GameObject PopupButton(Component popup, string path, string method, object arg = null) =>
		Button(popup.transform.Find("PopUpBase") != null ? popup.transform.Find("PopUpBase").gameObject : popup.gameObject, path, method, popup.gameObject, arg);

	/// <summary>The ticket popup: title, text and note; the five free tickets and the stock; yes / no, or the shop.</summary>
	static GameObject PopUp_Ticket()
	{
		PopUp_Ticket popup = Popup<PopUp_Ticket>("PopUp_Ticket", "Title/Label_Title", "Info/Label_Info", "Info/Label_Attention",
			"TicketsObj/Label_AddTiime", "TicketsObj/Stock_Ticket/Label_Ticket", "TicketsObj/Stock_Ticket/Label_Ticket_Next");
		GameObject basis = popup.transform.Find("PopUpBase").gameObject;
		Child(basis, "TicketsObj/Stock_Ticket").AddComponent<Animation>();
		var free = new Transform[5];
		for (int i = 0; i < 5; i++)
		{
			GameObject ticket = Child(basis, "TicketsObj/FreeTicket" + (i + 1));
			Add<UISprite>(ticket, "Img");
			Add<Animation>(ticket, "AmImg");
			free[i] = ticket.transform;
		}
		Set(popup, "tfFreeTicket", free);
		PopupButton(popup, "Button/Btn_Yes", "Btn_Yes_Click");
		PopupButton(popup, "Button/Btn_No", "Btn_Close_Click");
		PopupButton(popup, "Button_Shop/Btn_Shop", "Btn_Shop_Click");
		return popup.gameObject;
	}

	/// <summary>The mission popup: the EXP against the target and its buttons, or the mission complete.</summary>
	static GameObject PopUp_Mission()
	{
		PopUp_Mission popup = Popup<PopUp_Mission>("PopUp_Mission", "MissionChallenge/Label_Challenge", "MissionChallenge/Label_Attention",
			"MissionChallenge/PointList/mission_clearpoint1/Label", "MissionChallenge/PointList/mission_clearpoint2/Label",
			"MissionChallenge/PointList/mission_clearpoint3/Label", "MissionComplete/Label_Complete");
		Child(popup.gameObject, "PopUpBase/MissionChallenge/PointList/mission_clearpoint3/ImgClear");
		PopupButton(popup, "MissionChallenge/BtnNext", "Btn_Event_Click", 1);
		PopupButton(popup, "MissionChallenge/BtnNextRock", "Btn_Event_Click", 3);
		PopupButton(popup, "MissionChallenge/BtnMyRoom", "Btn_Event_Click", 3);
		PopupButton(popup, "MissionChallenge/Btn_Close", "Btn_Close_Click");
		PopupButton(popup, "MissionComplete/BtnOK", "Btn_Event_Click", 2);
		return popup.gameObject;
	}

	static GameObject PopUp_ReviewView()
	{
		PopUp_ReviewView popup = Popup<PopUp_ReviewView>("PopUp_ReviewView", "Label/confirm_Title", "Label/confirm_Info");
		PopupButton(popup, "Button_1/Btn_Yes", "Btn_Yes_Click");
		PopupButton(popup, "Button_1/Btn_No", "Btn_No_Click");
		PopupButton(popup, "Button_2/Btn_Yes", "Btn_Yes_Click");
		return popup.gameObject;
	}

	static GameObject PopUp_EarlyClearMini()
	{
		PopUp_EarlyClearMini popup = Popup<PopUp_EarlyClearMini>("PopUp_EarlyClearMini", "Label/confirm_Title",
			"Info01/Label_Bonus1", "Info01/Label_Bonus2", "Info02/Label_Info", "Info04/Label_Info");
		GameObject basis = popup.transform.Find("PopUpBase").gameObject;
		Child(basis, "Effect");
		Add<UITexture>(basis, "Info01/Still_earlystill");
		Set(popup, "BaseList", new[] { Child(basis, "Info01"), Child(basis, "Info02"), Child(basis, "Info04") });
		GameObject one = Child(basis, "Info01/profile1Base1");
		Add<UITexture>(one, "profile1");
		GameObject two = Child(basis, "Info01/profile1Base2");
		Add<UITexture>(two, "profile1");
		Add<UITexture>(two, "profile2");
		Set(popup, "profile1Base1", one);
		Set(popup, "profile1Base2", two);
		Set(popup, "texProfileThumbnail", new Texture[11]);
		Set(popup, "texGallaryThumbnail", new Texture[8]);
		PopupButton(popup, "Info02/Btn_NextStage", "Btn_NextStage");
		return popup.gameObject;
	}

	static GameObject PopUp_StageCompSNSshare()
	{
		PopUp_StageCompSNSshare popup = Popup<PopUp_StageCompSNSshare>("PopUp_StageCompSNSshare",
			"Common/confirm_Title", "Common/confirm_Info", "Common/confirm_Comp");
		Set(popup, "GC_ShareMissionController", popup.gameObject.AddComponent<ShareMissionController>());
		PopupButton(popup, "Common/Btn_Share", "Btn_Share_Click");
		return popup.gameObject;
	}

	/// <summary>The read-back popup: the offer, then the confirmation with the buy button.</summary>
	static GameObject PopUp_ReadBack()
	{
		PopUp_ReadBack popup = Popup<PopUp_ReadBack>("PopUp_ReadBack", "InfoBase/Label/Label_Yomikaesi_03");
		GameObject basis = popup.transform.Find("PopUpBase").gameObject;
		Set(popup, "BaseList", new[] { Child(basis, "InfoBase"), Hidden(basis, "CheckBase") });
		PopupButton(popup, "InfoBase/Btn_Yes", "CheckBaceInit");
		PopupButton(popup, "CheckBase/Btn_Buy", "Btn_Buy_Coin");
		return popup.gameObject;
	}

	/// <summary>The answers popup: a table of cells made from a hidden cell, in a scroll view.</summary>
	static GameObject PopUp_Answers()
	{
		PopUp_Answers popup = Popup<PopUp_Answers>("PopUp_Answers");
		GameObject view = Child(popup.gameObject, "PopUpBase/Scroll View");
		view.AddComponent<UIScrollView>();
		popup.oTable = Add<UITable>(view, "Table");
		popup.oCell = Hidden(popup.gameObject, "PopUpBase/Cell");
		Add<UILabel>(popup.oCell, "Label_Title");
		Add<UILabel>(popup.oCell, "Label_Answer");
		return popup.gameObject;
	}

	/// <summary>An item's or character's icon in the file (icon/NAME): a tap selects it by its name, "select" marks it.</summary>
	static void Icon(string name, string tag)
	{
		Resources.RegisterPrefab("icon/" + name, () =>
		{
			GameObject go = Root(name, tag);
			go.AddComponent<BoxCollider>();
			go.AddComponent<UISprite>();
			Hidden(go, "select");
			BtnMng btn = go.AddComponent<BtnMng>();
			btn.BtnTarget = BtnData.EnumBtnTarget.Tag_SceneManager;
			btn.strFuncName = "selectItem";
			btn.DataType = BtnData.EnumBtnDataType.ObjectName;
			return go;
		});
	}

	/// <summary>The question's answers: four bars, each with its text and check mark, a tap answering it.</summary>
	static GameObject QuestionMenu()
	{
		GameObject go = new GameObject("QuestionMenu", typeof(UIPanel));
		go.AddComponent<TweenAlpha>().enabled = false;
		for (int i = 1; i <= 4; i++)
		{
			GameObject ans = Button(go, "Ans" + i, "setQuestionAns", null, i.ToString());
			ans.AddComponent<UISprite>();
			ans.AddComponent<TweenColor>().enabled = false;
			Add<UILabel>(ans, "QuestionText");
			Hidden(ans, "chk");
		}
		return go;
	}
}
