// Test helper: the few objects the title, opening and home scenes held and the prefabs their jobs
// load (the scene and prefab files were not written): only what the code reads. It builds with
// EndingsGalleryScenes' blocks (App, SceneUI, Manager, Child, Add, Set, Fill, Button).
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using static EndingsGalleryScenes;

public static class TitleHomeScenes
{
	/// <summary>The app objects and the title's, opening's and home's scenes and prefabs; the scenes
	/// they move to are a bare UI Root (a scene change puts its fade panel there).</summary>
	public static void Register()
	{
		App();
		AbdlManager.Instance.bundleNames = new[] { "bg", "still" };
		new GameObject("TelvovoAdsManagerController").AddComponent<TelvovoAdsManagerController>();
		foreach (string name in new[] { "ChapterTitle", "Game", "StageSelect", "Gallery", "MyRoom", "SpecialStory" })
			SceneManager.Register(name, () => SceneUI());
		SceneManager.Register("Title", Title);
		SceneManager.Register("OP", OP);
		SceneManager.Register("Home", Home);

		Resources.RegisterPrefab("PopUpView/CheckInternetDialog", CheckInternetDialog);
		Resources.RegisterPrefab("PopUpView/PopUp_Text", PopUp_Text);
		Resources.RegisterPrefab("PopUpView/PopUp_ERROR", () => PopUp<PopUp_ERROR>("PopUp_ERROR", "PopUpBase/Label/confirm_Title", "PopUpBase/Label/confirm_Info"));
		Resources.RegisterPrefab("PopUpView/Popup_HomeStageSelectRock", () => PopUp<Popup_HomeStageSelectRock>("Popup_HomeStageSelectRock", "PopUpBase/Label/confirm_Title", "PopUpBase/Label/confirm_Info"));
		Resources.RegisterPrefab("PopUpView/Popup_Inquiry", Popup_Inquiry);
		Resources.RegisterPrefab("PopUpView/PopUp_Ticket", PopUp_Ticket);
		Resources.RegisterPrefab("PopUpView/PopUp_Setting", PopUp_Setting);
		Resources.RegisterPrefab("PopUpView/Popup_HowToPlay", Popup_HowToPlay);
		Resources.RegisterPrefab("PopUpView/Popup_QandA", Popup_QandA);
	}

	// ---- the scenes ------------------------------------------------------------------------

	/// <summary>The title: its manager, the loading view the start button runs, the start and side
	/// buttons, and the title picture TitleAnimationController dresses.</summary>
	static void Title()
	{
		UI ui = SceneUI();
		SM_Title sm = Manager<SM_Title>(ui);
		GameLoading loading = Add<GameLoading>(ui.middle, "GameLoading");
		loading.oPopupLoading = Child(loading.gameObject, "PopupLoading");
		loading.oPopupLoading.SetActive(false);
		Set(loading, "uiLabel", Add<UILabel>(loading.oPopupLoading, "Label"));
		sm.mLoadingView = loading;
		Button(ui.middle, "btn_Start", null, "btn_DownloadCheckDialog_click");
		Button(ui.bottom, "btn_PrivacyPolicy", null, "Btn_PrivacyPolicy_Clicked");
		Button(ui.bottom, "btn_Inquiry", null, "btn_inquiry_click");
		Button(ui.bottom, "btn_CacheClear", null, "Run_AssetBundleALLCleanCache");

		TitleAnimationController title = Add<TitleAnimationController>(ui.middle, "Title");
		title.GC_TitleAnimatio_UI = Add<TitleAnimatio_UI>(title.gameObject, "TitleAnimatio_UI");
		title.GC_TitleAnimatio_UI.tfLogo = Child(title.GC_TitleAnimatio_UI.gameObject, "Logo").transform;
		title.GC_TitleAnimatio_UI.tfTapStartS = Child(title.GC_TitleAnimatio_UI.gameObject, "TapStart").transform;
		title.GC_TitleAnimatio_1 = Add<TitleAnimatio_1>(title.gameObject, "TitleAnimatio_1");
		var icons = new UISprite[12];
		for (int i = 0; i < icons.Length; i++) icons[i] = Add<UISprite>(title.GC_TitleAnimatio_1.gameObject, "Character" + i);
		title.GC_TitleAnimatio_1.uisCharacterImg = icons;
		title.GC_TitleAnimatio_2 = Add<TitleAnimatio_2>(title.gameObject, "TitleAnimatio_2");
		Set(title, "uitBackground", Add<UITexture>(title.gameObject, "Background"));
		Set(title, "gotitle2flame", Child(title.gameObject, "title2flame"));
		Set(title, "tfAppVerstion", Add<UILabel>(ui.top, "Label_Version").transform);
		Set(title, "tfCopyright", Child(ui.bottom, "Copyright").transform);
	}

	/// <summary>The opening: its pictures and texts (hidden until shown), each with the tween that
	/// fades it, the blood that runs down, and the skip button.</summary>
	static void OP()
	{
		UI ui = SceneUI();
		SM_OP sm = Manager<SM_OP>(ui);
		GameObject Faded<T>(string name) where T : UIWidget
		{
			T widget = Add<T>(ui.middle, name);
			widget.gameObject.AddComponent<TweenAlpha>().enabled = false;
			widget.gameObject.SetActive(false);
			return widget.gameObject;
		}
		sm.goImg1 = Faded<UISprite>("Img1");
		sm.goImg2 = Faded<UISprite>("Img2");
		sm.goImg3 = Faded<UISprite>("Img3");
		sm.goBlackFade = Faded<UISprite>("BlackFade");
		sm.goBlackFadeLast = Faded<UISprite>("BlackFadeLast");
		sm.goLabel = Faded<UILabel>("Label");
		sm.goLabel2 = Faded<UILabel>("Label2");
		sm.goBlood = Faded<UISprite>("Blood");
		sm.goBlood.AddComponent<TweenPosition>().enabled = false;
		sm.uilLabel = Add<UILabel>(ui.middle, "Label_First");
		Button(ui.top, "btn_Skip", null, "btn_Skip");
	}

	/// <summary>The home: the header and footer, the home buttons (start, stage select, present,
	/// special story, gallery, MyRoom, other apps, settings) and the banners Start sets.</summary>
	static void Home()
	{
		UI ui = SceneUI();
		SM_Home sm = Manager<SM_Home>(ui);
		Set(sm, "GC_Common_header", Header(ui.top));
		Footer(ui.bottom);

		GameObject home = Child(ui.middle, "HomeAnimatio_UI");
		Button(home, "ButtonS_1/button_start", null, "click_GameStart");
		Button(home, "ButtonS_1/button_stage", null, "click_MoveStageSelect").AddComponent<UISprite>();
		Child(home, "ButtonS_1/button_stage/rock_icon").SetActive(false);
		Button(home, "ButtonS_1/button_present", null, "click_CreatePopUp_Present");
		Add<UILabel>(home, "ButtonS_1/button_present/button_present_count/Label_Count");
		Button(home, "ButtonS_2/button_story", null, "click_MoveSpecialStory");
		Add<UISprite>(home, "ButtonS_2/button_story/img_button_story").gameObject.AddComponent<UIButtonColor>();
		Child(home, "ButtonS_2/button_story/img_rock_icon");
		Button(home, "ButtonS_2/button_gallery", null, "click_MoveGallery");
		Button(home, "ButtonS_2/button_myroom", null, "click_MoveMyRoom");
		Button(home, "ButtonS_2/button_applist", null, "click_AppList");
		Button(home, "ButtonS_2/button_setting", null, "click_Btn_PopUpSetting");

		sm.goHomeRayBlock = Child(ui.middle, "HomeRayBlock");
		sm.goShogatsuBonusBanner = Child(ui.middle, "ShogatsuBonusBanner");
		Child(sm.goShogatsuBonusBanner, "button_present_count");
		sm.gowhiteday_ikusei_txt = Child(ui.middle, "whiteday_ikusei_txt");
		Set(sm, "go_GachaOK", Child(ui.middle, "GachaOK"));
	}

	/// <summary>The header: tickets, coins, bells, the answer, shop and title buttons, the place name.</summary>
	static Common_header Header(GameObject parent)
	{
		Common_header header = Add<Common_header>(parent, "Header");
		GameObject go = header.gameObject;
		GameObject ticket = Child(go, "header_ticket");
		for (int i = 1; i <= 5; i++) Add<UISprite>(ticket, "ticket_barS/ticket_bar_" + i);
		Add<UILabel>(ticket, "header_ticket_frame/Label_TicketCount");
		Set(header, "go_header_ticket", ticket);
		Set(header, "go_header_coin", Add<UILabel>(go, "header_coin/Label_CoinCount").transform.parent.gameObject);
		Set(header, "go_header_bell", Add<UILabel>(go, "header_bell/Label_CoinCount").transform.parent.gameObject);
		Set(header, "go_button_header_answer", Button(go, "button_header_answer", go, "click_answer"));
		GameObject shop = Button(go, "button_header_shop", go, "click_shop");
		Child(shop, "home_timesale");
		Set(header, "go_button_header_shop", shop);
		Set(header, "go_button_Title", Button(go, "button_Title", go, "click_MoveTitle"));
		Set(header, "go_Text_PlaceName", Child(go, "Text_PlaceName"));
		return header;
	}

	/// <summary>The footer: the Home and MyRoom buttons, the MyRoom badge and the ads bonus button.</summary>
	static void Footer(GameObject parent)
	{
		Common_footer footer = Add<Common_footer>(parent, "Footer");
		GameObject go = footer.gameObject;
		Set(footer, "go_button_home", Button(go, "button_home", go, "click_MoveHome"));
		Set(footer, "go_button_myroom", Button(go, "button_myroom", go, "click_MoveMyRoom"));
		Set(footer, "go_myroom_max", Child(go, "myroom_max"));
		Child(go, "buttonLeft/button_bonus/button_present_count");
	}

	// ---- the popups ------------------------------------------------------------------------

	/// <summary>A PopUpManager popup: its base (which scales in), the labels at the paths, its text
	/// table named after it, and the close, yes and no buttons under PopUpBase/Button.</summary>
	static GameObject PopUp<T>(string name, params string[] labels) where T : PopUpManager => PopUp<T>(name, true, labels);

	static GameObject PopUp<T>(string name, bool buttons, params string[] labels) where T : PopUpManager
	{
		GameObject go = new GameObject(name, typeof(UIPanel));
		T popup = go.AddComponent<T>();
		GameObject popupBase = Child(go, "PopUpBase");
		TweenScale tween = popupBase.AddComponent<TweenScale>();
		tween.from = Vector3.zero;
		tween.to = Vector3.one;
		tween.duration = 0.3f;
		Set(popup, "goPopUpBase", popupBase);
		Set(popup, "TwS_Sprite_Popup", tween);
		Set(popup, "uis_BackOverRay", Add<UISprite>(go, "BackOverRay"));
		Set(popup, "CsvNameList", new[] { name });
		foreach (string label in labels) Add<UILabel>(go, label);
		if (!buttons) return go;
		Button(popupBase, "Button/Btn_Close", go, "Btn_Close_Click");
		Button(popupBase, "Button/Btn_Yes", go, "Btn_Yes_Click");
		Button(popupBase, "Button/Btn_No", go, "Btn_No_Click");
		return go;
	}

	/// <summary>The "could not connect" dialog: title, text, attention and its OK button.</summary>
	static GameObject CheckInternetDialog()
	{
		GameObject go = new GameObject("CheckInternetDialog");
		go.AddComponent<CheckInternetDialog>();
		GameObject popup = Child(go, "Sprite_Popup");
		popup.AddComponent<TweenScale>().from = Vector3.zero;
		Add<UILabel>(popup, "confirmData/confirm_Title");
		Add<UILabel>(popup, "confirmData/confirm_Info");
		Add<UILabel>(popup, "Attention");
		Button(popup, "Btn_Yes", go, "Btn_Yes_Clicked");
		return go;
	}

	/// <summary>The message popup: title and text, and the four buttons it shows as asked.</summary>
	static GameObject PopUp_Text()
	{
		GameObject go = new GameObject("PopUp_Text", typeof(UIPanel));
		PopUp_Text popup = go.AddComponent<PopUp_Text>();
		popup.mBaseView = Child(go, "BaseView");
		popup.mBaseView.AddComponent<TweenScale>().from = Vector3.zero;
		popup.mBaseView.SetActive(false);
		popup.oLabelTitle = Add<UILabel>(popup.mBaseView, "Label_Title");
		popup.oLabelText = Add<UILabel>(popup.mBaseView, "Label_Text");
		foreach (string name in new[] { "Btn_Close", "Btn_Customize", "Btn_No", "Btn_Yes" })
			Add<BoxCollider>(popup.mBaseView, "Buttons/" + name).gameObject.SetActive(false);
		Add<UILabel>(popup.mBaseView, "Buttons/Btn_Customize/Label");
		return go;
	}

	/// <summary>The inquiry: its four texts and the close button its opener listens to.</summary>
	static GameObject Popup_Inquiry()
	{
		GameObject go = PopUp<Popup_Inquiry>("Popup_Inquiry", false);
		Add<BoxCollider>(go, "PopUpBase/Button/Btn_Close");
		Fill(go.GetComponent<Popup_Inquiry>(), Child(go, "PopUpBase/Label"));
		return go;
	}

	/// <summary>The ticket popup: title, info and attention, the five free tickets and the stock,
	/// the yes/close buttons and the shop button.</summary>
	static GameObject PopUp_Ticket()
	{
		GameObject go = PopUp<PopUp_Ticket>("PopUp_Ticket", "PopUpBase/Title/Label_Title", "PopUpBase/Info/Label_Info", "PopUpBase/Info/Label_Attention",
			"PopUpBase/TicketsObj/Label_AddTiime", "PopUpBase/TicketsObj/Stock_Ticket/Label_Ticket", "PopUpBase/TicketsObj/Stock_Ticket/Label_Ticket_Next");
		Child(go, "PopUpBase/TicketsObj/Stock_Ticket").AddComponent<Animation>();
		var free = new Transform[5];
		for (int i = 0; i < free.Length; i++)
		{
			free[i] = Child(go, "PopUpBase/TicketsObj/FreeTicket" + i).transform;
			Add<UISprite>(free[i].gameObject, "Img");
			Add<Animation>(free[i].gameObject, "AmImg");
		}
		Set(go.GetComponent<PopUp_Ticket>(), "tfFreeTicket", free);
		Button(go, "PopUpBase/Button_Shop/Btn_Shop", go, "Btn_Shop_Click");
		return go;
	}

	/// <summary>The settings: the BGM, SE and voice sliders, the vibration and ads switches (their
	/// onChange set as the prefab's inspector did), and the no, close, inquiry, how-to-play and Q&A buttons.</summary>
	static GameObject PopUp_Setting()
	{
		GameObject go = new GameObject("PopUp_Setting");
		Popup_Setting setting = go.AddComponent<Popup_Setting>();
		setting.mBaseView = Child(go, "BaseView");
		TweenScale tween = setting.mBaseView.AddComponent<TweenScale>();
		tween.from = Vector3.zero;
		tween.to = Vector3.one;
		tween.duration = 0.3f;
		tween.enabled = false;
		GameObject table = Child(setting.mBaseView, "MainView/Table");
		foreach (var (cell, method) in new[] { ("Cell_BGM", "OnBGMValueChange"), ("Cell_SE", "OnSEValueChange"), ("Cell_VOICE", "OnVoiceValueChange") })
		{
			UISlider slider = Add<UISlider>(table, cell + "/Slider");
			slider.thumb = Add<UISprite>(slider.gameObject, "Thumb").transform;
			slider.gameObject.AddComponent<InspectorOnChange>().Call(setting, method);
		}
		foreach (var (cell, method) in new[] { ("Cell_Viba", "OnSwitchVibaChange"), ("Cell_CM", "OnSwitchCMChange") })
		{
			UIToggle toggle = Add<UIToggle>(table, cell + "/Toggle");
			toggle.gameObject.AddComponent<BoxCollider>();
			toggle.gameObject.AddComponent<InspectorOnChange>().Call(setting, method);
		}
		Child(table, "Cell_CM/Label_Annotation");
		Child(go, "BackOverRay");
		Button(setting.mBaseView, "Btn_No", go, "Btn_No_Clicked");
		Button(setting.mBaseView, "Btn_Close", go, "BtnClose_BaseView_Click");
		Button(setting.mBaseView, "Btn_Inquiry", go, "BtnInquiry_BaseView_Click");
		Button(setting.mBaseView, "Btn_HTP", go, "BtnHTP_Click");
		Button(setting.mBaseView, "Btn_QandA", go, "BtnQandA_Click");
		return go;
	}

	/// <summary>How to play: the list (sections and cells from their own prefabs) and the detail page.</summary>
	static GameObject Popup_HowToPlay()
	{
		GameObject go = new GameObject("Popup_HowToPlay");
		go.AddComponent<TweenScale>().enabled = false;
		HowToPlayViewController htp = go.AddComponent<HowToPlayViewController>();
		htp.mMainView = Child(go, "MainView");
		htp.mTabel = Add<UITable>(htp.mMainView, "Scroll/Table");
		htp.mTabel.transform.parent.gameObject.AddComponent<UIScrollView>();
		htp.mDetailView = Child(go, "DetailView");
		Add<UILabel>(htp.mDetailView, "Label_Title");
		htp.mTableDetail = Add<UITable>(htp.mDetailView, "Scroll/Table");
		htp.mTableDetail.transform.parent.gameObject.AddComponent<UIScrollView>();
		htp.mDetailView.SetActive(false);
		Resources.RegisterPrefab("Tests/HowToPlaySection", () => Add<UILabel>(new GameObject("Section"), "Label").transform.parent.gameObject);
		Resources.RegisterPrefab("Tests/HowToPlayCell", () => Add<UILabel>(new GameObject("Cell", typeof(BoxCollider)), "Label").transform.parent.gameObject);
		Resources.RegisterPrefab("Tests/HowToPlayDetail", () => new GameObject("Label_Detail", typeof(UILabel)));
		htp.SectionPrefabRef = Resources.Load<GameObject>("Tests/HowToPlaySection");
		htp.CellPrefabRef = Resources.Load<GameObject>("Tests/HowToPlayCell");
		htp.Label_DetailPrefabRef = Resources.Load<GameObject>("Tests/HowToPlayDetail");
		Button(go, "Btn_Close", go, "Btn_Close_Clicked");
		return go;
	}

	/// <summary>The Q&A booklet: the question list (its table in a scroll view) and the answer page.</summary>
	static GameObject Popup_QandA()
	{
		GameObject go = new GameObject("Popup_QandA");
		go.AddComponent<TweenScale>().enabled = false;
		QAViewController qa = go.AddComponent<QAViewController>();
		qa.mTable = Add<UITable>(go, "QuestionScroll/Table");
		qa.mTable.transform.parent.gameObject.AddComponent<UIScrollView>();
		Add<UILabel>(go, "AnswerView/Label_Answer");
		Add<UILabel>(go, "AnswerView/Label_Question");
		Button(go, "Btn_Close", go, "Btn_Close_Clicked");
		return go;
	}
}

/// <summary>A widget's onChange as a prefab's inspector held it: a call of the target's method (with
/// the switch's value where it is a switch), put in the list when the prefab's copy wakes.</summary>
public class InspectorOnChange : MonoBehaviour
{
	public MonoBehaviour target;
	public string method;

	public void Call(MonoBehaviour mTarget, string mMethod)
	{
		target = mTarget;
		method = mMethod;
	}

	void Awake()
	{
		UIToggle toggle = GetComponent<UIToggle>();
		List<EventDelegate> list = toggle != null ? toggle.onChange : GetComponent<UIProgressBar>().onChange;
		EventDelegate.Add(list, () => target.SendMessage(method, toggle != null ? (object)UIToggle.current.value : null));
	}
}
