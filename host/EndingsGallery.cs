/*
 * The endings (the other ending, the true ending, the end credits), the special stories and the
 * gallery as their scene files held them (only what the code reads), and the prefabs they load: the
 * inquiry window, the special stories' help and hint, the gallery's profile, still and music tabs,
 * the animated stills (which the story opens too), and the unlock popups, at their Resources paths.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using static Build;

public static class EndingsGalleryScene
{
	/// <summary>The prefab folder AbdlManager reads when it loads from Resources.</summary>
	const string Bundled = "AssetBundle/AssetBundleResources/";

	// ---- the scenes and prefabs of the endings, the special stories and the gallery --------

	/// <summary>Registers the endings', special stories' and gallery's scenes and the prefabs they load.</summary>
	public static void Register()
	{
		SceneManager.Register("AnotherEnd", AnotherEnd);
		SceneManager.Register("TrueEnd", TrueEnd);
		SceneManager.Register("EndCredits", EndCredits);
		SceneManager.Register("SpecialStory", SpecialStory);
		SceneManager.Register("Gallery", Gallery);
		Resources.RegisterPrefab("hoge", PrivacyPolicy);
		Resources.RegisterPrefab("SpecialStory/Help_SpecialStory", Help_SpecialStory);
		Resources.RegisterPrefab("SpecialStory/Hint_SpecialStory7", () =>
		{
			GameObject go = Popup<Hint_SpecialStory7Ctrl>(new[] { "Hint_SpecialStory7Ctrl" }, "Label/confirm_Title", "Label/confirm_Info");
			go.name = "Hint_SpecialStory7";
			return go;
		});
		Resources.RegisterPrefab("PopUpView/PopUp_SpecialStorySampleEnd", () =>
			Popup<PopUp_SpecialStorySampleEnd>(new[] { "PopUp_SpecialStorySampleEnd" }, "Label/confirm_Title", "Label/confirm_Info", "Btn_Shop:Btn_Shop_Click"));
		Resources.RegisterPrefab(Bundled + "Gallery/GalleryProfile", GalleryProfile);
		Resources.RegisterPrefab(Bundled + "Gallery/GalleryStill", GalleryStill);
		Resources.RegisterPrefab(Bundled + "Gallery/GalleryBGM", GalleryBGM);
		// The animated stills (the gallery's full view, stages 1-1 and 7-30): still 02's code reads nothing of its object.
		Resources.RegisterPrefab("Production/still02_anime", () => new GameObject("still02_anime"));
		Resources.RegisterPrefab("Production/still14_anime", () => Production<still14_anime>("still14_anime", 5f));
		Resources.RegisterPrefab("PopUpView/PopUp_BGMRock", () =>
			Popup<PopUp_BGMRock>(new[] { "PopUp_BGMRock" }, "Label/confirm_Title", "Label/confirm_Info"));
		Resources.RegisterPrefab("PopUpView/PopUp_BGMOpen", () =>
			Popup<PopUp_BGMOpen>(new[] { "PopUp_BGMOpen" }, "Label/confirm_Title", "Label/confirm_Info", "Label/ContentsOpen", "Btn_Buy:Btn_Buy_Coin"));
		Resources.RegisterPrefab("PopUpView/PopUp_ProfileOpen", () =>
			Popup<PopUp_ProfileOpen>(new[] { "PopUp_ProfileOpen", "EarlyClearProfile" },
				"Label/confirm_Title", "Label/confirm_Info", "Label/confirm_Info2", "Label/ContentsOpen", "Btn_Buy:Btn_Buy_Coin"));
		Resources.RegisterPrefab("PopUpView/PopUp_StillOpen", () =>
		{
			GameObject go = Popup<PopUp_StillOpen>(new[] { "PopUp_StillOpen", "EarlyClearProfile" },
				"Label/confirm_Title", "Label/confirm_Info", "Label/ContentsOpen", "Btn_Buy:Btn_Buy_Coin");
			Set(go.GetComponent<PopUp_StillOpen>(), "uisStillThumbnail", Add<UISprite>(go, "PopUpBase/Thumbnail"));
			return go;
		});
		Resources.RegisterPrefab("PopUpView/PopUp_OpeningConfirn", () =>
			Popup<PopUp_OpeningConfirn>(new[] { "PopUp_OpeningConfirn" }, "Label/confirm_Title", "Label/confirm_Info", "Btn_Yes:Btn_Yes_Click"));
		Resources.RegisterPrefab("PopUpView/PopUp_DontEnoughCoin", () =>
			Popup<PopUp_DontEnoughCoin>(new[] { "PopUp_DontEnoughCoin" }, "Label/confirm_Title", "Label/confirm_Info", "Btn_Shop:Btn_Click_Shop"));
		Resources.RegisterPrefab("PopUpView/PopUp_ContentsOpen", () =>
		{
			GameObject go = Popup<PopUp_ContentsOpen>(new[] { "PopUp_ContentsOpen" }, "Label/confirm_Title", "Info_text/Label", "Info_Img/Label");
			Hidden(go, "PopUpBase/Info_text");
			Hidden(go, "PopUpBase/Info_Img");
			Set(go.GetComponent<PopUp_ContentsOpen>(), "uisProfile", Add<UISprite>(go, "PopUpBase/Info_Img/Profile"));
			Set(go.GetComponent<PopUp_ContentsOpen>(), "uisStill", Add<UISprite>(go, "PopUpBase/Info_Img/Still"));
			return go;
		});
	}

	// ---- the endings -----------------------------------------------------------------------

	/// <summary>The other ending: the staff label, the logo, and the policy, inquiry and home buttons.</summary>
	static void AnotherEnd()
	{
		UI ui = SceneUI();
		SM_AnotherEnd sm = Manager<SM_AnotherEnd>(ui);
		sm.uilIndex = Add<UILabel>(ui.middle, "StaffRoll/Label");
		sm.colLogo = Add<BoxCollider>(ui.middle, "Logo");
		sm.colLogo.enabled = false;
		Button(ui.top, "btn_PrivacyPolicy", null, "Btn_PrivacyPolicy_Clicked");
		Button(ui.top, "btn_inquiry", null, "btn_inquiry_click");
		Button(ui.bottom, "btn_MyPage", null, "SceneLoad_MyPage");
	}

	/// <summary>The inquiry window the other ending opens (its prefab path in the code is "hoge").</summary>
	static GameObject PrivacyPolicy()
	{
		GameObject go = Panel(new GameObject("hoge"), PopupDepth);
		Blocker(go, "BackOverRay");
		PrivacyPolicyManager pp = go.AddComponent<PrivacyPolicyManager>();
		Set(pp, "tfWindow", Child(go, "Window").transform);
		Button(go, "Window/Btn_Link", go, "Btn_Link_Clicked");
		Button(go, "Window/Btn_Close", go, "Btn_Close_Clicked");
		return go;
	}

	/// <summary>The true ending: the portraits with their frame, backgrounds, names and stills, the staff
	/// roll, the curtain and the last scene, the elapsed-time label and the Skip button.</summary>
	static void TrueEnd()
	{
		UI ui = SceneUI();
		SM_TrueEnd sm = Manager<SM_TrueEnd>(ui);
		Button(ui.top, "btn_Skip", null, "btn_click_SkipEnding");
		Child(ui.middle, "goDecoration/Top");
		Child(ui.middle, "goDecoration/Bottom");
		Child(ui.middle, "goFullBodyChara/Img");
		sm.goMaku = Hidden(ui.middle, "goMaku");
		sm.goMaku.AddComponent<TweenPosition>().enabled = false;
		foreach (string hidden in new[] { "goLongBlackFade", "goBackgroundStaffRoll", "goStaffRoll", "goLast_End",
			"goStill1", "goStill2", "goStill1_E", "goStill2_E", "goCharaName" })
			Hidden(ui.middle, hidden);
		sm.CIMng = Portrait(Child(ui.middle, "goCharaTop/Character"));
		Fill(sm, ui.middle, typeof(SM_TrueEnd));
		foreach (UITweener tw in ui.middle.GetComponentsInChildren<UITweener>(true)) tw.enabled = false;
	}

	/// <summary>The portrait the true ending shows each character's faces in: the seven characters,
	/// each with the faces the ending names (up to the 44th).</summary>
	static CharacterInstanceManager_2 Portrait(GameObject go)
	{
		CharacterInstanceManager_2 chara = go.AddComponent<CharacterInstanceManager_2>();
		go.AddComponent<UIWidget>();
		Fill(chara, go, typeof(CharacterInstanceManager));
		Fill(chara, go, typeof(CharacterInstanceManager_2));
		chara.CharaData = new CharacterData[7];
		for (int i = 0; i < 7; i++)
		{
			CharacterData data = Add<CharacterData>(go, "CharaData/" + (i + 1));
			data.stFileName_Folder = "chara" + (i + 1).ToString("00");
			data.stFileName_Body = "body";
			data.stFileName_Eye = "eye";
			data.stFileName_BodyFace = new string[44];
			for (int f = 0; f < 44; f++) data.stFileName_BodyFace[f] = "face" + (f + 1).ToString("00");
			chara.CharaData[i] = data;
		}
		return chara;
	}

	/// <summary>The end credits: the credits clip on its object (it calls Animation_Init at its start and
	/// Animation_Finished at its end) and the skip panel with its button.</summary>
	static void EndCredits()
	{
		UI ui = SceneUI();
		GameObject go = Child(ui.middle, "EndCredits");
		AnimationClip clip = new AnimationClip { name = "EndCreditsAm", length = 60f };
		clip.AddEvent(new AnimationEvent { functionName = "Animation_Init", time = 0f });
		clip.AddEvent(new AnimationEvent { functionName = "Animation_Finished", time = 60f });
		go.AddComponent<Animation>().AddClip(clip, "EndCreditsAm");
		Am_EndCreditsAm am = go.AddComponent<Am_EndCreditsAm>();
		GameObject panel = Child(ui.top, "SkipPanel");
		Button(panel, "btn_Skip", go, "AnimationSkip");
		Set(am, "SkipPanel", panel);
	}

	// ---- the special stories ---------------------------------------------------------------

	/// <summary>What "about the special stories" shows: its texts, the sample, shop and close buttons,
	/// the bought mark and the note that the story must be finished first.</summary>
	static GameObject Help_SpecialStory()
	{
		GameObject go = new GameObject("Help_SpecialStory");
		Help_SpecialStoryCtrl help = go.AddComponent<Help_SpecialStoryCtrl>();
		help.uilTitle = Add<UILabel>(go, "PopUpBase/Label_Title");
		help.uilMain = Add<UILabel>(go, "PopUpBase/Label_Main");
		help.goBtnSample = Button(go, "PopUpBase/Btn_sample", go, "Btn_Click", 2);
		help.goBtnShop = Button(go, "PopUpBase/Btn_shop", go, "Btn_Click", 1);
		foreach (GameObject btn in new[] { help.goBtnSample, help.goBtnShop })
		{
			btn.AddComponent<UISprite>();
			btn.AddComponent<UIButtonColor>();
		}
		Button(go, "PopUpBase/Btn_Close", go, "Btn_Click", 0);
		help.goPurchased = Hidden(go, "PopUpBase/Purchased");
		help.goAbout = Hidden(go, "PopUpBase/About");
		return go;
	}

	/// <summary>The special stories: the title, and for each of the eight its title, button and lock;
	/// story 7's hint, the back button and the header.</summary>
	static void SpecialStory()
	{
		UI ui = SceneUI();
		SM_SpecialStory sm = Manager<SM_SpecialStory>(ui);
		Header(sm, ui);
		sm.uilTitle = Add<UILabel>(ui.middle, "Label_Title");
		sm.uilStoryTitle = new UILabel[8];
		sm.uisBtnStory = new UISprite[8];
		sm.bcBtnStory = new BoxCollider[8];
		sm.goLock = new GameObject[8];
		for (int i = 0; i < 8; i++)
		{
			GameObject btn = Button(ui.middle, "Story" + (i + 1), null, "btn_click_SpecialStoryStart", (i + 1).ToString());
			sm.bcBtnStory[i] = btn.GetComponent<BoxCollider>();
			sm.uisBtnStory[i] = btn.AddComponent<UISprite>();
			sm.uilStoryTitle[i] = Add<UILabel>(btn, "Label");
			sm.goLock[i] = Child(btn, "Lock");
		}
		sm.goHint = Button(ui.middle, "Story7Hint", null, "CreatePopUp_Hint_SpecialStory7");
		Button(ui.top, "btn_Back", null, "btn_click_back");
	}

	// ---- the gallery -----------------------------------------------------------------------

	/// <summary>The gallery: the three tab buttons (the music one with its lock), the body the tabs'
	/// prefabs go under, the home button and the header.</summary>
	static void Gallery()
	{
		UI ui = SceneUI();
		SM_Gallery sm = Manager<SM_Gallery>(ui);
		Header(sm, ui);
		CsvManager csv = sm.gameObject.AddComponent<CsvManager>();
		Set(csv, "CsvNameList", new[] { "Gallery" });
		sm.GC_CsvManager = csv;
		string[] tabs = { "button_gallary_profile", "button_gallary_still", "button_gallary_bgm" };
		UISprite[] sprites = new UISprite[3];
		for (int i = 0; i < 3; i++)
			sprites[i] = Button(ui.middle, "Header/HeaderBtnS/" + tabs[i], null, "click_headerButton", i).AddComponent<UISprite>();
		Hidden(ui.middle, "Header/HeaderBtnS/button_gallary_bgm/rock_icon");
		Set(sm, "uis_HeaderBtnS", sprites);
		GameObject body = Child(ui.middle, "Body");
		body.AddComponent<UIWidget>();
		Set(sm, "goParentBody", body);
		Set(sm, "twaParentBody", Fade(body));
		Button(ui.top, "btn_Home", null, "click_MoveHome");
	}

	/// <summary>The profile tab: one thumbnail a character of the profile table (its unlock button under
	/// it), the profile page and the early-clear lock panel with its four views.</summary>
	static GameObject GalleryProfile()
	{
		GameObject go = new GameObject("GalleryProfile");
		GalleryProfile tab = go.AddComponent<GalleryProfile>();
		Set(tab, "CsvNameList", new[] { "GalleryProfile" });
		string[] names = { "Neko", "Atori", "manager", "Hotelman", "Ruri", "Ando", "Osoto", "Kiriko", "Takahashi", "Nagai", "Kaneko" };
		GameObject[] thumbs = new GameObject[names.Length];
		for (int i = 0; i < names.Length; i++)
		{
			thumbs[i] = Button(go, "Thumbnails/" + names[i], go, "click_Btn_ProfileThumbnail", i);
			thumbs[i].AddComponent<UISprite>();
			Button(thumbs[i], "Btn_UnLock", go, "click_Btn_UnLock", i);
		}
		Set(tab, "goProfile_Thumbnail", thumbs);
		GameObject view = Child(go, "ProfileView");
		Add<UILabel>(view, "Label_Name");
		Add<UILabel>(view, "Label_Profile");
		Button(view, "Btn_Close", go, "click_Btn_CloseProfileView");
		Set(tab, "goProfileView", view);

		EarlyClearBonus_GalleryProfile bonus = Add<EarlyClearBonus_GalleryProfile>(go, "EarlyClearBonus");
		GameObject lockView = Child(bonus.gameObject, "LockEarlyClear");
		for (int i = 1; i <= 4; i++) Child(lockView, "View" + i);
		Add<UILabel>(lockView, "View4/Label_Text");
		Set(bonus, "goRockEarlyClear", lockView);
		Set(bonus, "uilLock_Text", Add<UILabel>(lockView, "Label_Lock"));
		Set(bonus, "uil_NowStage", Add<UILabel>(lockView, "View2/Label_NowStage"));
		Set(bonus, "uil_TimeLimit", Add<UILabel>(lockView, "View2/Label_TimeLimit"));
		Button(lockView, "Btn_Close", go, "click_Btn_CloseEarlyClear");
		Set(tab, "GC_EarlyClearBonus", bonus);
		return go;
	}

	/// <summary>The still tab: a thumbnail each row of the still table in its order (with its unlock
	/// button and its early-clear and MyRoom marks), and the full view with its zoom, its tap to change
	/// face and its close button.</summary>
	static GameObject GalleryStill()
	{
		GameObject go = new GameObject("GalleryStill");
		GalleryStill tab = go.AddComponent<GalleryStill>();
		Set(tab, "CsvNameList", new[] { "Gallery_Still", "Gallery" });
		string[,] table = MyLibCSV.CSVMethod.CSVLoad("Csv/JP/Gallery_Still", true, false);
		GameObject[] thumbs = new GameObject[table.GetLength(0) - 1];
		for (int i = 0; i < thumbs.Length; i++)
		{
			thumbs[i] = Button(go, "Thumbnails/" + table[i + 1, 0], go, "click_Btn_StillThumbnail", i);
			thumbs[i].AddComponent<UISprite>();
			Button(thumbs[i], "Btn_UnLock", go, "click_Btn_UnLock", i);
			Hidden(thumbs[i], "EarlyClear");
			Hidden(thumbs[i], "MyRoomLock");
		}
		Set(tab, "goStill_Thumbnail", thumbs);

		GameObject view = Hidden(Panel(Child(go, "StillManager_Gallery"), PopupDepth), "");
		Blocker(view, "BackOverRay");
		StillManager_Gallery still = view.AddComponent<StillManager_Gallery>();
		Set(still, "uitImg1Bass", Add<UITexture>(view, "StillPanel/Img1"));
		Set(still, "uitImg2", Add<UITexture>(view, "StillPanel/Img2"));
		Set(still, "uitImg3", Add<UITexture>(view, "StillPanel/Img3"));
		Set(still, "twaUI", Fade(Child(view, "UI")));
		Set(still, "twaStillBass", Fade(Child(view, "StillPanel")));
		Child(view, "ExStillPanel/ExStillObj");
		Add<UILabel>(view, "UI/Label_TapChange");
		tab.oButtonNextStill = Button(view, "StillPanel/BtnNextStill");
		Button(view, "UI/BtnClose", go, "click_Btn_CloseStillView");
		Set(tab, "GC_StillManager", still);

		AnimationClip clip = new AnimationClip { name = "StillFullView_Gallery", length = 0.5f };
		clip.AddEvent(new AnimationEvent { functionName = "Animation_Init", time = 0f });
		clip.AddEvent(new AnimationEvent { functionName = "Animation_Finished", time = 0.5f });
		view.AddComponent<Animation>().AddClip(clip, "StillFullView_Gallery");
		Am_Still_Gallery zoom = view.AddComponent<Am_Still_Gallery>();
		GameObject zoomIn = Button(view, "UI/BtnZoomIn", view, "Play_ZoomStill", false);
		GameObject zoomOut = Button(view, "UI/BtnZoomOut", view, "Play_ZoomStill", true);
		Set(zoom, "goBtnZoomIn", zoomIn);
		Set(zoom, "goBtnZoomOut", zoomOut);
		Set(zoom, "goStillZoomHideObj", new[] { Child(view, "UI/BtnClose"), Child(view, "UI/Label_TapChange") });
		return go;
	}

	/// <summary>The music room: the list of tracks (one cell each, its play button, time, rhythm mark and
	/// seek slider), moved between the room's view and the locked view, the lock frame with its unlock
	/// button, and the drag area.</summary>
	static GameObject GalleryBGM()
	{
		GameObject go = new GameObject("GalleryBGM");
		go.AddComponent<BoxCollider>();
		go.AddComponent<UIDragScrollView>();
		GalleryBGM tab = go.AddComponent<GalleryBGM>();
		Set(tab, "CsvNameList", new[] { "GalleryBGM", "Gallery" });
		GameObject[] views = new GameObject[2], options = new GameObject[2];
		for (int i = 0; i < 2; i++)
		{
			views[i] = Child(go, i == 0 ? "BGMObtaining" : "Confirm");
			views[i].AddComponent<UIScrollView>();
			Child(views[i], "ViewParent");
			options[i] = Child(go, (i == 0 ? "BGMObtaining" : "Confirm") + "Option");
		}
		Set(tab, "goScrollView", views);
		Set(tab, "goScrollOption", options);
		GameObject list = Child(views[0], "ViewParent/BGMList");
		// a cell each track of the music table (its rows after the three text rows)
		string[,] table = MyLibCSV.CSVMethod.CSVLoad("Csv/JP/GalleryBGM", true, false);
		string[] sounds = new string[table.GetLength(0) - 4];
		for (int i = 0; i < sounds.Length; i++) sounds[i] = table[i + 4, 0];
		BGMCellController[] cells = new BGMCellController[sounds.Length];
		for (int i = 0; i < sounds.Length; i++)
		{
			GameObject cell = Child(list, sounds[i]);
			Add<UILabel>(cell, "Label_Title");
			Add<UILabel>(cell, "Label_Info");
			cells[i] = cell.AddComponent<BGMCellController>();
			cells[i].SoundName = sounds[i];
			Set(cells[i], "uilTime", Add<UILabel>(cell, "Label_Time"));
			Set(cells[i], "goRhythm", Child(cell, "Rhythm"));
			Set(cells[i], "uisBtnPlay", Button(cell, "Btn_Play", go, "click_Btn_PlayBGM", sounds[i]).AddComponent<UISprite>());
			UISlider slider = Add<UISlider>(cell, "Slider");
			slider.thumb = Child(slider.gameObject, "Thumb").transform;
			Set(cells[i], "uisSliderBer", slider);
		}
		Set(tab, "goBGMList", list);
		Set(tab, "GC_BGMCellController", cells);
		Add<UILabel>(go, "BGM_RockFrame/BGM_Confirn");
		Button(go, "BGM_RockFrame/Btn_UnLock", go, "click_Btn_UnLock");
		return go;
	}
}
