/*
 * The story's scenes as their scene files held them (only what the code reads): the chapter's title
 * card, Game (SM_Game and every object it names: the talk window, the characters, the back log, the
 * footer and its menus, the item view, evidence and the gauge, the archive and the stills), the
 * stage-clear scene, the mission scene and the two game-over scenes.
 */
using UnityEngine;
using MyBtnLib;
using static Build;

public static partial class SceneTable
{
	/// <summary>A sprite with the collider a tap needs (the footer's and the menus' buttons the code greys
	/// out), its tap sending the method with its arguments to the scene's manager.</summary>
	static GameObject SpriteButton(GameObject parent, string path, string method = null, string[] args = null, int depth = 0)
	{
		GameObject go = Button(parent, path, method: method);
		if (args != null) go.GetComponent<BtnMng>().Argument_strArr = args;
		go.AddComponent<UISprite>().depth = depth;
		return go;
	}

	/// <summary>ChapterTitle: the chapter number and title, and the screen-wide button to the game.</summary>
	public static void ChapterTitle()
	{
		UI ui = SceneUI();
		SM_ChapterTitle sm = Manager<SM_ChapterTitle>(ui);
		Set(sm, "GC_CsvManager", Tables(sm.gameObject, "ChapterTitle"));
		Add<UILabel>(ui.middle, "StageStart/Label_ChapterNo");
		Add<UILabel>(ui.middle, "StageStart/Label_ChapterTitle");
		Button(ui.middle, "StageStart/btn_Tap", method: "click_MoveGame");
	}

	/// <summary>GameOver and GameOver2: the tap that shows after a while and goes home.</summary>
	public static void GameOver()
	{
		UI ui = SceneUI();
		SM_GameOver sm = Manager<SM_GameOver>(ui);
		sm.goTap = Button(ui.middle, "Tap", method: "SceneLoad_MyPage");
		sm.goTap.SetActive(false);
	}

	/// <summary>Game: SM_Game with the ItemManager beside it, the camera's image effects, and every object SM_Game names, at the paths
	/// StageBase, TypingText, StillManager and ItemManager look them up by. The talk window's "Tap" is
	/// the tap that moves the talk on (goTap); the footer's buttons open the search, file and move menus.</summary>
	public static void Game()
	{
		UI ui = SceneUI();
		SM_Game sm = Manager<SM_Game>(ui);
		sm.gameObject.AddComponent<ItemManager>();
		Header(sm, ui);
		sm.goCameraUI = Child(ui.root, "Camera");
		sm.goCameraGame = Child(ui.root, "CameraGame");
		sm.goCameraGame.AddComponent<UICamera>();
		// The camera's image effects, each off until StageBase's Event column (sk/ek, b/b2/bE, vs/ve,
		// nemuru/okiru) turns it on through ImagEffectManager.
		ImagEffectManager effects = sm.goCameraGame.AddComponent<ImagEffectManager>();
		Set(effects, "BlurOp", sm.goCameraGame.AddComponent<UnityStandardAssets.ImageEffects.BlurOptimized>());
		Set(effects, "SepiaTo", sm.goCameraGame.AddComponent<UnityStandardAssets.ImageEffects.SepiaTone>());
		Set(effects, "VACATo", sm.goCameraGame.AddComponent<UnityStandardAssets.ImageEffects.VignetteAndChromaticAberration>());
		effects.BlurOptimizedEnable = effects.SepiaToneEnable = effects.VACAEnable = false;

		sm.goBottomObj_UI = Child(ui.bottom, "BottomObj_UI");
		sm.goBottomObj_Fade = Child(ui.bottom, "BottomObj_Fade");
		Child(Root("UIPanel_Fade"), "BottomObj");	// where stage 5-23 puts its song text
		sm.goMiddleObj_UI = Child(ui.middle, "MiddleObj_UI");
		sm.goTopObj_UI = Child(ui.top, "TopObj_UI");
		sm.goBlackScreen = Hidden(ui.middle, "BlackScreen");
		sm.objBackgroundParent = Child(ui.bottom, "Background");
		sm.objLoveUP = Child(ui.bottom, "LoveUP");
		sm.goOverRay = Blocker(ui.middle, "OverRay");	// under a zoom view (60), a question or the item view (90)
		sm.goOverRay.AddComponent<UISprite>().depth = 60;
		sm.goOverRay.SetActive(false);
		sm.UilPlaceNameRabel = Add<UILabel>(ui.top, "PlaceName");

		// The talk window: the label the typer fills, the name plate, the blinking cue and the tap.
		sm.goTalkCommon = Hidden(Panel(Child(sm.goBottomObj_UI, "TalkCommon"), 1), "");	// drawn above OverRay, below RayBlock
		sm.uilFullLabel = Add<UILabel>(sm.goTalkCommon, "Label");
		sm.goNamePlate = Child(sm.goTalkCommon, "NamePlate");
		sm.UilNameRabel = Add<UILabel>(sm.goNamePlate, "Label");
		GameObject tenmetu = Child(sm.goTalkCommon, "tenmetu");
		Fade(tenmetu);
		tenmetu.AddComponent<TweenPosition>().enabled = false;
		Blocker(sm.goTalkCommon, "Tap");	// it covers the screen: while a line shows, only the talk's buttons (panel 2) are above it
		sm.goTap = Button(sm.goTalkCommon, "Tap", method: "Call_TapEvent");
		sm.goTyperText = Hidden(sm.goTalkCommon, "TyperText");
		TypingText typer = sm.goTyperText.AddComponent<TypingText>();
		// TypingText adds a frame's time at each call made an interval apart: an interval under a frame (1/30 s) types
		// a letter a frame, so a line is typed before the tweens that a stage starts with it end (6-12's chair: 1 s).
		typer.fNormalSpeedText = 0.03f;
		typer.fFastSpeedText = 0.001f;
		typer.fHighSpeedText = 0.02f;
		typer.fLowSpeedText = 0.1f;
		sm.goSkip = Button(Panel(Child(ui.top, "Skip"), 2), "", method: "Call_TextSkip");

		// The talking character.
		CharacterInstanceManager chara = Add<CharacterInstanceManager>(sm.goMiddleObj_UI, "Character");
		Character(chara);
		sm.C_CharacterManager = chara;
		sm.goCharacterPosition = Hidden(ui.middle, "CharacterPosition");
		GameObject fullBody = Button(sm.goCharacterPosition, "FullBody");
		Character(fullBody.AddComponent<CharacterInstanceManager>());
		fullBody.GetComponent<UIWidget>().depth = AboveOverRay;
		sm.goComment = Hidden(sm.goCharacterPosition, "Comment");

		// The back log and the buttons above the footer.
		sm.goBackLog = Hidden(Panel(Child(ui.top, "BackLog"), 2), "");
		Add<UIScrollView>(sm.goBackLog, "Scroll View");
		sm.uilBackLog = Add<UILabel>(sm.goBackLog, "Scroll View/Label");
		Button(sm.goBackLog, "Close", method: "closeBackLog");
		sm.goMiddleBtn = Panel(Child(ui.middle, "MiddleBtn"), 2);
		SpriteButton(sm.goMiddleBtn, "bt_TalkSpeedMenu");
		Button(sm.goMiddleBtn, "bt_Log", method: "openBackLog");
		sm.goMenuReset = SpriteButton(ui.root, "UIPanel_UI/BottomUI/reset", depth: AboveTalkOverRay);	// the open menu's close, which stage 5-26 finds by its path
		sm.goMenuReset.SetActive(false);
		sm.goBtn_Main = Child(ui.middle, "Btn_Main");

		// The footer: search, file and move; the menus they open.
		// The footer's menu (the talk-speed button opens it) with the auto buttons; its "Footer" clip
		// calls Animation_Init at its start and Animation_Finished at its end.
		sm.goFooter = Panel(Child(ui.bottom, "Footer"), 2);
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
		Button(sm.goSearchMenu, "allow/right");
		Button(sm.goSearchMenu, "allow/left");
		// The search menu's early-clear panel, as on Home: the chapter and time limit, and the status button.
		EarlyClearBonus early = Add<EarlyClearBonus>(sm.goSearchMenu, "EarlyClearBonus");
		early.uil_NowStage = Add<UILabel>(early.gameObject, "Label_NowStage");
		early.uil_TimeLimit = Add<UILabel>(early.gameObject, "Label_TimeLimit");
		Button(early.gameObject, "Btn_Status", early.gameObject, "click_CreatePopUp_EarlyClear", 0);
		sm.goFileMenu = Hidden(ui.middle, "FileMenu");
		sm.goFileMenu.AddComponent<TweenPosition>().enabled = false;
		Child(SpriteButton(sm.goFileMenu, "fileBar/item", "setFileItemBtn", depth: AboveTalkOverRay), "on");
		Child(SpriteButton(sm.goFileMenu, "fileBar/chara", "setFileCharaBtn", depth: AboveTalkOverRay), "on");
		sm.goMoveMenu = Hidden(ui.middle, "MoveMenu");
		Child(sm.goMoveMenu, "MoveMenu").AddComponent<TweenPosition>().enabled = false;
		Add<UIScrollView>(sm.goMoveMenu, "MoveMenu/SelectBtns/Scroll View");
		sm.goMoveScrollBtn = Child(sm.goMoveMenu, "MoveMenu/SelectBtns/Scroll View/Grid");

		// The enlarged item or character, and its close button.
		sm.goItemBack = Hidden(Panel(Child(ui.middle, "ItemBack"), 1), "");	// above OverRay, below RayBlock, as the talk
		Panel(Blocker(sm.goItemBack, "Back"), 0).AddComponent<UISprite>().depth = ItemViewBack;	// its own panel draws it under the file's icons
		Add<UILabel>(sm.goItemBack, "item/itemExplainLabel");
		Add<UILabel>(sm.goItemBack, "item/itemNameLabel");
		Add<UILabel>(sm.goItemBack, "chara/charaExplainLabel");
		Add<UILabel>(sm.goItemBack, "chara/charaNameLabel");
		Button(sm.goItemBack, "detail");
		Button(sm.goItemBack, "kirikae");
		Button(sm.goItemBack, "Texture", method: "setItemGousei").AddComponent<UITexture>();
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
		chara.CharaData = StandCharas(go);
	}

	/// <summary>The standing characters the stages call by number (01-40), each with its body, eye and faces;
	/// a body is named as the classes that are shown things compare it (chara_29_kyoko), else chara_NN.</summary>
	static CharacterData[] StandCharas(GameObject go)
	{
		var named = new System.Collections.Generic.Dictionary<int, string> { [3] = "shihainin", [6] = "oosoto", [29] = "kyoko", [31] = "tooru" };
		var datas = new CharacterData[40];
		for (int i = 0; i < datas.Length; i++)
		{
			string no = (i + 1).ToString("00");
			CharacterData data = Add<CharacterData>(go, "CharaData/" + no);
			data.stFileName_Folder = "chara" + no;
			data.stFileName_Body = "chara_" + no + (named.TryGetValue(i + 1, out string name) ? "_" + name : "");
			data.stFileName_Eye = "eye";
			data.stFileName_BodyFace = new[] { "face01", "face02", "face03", "face04", "face05" };
			datas[i] = data;
		}
		return datas;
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
		// Its opening and scrolling clips end by calling StillManager_Finished, which lifts the RayBlock the still put up.
		Animation am = go.AddComponent<Animation>();
		foreach (string name in new[] { "StillOpen", "MoveStill", "MoveStillRight" })
		{
			var clip = new AnimationClip { length = 1f };
			clip.AddEvent(new AnimationEvent { functionName = "StillManager_Finished", time = 1f });
			am.AddClip(clip, name);
		}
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
	public static void LoadForGame()
	{
		UI ui = SceneUI();
		Header(Manager<SM_LoadForGame>(ui), ui);
	}

	/// <summary>Mission: the cat, the two banners that slide in and out, the text and the door with its clip.</summary>
	public static void Mission()
	{
		UI ui = SceneUI();
		SM_Mission sm = Manager<SM_Mission>(ui);
		sm.uisImgChara = Add<UISprite>(ui.middle, "ImgChara");
		sm.twpMissionObj = Add<TweenPosition>(ui.middle, "MissionObj");
		sm.twpStartObj = Add<TweenPosition>(ui.middle, "StartObj");
		EventDelegate.Add(sm.twpMissionObj.onFinished, sm.moveMissionSecond);
		EventDelegate.Add(sm.twpStartObj.onFinished, sm.moveStartSecond);
		sm.goText = Hidden(ui.middle, "Text");
		sm.twaText = Fade(sm.goText);
		EventDelegate.Add(sm.twaText.onFinished, sm.ctrlTextObj);
		// The door's clip plays when it shows; its end event goes on to the scene manager's FinishAnimation.
		sm.goDoor = Hidden(ui.middle, "Door");
		Animation door = sm.goDoor.AddComponent<Animation>();
		door.clip = new AnimationClip { name = "Door", length = 1f };
		door.clip.AddEvent(new AnimationEvent { functionName = "Animation_Finished", time = 1f });
		door.AddClip(door.clip, door.clip.name);
		Am_HartAnimation relay = sm.goDoor.AddComponent<Am_HartAnimation>();
		relay.goTaget = sm.gameObject;
		relay.strFuncName = "FinishAnimation";
		sm.goWhite_Mission = Hidden(ui.middle, "White_Mission");
		sm.goWhite_Start = Hidden(ui.middle, "White_Start");
		sm.goParticleImgChara = Hidden(ui.middle, "ParticleImgChara");
		sm.goParticleCenterCircle = Hidden(ui.middle, "ParticleCenterCircle");
	}
}
