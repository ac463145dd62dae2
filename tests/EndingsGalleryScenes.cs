// Test helper for the endings, special-story and gallery jobs: the few objects their scenes and
// prefabs held (the scene and prefab files were not written), the app objects the InitApp scene
// keeps for the whole run, and the blocks they are built with. Each holds only what the code reads;
// buttons carry the collider a tap needs and the game's BtnMng, which sends its method to its target
// as the scenes' buttons did.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using MyBtnLib;

public static class EndingsGalleryScenes
{
	public sealed class UI { public GameObject root, top, middle, bottom; }

	/// <summary>The prefab folder AbdlManager reads when it loads from Resources.</summary>
	const string Bundled = "AssetBundle/AssetBundleResources/";

	// ---- the app ---------------------------------------------------------------------------

	/// <summary>The objects InitApp keeps for the whole run, the Load scene a scene change passes
	/// through, its fade panel, and an empty scene for each name given (scenes of other areas).</summary>
	public static void App(params string[] otherScenes)
	{
		GameObject goApp = new GameObject("AppManager") { tag = "AppManager" };
		goApp.AddComponent<StageDataManager>();
		AppManager app = goApp.AddComponent<AppManager>();
		app.GC_TicketManager = goApp.AddComponent<TicketManager>();
		app.GC_CoinManager = goApp.AddComponent<CoinManager>();
		app.GC_ExpManager = goApp.AddComponent<ExpManager>();
		app.GC_EarlyClearManager = goApp.AddComponent<EarlyClearManager>();
		new GameObject("PPManager").AddComponent<PPManager>();
		new GameObject("AbdlManager").AddComponent<AbdlManager>().ResourcesLoad = true;
		new GameObject("AudioManager").AddComponent<AudioManager>();
		new GameObject("SceneLoadManager").AddComponent<SceneLoadManager>();
		new GameObject("GlobalData").AddComponent<GlobalData>();
		new GameObject("HotelTimeManager").AddComponent<HotelTimeManager>();
		new GameObject("SocialManager").AddComponent<SocialManager>();
		new GameObject("PurchaseManager").AddComponent<PurchaseManager>();
		GlobalData.PopUpView = false;

		Resources.RegisterPrefab("Effect/BlackFadeOut_Panel", () =>
		{
			GameObject go = new GameObject("BlackFadeOut_Panel", typeof(UIPanel));
			Add<UISprite>(go, "Fade").gameObject.AddComponent<TweenAlpha>();
			return go;
		});
		SceneManager.Register("Load", () => new GameObject("SceneManager") { tag = "SceneManager" }.AddComponent<SM_Load>());
		foreach (string name in otherScenes)
			SceneManager.Register(name, () => new GameObject(name));
		Player.Step();
	}

	/// <summary>How many times the sound was played (AudioManager keeps one AudioSource per sound).</summary>
	public static int Played(string sound)
	{
		Transform t = AudioManager.instance.transform.Find(sound);
		return t == null ? 0 : t.GetComponent<AudioSource>().PlayCount;
	}

	/// <summary>Whether the sound is playing now.</summary>
	public static bool Playing(string sound)
	{
		Transform t = AudioManager.instance.transform.Find(sound);
		return t != null && t.GetComponent<AudioSource>().isPlaying;
	}

	// ---- building blocks -------------------------------------------------------------------

	/// <summary>The object at the path under the parent ("a/b/c"), made where missing.</summary>
	public static GameObject Child(GameObject parent, string path)
	{
		Transform t = parent.transform;
		foreach (string name in path.Split('/'))
		{
			Transform found = t.Find(name);
			if (found == null)
			{
				GameObject go = new GameObject(name);
				go.transform.SetParent(t, false);
				found = go.transform;
			}
			t = found;
		}
		return t.gameObject;
	}

	/// <summary>An object at the path, made inactive (as a scene keeps what it shows later).</summary>
	public static GameObject Hidden(GameObject parent, string path)
	{
		GameObject go = Child(parent, path);
		go.SetActive(false);
		return go;
	}

	/// <summary>The component on the object at the path, added where missing.</summary>
	public static T Add<T>(GameObject parent, string path) where T : Component
	{
		GameObject go = Child(parent, path);
		return go.GetComponent<T>() ?? go.AddComponent<T>();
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

	public static object Get(object target, string field)
	{
		for (Type t = target.GetType(); t != null; t = t.BaseType)
		{
			FieldInfo f = t.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
			if (f != null) return f.GetValue(target);
		}
		throw new MissingFieldException(target.GetType().Name, field);
	}

	/// <summary>Gives each GameObject or component field of the component (declared on its own class,
	/// public or [SerializeField]) that is still empty an object of its own under the parent, named
	/// after the field (a scene held one for each).</summary>
	public static void Fill(Component c, GameObject parent) => Fill(c, parent, c.GetType());

	/// <summary>The same for the fields one class of the component's declares.</summary>
	public static void Fill(Component c, GameObject parent, Type declaring)
	{
		foreach (FieldInfo f in declaring.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
		{
			if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
			if (f.GetValue(c) is UnityEngine.Object o && o != null) continue;
			if (f.FieldType == typeof(GameObject)) f.SetValue(c, Child(parent, f.Name));
			else if (typeof(Component).IsAssignableFrom(f.FieldType) && !f.FieldType.IsAbstract)
			{
				GameObject go = Child(parent, f.Name);
				f.SetValue(c, go.GetComponent(f.FieldType) ?? go.AddComponent(f.FieldType));
			}
		}
	}

	/// <summary>A button: the object at the path with the collider a tap needs and a BtnMng that
	/// sends the method (with its argument: int, string, bool or none) to the target (the scene's
	/// manager when the target is null).</summary>
	public static GameObject Button(GameObject parent, string path, GameObject target = null, string method = null, object arg = null)
	{
		GameObject go = Child(parent, path);
		if (go.GetComponent<BoxCollider>() == null) go.AddComponent<BoxCollider>();
		if (method == null) return go;
		BtnMng btn = go.AddComponent<BtnMng>();
		btn.BtnType = BtnData.EnumBtnType.OnClick;
		btn.BtnTarget = target == null ? BtnData.EnumBtnTarget.Tag_SceneManager : BtnData.EnumBtnTarget.SelectObject;
		btn.goTarget = target;
		btn.strFuncName = method;
		if (arg is int i) btn.Argument_Int = i;
		else if (arg is string s) btn.Argument_String = s;
		else if (arg is bool b) btn.Argument_Bool = b;
		else btn.DataType = BtnData.EnumBtnDataType.None;
		return go;
	}

	/// <summary>Taps the active object at the path (from the scene's roots) and runs a frame.</summary>
	public static void Tap(string path)
	{
		GameObject go = GameObject.Find(path);
		if (go == null) throw new InvalidOperationException("no active object " + path);
		if (!UICamera.Tap(go)) throw new InvalidOperationException(path + " takes no tap now");
		Player.Step();
	}

	/// <summary>The object at the path from an active root, active or not.</summary>
	public static GameObject Obj(string path)
	{
		int i = path.IndexOf('/');
		GameObject root = GameObject.Find(i < 0 ? path : path.Substring(0, i));
		Transform t = root == null || i < 0 ? root?.transform : root.transform.Find(path.Substring(i + 1));
		return t == null ? null : t.gameObject;
	}

	public static T Find<T>(string path) where T : Component => Obj(path).GetComponent<T>();

	public static string Text(string path) => Find<UILabel>(path).text;

	public static string ActiveScene => SceneManager.GetActiveScene().name;

	// ---- what every scene has --------------------------------------------------------------

	/// <summary>The NGUI root of a scene: "UI Root", its camera (tagged MainCamera, with the
	/// UICamera), the anchors TopObj, MiddleObj and BottomObj, and the scene's RayBlock.</summary>
	public static UI SceneUI()
	{
		UI ui = new UI { root = new GameObject("UI Root") };
		GameObject cam = Child(ui.root, "Camera");
		cam.tag = "MainCamera";
		cam.AddComponent<UICamera>();
		ui.top = Child(ui.root, "TopObj");
		ui.middle = Child(ui.root, "MiddleObj");
		ui.bottom = Child(ui.root, "BottomObj");
		Resources.RegisterPrefab("Tests/RayBlockPanel", () => new GameObject("RayBlockPanel", typeof(BoxCollider)));
		RayBlock block = Add<RayBlock>(ui.root, "RayBlock");
		Set(block, "ParentUIRoot", ui.root);
		Set(block, "InstRayBlock", Resources.Load<GameObject>("Tests/RayBlockPanel"));
		return ui;
	}

	/// <summary>The scene's manager on the root "SceneManager" (tagged so), with its anchors.</summary>
	public static T Manager<T>(UI ui) where T : MainSceneManager
	{
		T sm = new GameObject("SceneManager") { tag = "SceneManager" }.AddComponent<T>();
		sm.goUIRootObj = ui.root;
		sm.goTopObj = ui.top;
		sm.goMiddleObj = ui.middle;
		sm.goBottomObj = ui.bottom;
		return sm;
	}

	/// <summary>Whether the RayBlock is up (taps blocked).</summary>
	public static bool Blocked() => RayBlock.instance.RayBlockActive();

	// ---- the scenes and prefabs of the endings, the special stories and the gallery --------

	/// <summary>Registers the endings', special stories' and gallery's scenes and prefabs over the title's
	/// and home's (TitleHomeScenes.Register, which makes the app), and the stage-clear scene the endings
	/// go to as a bare scene.</summary>
	public static void RegisterEndingsGallery()
	{
		SceneManager.Register("LoadForGame", () => SceneUI());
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

	/// <summary>A popup: its component, its tables, the base that grows in, the labels under the base,
	/// and its buttons ("path:method" under the base; the close button always).</summary>
	public static GameObject Popup<T>(string[] tables, params string[] parts) where T : PopUpManager
	{
		GameObject go = new GameObject(typeof(T).Name, typeof(UIPanel));
		T popup = go.AddComponent<T>();
		Set(popup, "CsvNameList", tables);
		GameObject basis = Child(go, "PopUpBase");
		TweenScale grow = basis.AddComponent<TweenScale>();
		grow.from = Vector3.zero;
		grow.duration = 0.2f;
		Set(popup, "goPopUpBase", basis);
		Set(popup, "TwS_Sprite_Popup", grow);
		Set(popup, "uis_BackOverRay", Add<UISprite>(go, "BackOverRay"));
		foreach (string part in parts)
		{
			string[] p = part.Split(':');
			if (p.Length == 1) Add<UILabel>(basis, part);
			else Button(basis, p[0], go, p[1]);
		}
		Button(basis, "Btn_Close", go, "Btn_Close_Click");
		return go;
	}

	/// <summary>The header of the scenes that show tickets and coins.</summary>
	public static void Header(CommonSceneManager sm, UI ui)
	{
		Common_header header = Add<Common_header>(ui.top, "Common_header");
		GameObject go = header.gameObject;
		GameObject goTicket = Child(go, "header_ticket");
		for (int i = 1; i <= 5; i++) Add<UISprite>(goTicket, "ticket_barS/ticket_bar_" + i);
		Add<UILabel>(goTicket, "header_ticket_frame/Label_TicketCount");
		Set(header, "go_header_ticket", goTicket);
		Set(header, "go_header_coin", Add<UILabel>(go, "header_coin/Label_CoinCount").transform.parent.gameObject);
		Set(header, "go_header_bell", Add<UILabel>(go, "header_bell/Label_CoinCount").transform.parent.gameObject);
		Set(header, "go_button_header_shop", Child(go, "button_header_shop/home_timesale").transform.parent.gameObject);
		Set(header, "go_button_header_answer", Child(go, "button_header_answer"));
		Set(header, "go_button_Title", Child(go, "button_Title"));
		Set(header, "go_Text_PlaceName", Child(go, "Text_PlaceName"));
		Set(sm, "GC_Common_header", header);
	}

	static TweenAlpha Fade(GameObject go)
	{
		TweenAlpha tw = go.AddComponent<TweenAlpha>();
		tw.duration = 0.3f;
		tw.enabled = false;
		return tw;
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
		GameObject go = new GameObject("hoge");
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

		GameObject view = Hidden(go, "StillManager_Gallery");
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
		string[] sounds = { "title", "bar", "kanekono" };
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
