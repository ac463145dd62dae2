/*
 * The scene table, continued: the scenes after the title, each with its manager and what that
 * manager reads in its Awake and Start (and the coroutines its Start runs).
 */
using UnityEngine;

public static partial class SceneTable
{
	// ---- the opening ---------------------------------------------------------------------

	static void OP()
	{
		UI ui = MakeUI();
		SM_OP sm = Manager<SM_OP>(ui);
		Build.SceneButton(ui.top, "btn_Skip", "btn_Skip");

		sm.goImg1 = Picture(ui.middle, "Img1");
		sm.goImg2 = Picture(ui.middle, "Img2");
		sm.goImg3 = Build.Hidden(ui.middle, "Img3");
		sm.goBlood = Build.Hidden(ui.middle, "Blood");
		sm.goBlood.AddComponent<TweenPosition>().enabled = false;
		sm.goBlackFade = Picture(ui.middle, "BlackFade");
		sm.goBlackFadeLast = Build.Hidden(ui.middle, "BlackFadeLast");
		sm.goLabel = Caption(ui.middle, "Label");
		sm.goLabel2 = Caption(ui.middle, "Label2");
		sm.uilLabel = sm.goLabel.GetComponent<UILabel>();
	}

	/// <summary>A picture the opening fades in: a sprite with its TweenAlpha, hidden until then.</summary>
	static GameObject Picture(GameObject parent, string path)
	{
		GameObject go = Build.Hidden(parent, path);
		go.AddComponent<UISprite>();
		go.AddComponent<TweenAlpha>().enabled = false;
		return go;
	}

	/// <summary>A caption the opening fades in: a label with its TweenAlpha, hidden until then.</summary>
	static GameObject Caption(GameObject parent, string path)
	{
		GameObject go = Build.Hidden(parent, path);
		go.AddComponent<UILabel>();
		go.AddComponent<TweenAlpha>().enabled = false;
		return go;
	}

	// ---- the chapter's title card ----------------------------------------------------------

	static void ChapterTitle()
	{
		UI ui = MakeUI();
		SM_ChapterTitle sm = Manager<SM_ChapterTitle>(ui);
		Build.Set(sm, "GC_CsvManager", Tables(sm.gameObject, "ChapterTitle"));
		Build.Add<UILabel>(ui.middle, "StageStart/Label_ChapterNo");
		Build.Add<UILabel>(ui.middle, "StageStart/Label_ChapterTitle");
		Build.SceneButton(ui.middle, "StageStart/btn_MoveGame", "click_MoveGame");
	}

	/// <summary>The scene's CSV tables: a CsvManager holding the names it loads.</summary>
	static CsvManager Tables(GameObject go, params string[] names)
	{
		CsvManager csv = go.AddComponent<CsvManager>();
		Build.Set(csv, "CsvNameList", names);
		return csv;
	}

	// ---- the shared header ----------------------------------------------------------------

	/// <summary>The header with tickets, coins and bells (Common_header) that CommonSceneManager drives, on the top anchor.</summary>
	static Common_header Header(UI ui, CommonSceneManager sm)
	{
		GameObject go = Build.Child(ui.top, "Common_header");
		Common_header header = go.AddComponent<Common_header>();
		Build.Set(header, "go_button_header_answer", Build.TargetButton(go, "button_header_answer", go, "click_answer"));
		GameObject ticket = Build.Child(go, "header_ticket");
		for (int i = 1; i <= 5; i++) Build.Add<UISprite>(ticket, "ticket_barS/ticket_bar_" + i);
		Build.Add<UILabel>(ticket, "header_ticket_frame/Label_TicketCount");
		Build.Set(header, "go_header_ticket", ticket);
		GameObject coin = Build.Child(go, "header_coin");
		Build.Add<UILabel>(coin, "Label_CoinCount");
		Build.Set(header, "go_header_coin", coin);
		GameObject bell = Build.Child(go, "header_bell");
		Build.Add<UILabel>(bell, "Label_CoinCount");
		Build.Set(header, "go_header_bell", bell);
		GameObject shop = Build.TargetButton(go, "button_header_shop", go, "click_shop");
		Build.Child(shop, "home_timesale");
		Build.Set(header, "go_button_header_shop", shop);
		Build.Set(header, "go_button_Title", Build.TargetButton(go, "button_Title", go, "click_MoveTitle"));
		Build.Set(header, "go_Text_PlaceName", Build.Add<UILabel>(go, "Text_PlaceName").gameObject);
		Build.Set(sm, "GC_Common_header", header);
		return header;
	}

	/// <summary>A button that sends the method to the scene's manager with an int argument.</summary>
	static GameObject SceneButton(GameObject parent, string path, string method, int argument)
	{
		GameObject go = Build.SceneButton(parent, path, method);
		go.GetComponent<BtnMng>().Argument_Int = argument;
		return go;
	}

	// ---- home ---------------------------------------------------------------------------

	static void Home()
	{
		UI ui = MakeUI();
		SM_Home sm = Manager<SM_Home>(ui);
		Header(ui, sm);

		GameObject buttons1 = Build.Child(ui.middle, "HomeAnimatio_UI/ButtonS_1");
		Build.Add<UISprite>(Build.SceneButton(buttons1, "button_stage", "click_MoveStageSelect"), "");
		Build.Hidden(buttons1, "button_stage/rock_icon");
		Build.SceneButton(buttons1, "button_present", "click_CreatePopUp_Present");
		Build.Add<UILabel>(Build.Hidden(buttons1, "button_present/button_present_count"), "Label_Count");
		GameObject story = Build.SceneButton(ui.middle, "HomeAnimatio_UI/ButtonS_2/button_story", "click_MoveSpecialStory");
		GameObject storyImage = Build.Child(story, "img_button_story");
		storyImage.AddComponent<UISprite>();
		storyImage.AddComponent<UIButtonColor>();
		Build.Child(story, "img_rock_icon");
		Build.SceneButton(ui.middle, "HomeAnimatio_UI/button_start", "click_GameStart");
		Build.SceneButton(ui.middle, "HomeAnimatio_UI/ButtonS_2/button_gallery", "click_MoveGallery");
		Build.SceneButton(ui.middle, "HomeAnimatio_UI/ButtonS_2/button_myroom", "click_MoveMyRoom");
		Build.Hidden(Build.Button(ui.bottom, "Footer/buttonLeft/button_bonus"), "button_present_count");

		sm.goHomeRayBlock = Build.Hidden(ui.middle, "HomeRayBlock");
		sm.goShogatsuBonusBanner = Build.Hidden(ui.middle, "ShogatsuBonusBanner");
		Build.Hidden(sm.goShogatsuBonusBanner, "button_present_count");
		sm.gowhiteday_ikusei_txt = Build.Hidden(ui.middle, "whiteday_ikusei_txt");
	}

	// ---- stage select ---------------------------------------------------------------------

	static void StageSelect()
	{
		UI ui = MakeUI();
		SM_StageSelect sm = Manager<SM_StageSelect>(ui);
		Header(ui, sm);
		Build.Set(sm, "GC_CsvManager", Tables(sm.gameObject, "StageSelect"));
		Build.SceneButton(ui.top, "button_back", "click_MoveHome");

		Build.Set(sm, "uit_ChapterBannerS", new[] { Build.Add<UITexture>(ui.middle, "ChapterBanner/Banner"), Build.Add<UITexture>(ui.middle, "ChapterBanner/Banner_Front") });
		Build.Set(sm, "twa_ChapterBanner_Front", Build.Child(ui.middle, "ChapterBanner/Banner_Front").AddComponent<TweenAlpha>());
		Build.Add<UILabel>(ui.middle, "Header/chapter_number/Label_chapter_number");
		Build.Hidden(ui.middle, "Header/button_readS/button_read");
		Build.Hidden(ui.middle, "Header/button_readS/button_read_ok");
		Build.Add<UILabel>(ui.middle, "Texture_Title/Label_Count");

		// The eight chapter tabs: each its widget, sprite, collider and transform (SM_StageSelect.ClassChapterButtonS).
		var type = typeof(SM_StageSelect).GetNestedType("ClassChapterButtonS", System.Reflection.BindingFlags.NonPublic);
		var tabs = System.Array.CreateInstance(type, 8);
		var banners = new Texture[8];
		for (int i = 0; i < 8; i++)
		{
			GameObject tab = SceneButton(ui.middle, "ChapterButtonS/button_chapter_" + (i + 1), "click_ChapterButton", i);
			object entry = System.Activator.CreateInstance(type, true);
			UISprite sprite = tab.AddComponent<UISprite>();
			Build.Set(entry, "uiwMain", sprite);
			Build.Set(entry, "uisBtn", sprite);
			Build.Set(entry, "bcBtn", tab.GetComponent<BoxCollider>());
			Build.Set(entry, "tfMain", tab.transform);
			tabs.SetValue(entry, i);
			banners[i] = Resources.Load<Texture>("StageSelect/Banner/chapter_" + (i + 1));
		}
		Build.Set(sm, "C_ChapterButtonS", tabs);
		Build.Set(sm, "txChapterBanner", banners);

		// The stage list the chapter's buttons are made under, in its scroll view.
		GameObject scroll = Build.Child(ui.middle, "UIScrollview");
		scroll.AddComponent<UIPanel>();
		scroll.AddComponent<UIScrollView>();
		scroll.AddComponent<SpringPanel>();
		GameObject list = Build.Child(scroll, "CreateStageList");
		Build.Set(sm, "goParentCreateStageList", list);
		Build.Set(sm, "twaParentCreateStageList", list.AddComponent<TweenAlpha>());
		SelectUIScrollview select = Build.Add<SelectUIScrollview>(ui.middle, "SelectUIScrollview");
		Build.Set(select, "goUIScrollview", scroll);
		Build.Set(sm, "GC_SelectUIScrollview", select);
	}

	// ---- the story ------------------------------------------------------------------------

	static void LoadForGame()
	{
		UI ui = MakeUI();
		SM_LoadForGame sm = Manager<SM_LoadForGame>(ui);
		Header(ui, sm);
	}

	static void Mission()
	{
		UI ui = MakeUI();
		SM_Mission sm = Manager<SM_Mission>(ui);
		sm.uisImgChara = Build.Add<UISprite>(ui.middle, "ImgChara");
		sm.twpMissionObj = Build.Add<TweenPosition>(ui.middle, "MissionObj");
		sm.twpStartObj = Build.Add<TweenPosition>(ui.middle, "StartObj");
		// The scene's tween chain: each first move ends in the manager's second one.
		EventDelegate.Add(sm.twpMissionObj.onFinished, sm.moveMissionSecond);
		EventDelegate.Add(sm.twpStartObj.onFinished, sm.moveStartSecond);
		sm.goText = Build.Hidden(ui.middle, "Text");
		sm.twaText = sm.goText.AddComponent<TweenAlpha>();
		sm.twaText.enabled = false;
		sm.goDoor = Build.Hidden(ui.middle, "Door");
		sm.goWhite_Mission = Build.Hidden(ui.middle, "White_Mission");
		sm.goWhite_Start = Build.Hidden(ui.middle, "White_Start");
		sm.goParticleImgChara = Build.Hidden(ui.middle, "ParticleImgChara");
		sm.goParticleCenterCircle = Build.Hidden(ui.middle, "ParticleCenterCircle");
	}

	// ---- my room ----------------------------------------------------------------------------

	static void MyRoom()
	{
		UI ui = MakeUI();
		SM_MyRoom sm = Manager<SM_MyRoom>(ui);
		Header(ui, sm);
		sm.strBgmName = new string[0];
		sm.strSEName = new string[0];
		Build.Blanks(sm, ui.middle, typeof(CommonSceneManager));
	}

	// ---- gallery ----------------------------------------------------------------------------

	static void Gallery()
	{
		UI ui = MakeUI();
		SM_Gallery sm = Manager<SM_Gallery>(ui);
		Header(ui, sm);
		sm.GC_CsvManager = Tables(sm.gameObject, "Gallery");
		string[] tabs = { "button_gallary_profile", "button_gallary_still", "button_gallary_bgm" };
		var sprites = new UISprite[3];
		for (int i = 0; i < 3; i++)
			sprites[i] = SceneButton(ui.middle, "Header/HeaderBtnS/" + tabs[i], "click_headerButton", i).AddComponent<UISprite>();
		Build.Hidden(ui.middle, "Header/HeaderBtnS/button_gallary_bgm/rock_icon");
		Build.Set(sm, "uis_HeaderBtnS", sprites);
		GameObject body = Build.Child(ui.middle, "Body");
		Build.Set(sm, "goParentBody", body);
		Build.Set(sm, "twaParentBody", body.AddComponent<TweenAlpha>());
	}

	// ---- special story ------------------------------------------------------------------------

	static void SpecialStory()
	{
		UI ui = MakeUI();
		SM_SpecialStory sm = Manager<SM_SpecialStory>(ui);
		Header(ui, sm);
		Build.SceneButton(ui.top, "button_back", "btn_click_back");
		sm.uilTitle = Build.Add<UILabel>(ui.middle, "Label_Title");
		const int stories = 8;
		sm.uilStoryTitle = new UILabel[stories];
		sm.uisBtnStory = new UISprite[stories];
		sm.bcBtnStory = new BoxCollider[stories];
		sm.goLock = new GameObject[stories];
		for (int i = 0; i < stories; i++)
		{
			GameObject button = Build.SceneButton(ui.middle, "StoryS/button_story" + (i + 1), "btn_click_SpecialStoryStart");
			button.GetComponent<BtnMng>().Argument_String = (i + 1).ToString();
			sm.uisBtnStory[i] = button.AddComponent<UISprite>();
			sm.bcBtnStory[i] = button.GetComponent<BoxCollider>();
			sm.uilStoryTitle[i] = Build.Add<UILabel>(button, "Label_Title");
			sm.goLock[i] = Build.Child(button, "lock");
		}
		sm.goHint = Build.SceneButton(ui.middle, "StoryS/button_hint", "CreatePopUp_Hint_SpecialStory7");
	}

	// ---- the endings --------------------------------------------------------------------------

	static void TrueEnd()
	{
		UI ui = MakeUI();
		SM_TrueEnd sm = Manager<SM_TrueEnd>(ui);
		Build.Hidden(Build.SceneButton(ui.top, "btn_Skip", "btn_click_SkipEnding"), "");
		// The parts the ending's script moves by path: the frame's top and bottom, the full-body picture, the characters.
		sm.goDecoration = Build.Child(ui.middle, "Decoration");
		sm.twpD_Top = Build.Add<TweenPosition>(sm.goDecoration, "Top");
		sm.twpD_Bottom = Build.Add<TweenPosition>(sm.goDecoration, "Bottom");
		sm.goFullBodyChara = Build.Hidden(ui.middle, "FullBodyChara");
		sm.uitFullBodyChara = Build.Add<UITexture>(sm.goFullBodyChara, "Img");
		sm.twaImg = Build.Add<TweenAlpha>(sm.goFullBodyChara, "Img");
		sm.twpImg = Build.Add<TweenPosition>(sm.goFullBodyChara, "Img");
		sm.CIMng = CharacterManager<CharacterInstanceManager_2>(Build.Child(ui.middle, "Character"));
		Build.Blanks(sm, ui.middle, typeof(CommonSceneManager));
		foreach (UITweener tween in ui.middle.GetComponentsInChildren<UITweener>(true)) tween.enabled = false;
	}

	static void AnotherEnd()
	{
		UI ui = MakeUI();
		SM_AnotherEnd sm = Manager<SM_AnotherEnd>(ui);
		sm.uilIndex = Build.Add<UILabel>(ui.middle, "StaffRoll/Label_Index");
		GameObject logo = Build.SceneButton(ui.middle, "Logo", "SceneLoad_MyPage");
		sm.colLogo = logo.GetComponent<BoxCollider>();
		sm.colLogo.enabled = false;
	}

	static void GameOver() => GameOverScene();
	static void GameOver2() => GameOverScene();

	/// <summary>Both game-over scenes: SM_GameOver plays the one its scene name says and shows the tap after 5.5 s.</summary>
	static void GameOverScene()
	{
		UI ui = MakeUI();
		SM_GameOver sm = Manager<SM_GameOver>(ui);
		sm.goTap = Build.Hidden(Build.SceneButton(ui.middle, "Tap", "SceneLoad_MyPage"), "");
	}

	/// <summary>The credits: Am_EndCreditsAm plays its clip (an Animation_Init at its start, an Animation_Finished at its end) and goes on when it ends.</summary>
	static void EndCredits()
	{
		UI ui = MakeUI();
		GameObject go = Build.Root("SceneManager", "SceneManager");
		Animation animation = go.AddComponent<Animation>();
		var clip = new AnimationClip { name = "EndCreditsAm", length = 60f };
		clip.AddEvent(new AnimationEvent { functionName = "Animation_Init", time = 0f });
		clip.AddEvent(new AnimationEvent { functionName = "Animation_Finished", time = clip.length });
		animation.AddClip(clip, clip.name);
		Am_EndCreditsAm credits = go.AddComponent<Am_EndCreditsAm>();
		Build.Set(credits, "SkipPanel", Build.SceneButton(ui.middle, "SkipPanel", "AnimationSkip"));
	}
}
