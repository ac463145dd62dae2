// Test helper for the story jobs: what the scenes and prefabs of the story held, since their files
// were not written: the scenes the story passes through (ChapterTitle, Game, LoadForGame,
// StageSelect, Mission, GameOver/GameOver2; OP, Home, MyRoom and Title as bare scenes to arrive at)
// and the popups and prefabs they load. It builds with EndingsGalleryScenes' blocks, over the app
// objects its App makes. Each holds only what the code reads; buttons carry the collider a tap
// needs and the BtnMng message their tap sends.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using MyBtnLib;
using static EndingsGalleryScenes;

public static class StoryScenes
{
	/// <summary>A sprite with the collider a tap needs (the footer's and the menus' buttons the code greys
	/// out), its tap sending the method with its arguments to the scene's manager.</summary>
	static GameObject SpriteButton(GameObject parent, string path, string method = null, string[] args = null)
	{
		GameObject go = Button(parent, path, method: method);
		if (args != null) go.GetComponent<BtnMng>().Argument_strArr = args;
		go.AddComponent<UISprite>();
		return go;
	}

	static TweenAlpha Fade(GameObject go)
	{
		TweenAlpha tw = go.AddComponent<TweenAlpha>();
		tw.duration = 0.3f;
		tw.enabled = false;
		return tw;
	}

	// ---- the scenes ------------------------------------------------------------------------

	/// <summary>Registers the scenes the story passes through and the prefabs they load (after
	/// EndingsGalleryScenes.App, which makes the app objects and the Load scene).</summary>
	public static void Register()
	{
		foreach (string name in new[] { "OP", "Home", "MyRoom", "Title" })
			SceneManager.Register(name, () => MakeUI());
		SceneManager.Register("ChapterTitle", ChapterTitle);
		SceneManager.Register("Game", Game);
		SceneManager.Register("LoadForGame", LoadForGame);
		SceneManager.Register("StageSelect", StageSelect);
		SceneManager.Register("Mission", Mission);
		SceneManager.Register("GameOver", GameOver);
		SceneManager.Register("GameOver2", GameOver);
		RegisterPrefabs();
	}

	/// <summary>A scene's NGUI root, its anchors tagged as the stage classes find them ("Top", "Middle", "Bottom").</summary>
	static UI MakeUI()
	{
		UI ui = SceneUI();
		ui.top.tag = "Top";
		ui.middle.tag = "Middle";
		ui.bottom.tag = "Bottom";
		return ui;
	}

	/// <summary>The header (EndingsGalleryScenes.Header) with its answer, shop and title buttons.</summary>
	static void HeaderWithButtons(CommonSceneManager sm, UI ui)
	{
		Header(sm, ui);
		GameObject go = ui.top.transform.Find("Common_header").gameObject;
		Button(go, "button_header_answer", target: go, method: "click_answer");
		Button(go, "button_header_shop", target: go, method: "click_shop");
		Button(go, "button_Title", target: go, method: "click_MoveTitle");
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
		Button(ui.middle, "StageStart/btn_Tap", method: "click_MoveGame");
	}

	/// <summary>GameOver and GameOver2: the tap that shows after a while and goes home.</summary>
	static void GameOver()
	{
		UI ui = MakeUI();
		SM_GameOver sm = Manager<SM_GameOver>(ui);
		sm.goTap = Button(ui.middle, "Tap", method: "SceneLoad_MyPage");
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
		HeaderWithButtons(sm, ui);
		sm.goCameraUI = Child(ui.root, "Camera");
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
		sm.goTap = Button(sm.goTalkCommon, "Tap", method: "Call_TapEvent");
		sm.goTyperText = Hidden(sm.goTalkCommon, "TyperText");
		TypingText typer = sm.goTyperText.AddComponent<TypingText>();
		typer.fNormalSpeedText = 0.05f;
		typer.fFastSpeedText = 0.001f;
		typer.fHighSpeedText = 0.03f;
		typer.fLowSpeedText = 0.1f;
		sm.goSkip = Button(ui.top, "Skip", method: "Call_TextSkip");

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
		Button(sm.goBackLog, "Close", method: "closeBackLog");
		sm.goMiddleBtn = Child(ui.middle, "MiddleBtn");
		SpriteButton(sm.goMiddleBtn, "bt_TalkSpeedMenu");
		Button(sm.goMiddleBtn, "bt_Log", method: "openBackLog");
		sm.goMenuReset = Button(ui.middle, "MenuReset");
		sm.goMenuReset.SetActive(false);
		sm.goBtn_Main = Child(ui.middle, "Btn_Main");

		// The footer: search, file and move; the menus they open.
		// The footer's menu (the talk-speed button opens it) with the auto buttons; its "Footer" clip
		// calls Animation_Init at its start and Animation_Finished at its end.
		sm.goFooter = Child(ui.bottom, "Footer");
		GameObject menu = Hidden(sm.goFooter, "SettingMenu");
		Button(menu, "bt_Close", target: sm.goFooter, method: "WindowClose");
		Button(menu, "bt_Auto", method: "Call_TextAuto", arg: 1);
		Button(menu, "bt_Auto2", method: "Call_TextAuto", arg: 2);
		Child(sm.goFooter, "AutoModeButton/Auto");
		Child(sm.goFooter, "AutoModeButton/Auto_2");
		var clip = new AnimationClip { length = 0.3f };
		clip.AddEvent(new AnimationEvent { functionName = "Animation_Init", time = 0f });
		clip.AddEvent(new AnimationEvent { functionName = "Animation_Finished", time = 0.3f });
		sm.goFooter.AddComponent<Animation>().AddClip(clip, "Footer");
		sm.goFooter.AddComponent<Am_Footer>();
		Button(sm.goMiddleBtn, "bt_TalkSpeedMenu", target: sm.goFooter, method: "WindowOpen");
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
		HeaderWithButtons(Manager<SM_LoadForGame>(ui), ui);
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
		HeaderWithButtons(sm, ui);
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
			GameObject tab = Button(ui.middle, "Header/Chapters/Chapter" + (i + 1), method: "click_ChapterButton", arg: i);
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
		Button(ui.middle, "Header/button_readS/button_read", method: "click_ReadBack");
		Child(ui.middle, "Header/button_readS/button_read_ok");
		Button(ui.middle, "Header/btn_Home", method: "click_MoveHome");
	}

	/// <summary>A chapter's stage buttons (StageSelect/CreateStage_N): one a stage, its title, its mission
	/// and hint icons, the early-clear mark on the chapter's last stage; a tap asks for the stage.</summary>
	static GameObject CreateStage(int chapter)
	{
		GameObject go = new GameObject("CreateStage_" + chapter);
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
			Set(sb, "goIconMission", Button(btn, "icon_Mission", method: "click_MissionButtton", target: btn));
			Set(sb, "goIconHint", Button(btn, "icon_Hint", method: "click_HintButtton", target: btn));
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
		Resources.RegisterPrefab("PopUpView/Popup_HomeReturn", () => Popup<Popup_HomeReturn>(
			"Label/confirm_Title", "Label/confirm_Info", "Label/confirm_Info2", "Btn_Yes:Btn_Yes_Click").gameObject);
		Resources.RegisterPrefab("PopUpView/PopUp_ReadBack", PopUp_ReadBack);
		Resources.RegisterPrefab("PopUpView/PopUp_DontEnoughCoin", () => Popup<PopUp_DontEnoughCoin>(
			"Label/confirm_Title", "Label/confirm_Info", "Btn_Shop:Btn_Click_Shop").gameObject);
		Resources.RegisterPrefab("PopUpView/PopUp_ContentsOpen", () =>
		{
			PopUp_ContentsOpen popup = Popup<PopUp_ContentsOpen>("Label/confirm_Title", "Info_text/Label", "Info_Img/Label");
			Hidden(popup.gameObject, "PopUpBase/Info_text");
			Hidden(popup.gameObject, "PopUpBase/Info_Img");
			Set(popup, "uisProfile", Add<UISprite>(popup.gameObject, "PopUpBase/Info_Img/Profile"));
			Set(popup, "uisStill", Add<UISprite>(popup.gameObject, "PopUpBase/Info_Img/Still"));
			return popup.gameObject;
		});
		Resources.RegisterPrefab("PopUpView/PopUp_Answers", PopUp_Answers);
	}

	/// <summary>A popup (EndingsGalleryScenes.Popup) whose table is named after it: its labels and "path:method" buttons.</summary>
	static T Popup<T>(params string[] parts) where T : PopUpManager =>
		EndingsGalleryScenes.Popup<T>(new[] { typeof(T).Name }, parts).GetComponent<T>();

	/// <summary>A button of the popup, under its base, whose tap sends the method with the argument to the popup.</summary>
	static GameObject PopupButton(Component popup, string path, string method, object arg) =>
		Button(popup.transform.Find("PopUpBase").gameObject, path, target: popup.gameObject, method: method, arg: arg);

	/// <summary>The ticket popup: title, text and note; the five free tickets and the stock; yes / no, or the shop.</summary>
	static GameObject PopUp_Ticket()
	{
		PopUp_Ticket popup = Popup<PopUp_Ticket>("Title/Label_Title", "Info/Label_Info", "Info/Label_Attention",
			"TicketsObj/Label_AddTiime", "TicketsObj/Stock_Ticket/Label_Ticket", "TicketsObj/Stock_Ticket/Label_Ticket_Next",
			"Button/Btn_Yes:Btn_Yes_Click", "Button/Btn_No:Btn_Close_Click", "Button_Shop/Btn_Shop:Btn_Shop_Click");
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
		return popup.gameObject;
	}

	/// <summary>The mission popup: the EXP against the target and its buttons, or the mission complete.</summary>
	static GameObject PopUp_Mission()
	{
		PopUp_Mission popup = Popup<PopUp_Mission>("MissionChallenge/Label_Challenge", "MissionChallenge/Label_Attention",
			"MissionChallenge/PointList/mission_clearpoint1/Label", "MissionChallenge/PointList/mission_clearpoint2/Label",
			"MissionChallenge/PointList/mission_clearpoint3/Label", "MissionComplete/Label_Complete", "MissionChallenge/Btn_Close:Btn_Close_Click");
		Child(popup.gameObject, "PopUpBase/MissionChallenge/PointList/mission_clearpoint3/ImgClear");
		PopupButton(popup, "MissionChallenge/BtnNext", "Btn_Event_Click", 1);
		PopupButton(popup, "MissionChallenge/BtnNextRock", "Btn_Event_Click", 3);
		PopupButton(popup, "MissionChallenge/BtnMyRoom", "Btn_Event_Click", 3);
		PopupButton(popup, "MissionComplete/BtnOK", "Btn_Event_Click", 2);
		return popup.gameObject;
	}

	static GameObject PopUp_ReviewView()
	{
		return Popup<PopUp_ReviewView>("Label/confirm_Title", "Label/confirm_Info",
			"Button_1/Btn_Yes:Btn_Yes_Click", "Button_1/Btn_No:Btn_No_Click", "Button_2/Btn_Yes:Btn_Yes_Click").gameObject;
	}

	static GameObject PopUp_EarlyClearMini()
	{
		PopUp_EarlyClearMini popup = Popup<PopUp_EarlyClearMini>("Label/confirm_Title",
			"Info01/Label_Bonus1", "Info01/Label_Bonus2", "Info02/Label_Info", "Info04/Label_Info", "Info02/Btn_NextStage:Btn_NextStage");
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
		return popup.gameObject;
	}

	static GameObject PopUp_StageCompSNSshare()
	{
		PopUp_StageCompSNSshare popup = Popup<PopUp_StageCompSNSshare>(
			"Common/confirm_Title", "Common/confirm_Info", "Common/confirm_Comp", "Common/Btn_Share:Btn_Share_Click");
		Set(popup, "GC_ShareMissionController", popup.gameObject.AddComponent<ShareMissionController>());
		return popup.gameObject;
	}

	/// <summary>The read-back popup: the offer, then the confirmation with the buy button.</summary>
	static GameObject PopUp_ReadBack()
	{
		PopUp_ReadBack popup = Popup<PopUp_ReadBack>("InfoBase/Label/Label_Yomikaesi_03",
			"InfoBase/Btn_Yes:CheckBaceInit", "CheckBase/Btn_Buy:Btn_Buy_Coin");
		GameObject basis = popup.transform.Find("PopUpBase").gameObject;
		Set(popup, "BaseList", new[] { Child(basis, "InfoBase"), Hidden(basis, "CheckBase") });
		return popup.gameObject;
	}

	/// <summary>The answers popup: a table of cells made from a hidden cell, in a scroll view.</summary>
	static GameObject PopUp_Answers()
	{
		PopUp_Answers popup = Popup<PopUp_Answers>();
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
			GameObject go = new GameObject(name) { tag = tag };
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
			GameObject ans = Button(go, "Ans" + i, method: "setQuestionAns", arg: i.ToString());
			ans.AddComponent<UISprite>();
			ans.AddComponent<TweenColor>().enabled = false;
			Add<UILabel>(ans, "QuestionText");
			Hidden(ans, "chk");
		}
		return go;
	}
}
