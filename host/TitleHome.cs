/*
 * The title, the opening and home (what their scene files held that the code reads: the title's start
 * and side buttons and the picture TitleAnimationController dresses, the opening's pictures and
 * texts, home's buttons, header and footer) and the popups their taps open (inquiry, ticket,
 * stage-select lock, error, settings with how-to-play and Q&A), registered at their Resources paths.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using static Build;

public static partial class SceneTable
{
	// ---- the scenes ------------------------------------------------------------------------

	/// <summary>The title: its manager, the loading view the start button runs, the start and side
	/// buttons, and the title picture TitleAnimationController dresses.</summary>
	public static void Title()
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
		Set(title, "tfAppVerstion", Add<UILabel>(ui.top, "Label_Version").gameObject.AddComponent<AppVersionView>().transform);
		Set(title, "tfCopyright", Child(ui.bottom, "Copyright").transform);
	}

	/// <summary>The opening: its pictures and texts (hidden until shown), each with the tween that
	/// fades it, the blood that runs down, and the skip button.</summary>
	public static void OP()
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
	public static void Home()
	{
		UI ui = SceneUI();
		SM_Home sm = Manager<SM_Home>(ui);
		Header(sm, ui);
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

		sm.goHomeRayBlock = Panel(Blocker(ui.middle, "HomeRayBlock"), 1);	// above Home and its header's back place, below the popups
		sm.goShogatsuBonusBanner = Child(ui.middle, "ShogatsuBonusBanner");
		Child(sm.goShogatsuBonusBanner, "button_present_count");
		sm.gowhiteday_ikusei_txt = Child(ui.middle, "whiteday_ikusei_txt");
		Set(sm, "go_GachaOK", Child(ui.middle, "GachaOK"));
		HomeParts(sm);

		// The home's intro: HomeAnimationController plays the buttons' clip (whose end calls OnHomeAnimationFinish,
		// which checks the login bonus) and the footer's (no clip named), with the skip panel over them.
		HomeAnimationController intro = Add<HomeAnimationController>(ui.middle, "HomeAnimation");
		intro.GC_HomeAnimatio_UI = home.AddComponent<HomeAnimatio_UI>();
		AnimationClip clip = new AnimationClip { name = "HomeAnimatio_UI", length = 1f };
		clip.AddEvent(new AnimationEvent { functionName = "Animation_Init", time = 0f });
		clip.AddEvent(new AnimationEvent { functionName = "Animation_Finished", time = 1f });
		home.AddComponent<Animation>().AddClip(clip, clip.name);
		Set(intro.GC_HomeAnimatio_UI, "PlayAmName", clip.name);
		var finish = new UnityEngine.Events.UnityEvent();
		finish.AddListener(sm.OnHomeAnimationFinish);
		Set(intro.GC_HomeAnimatio_UI, "ueAnimationFinish", finish);
		GameObject footer = ui.bottom.transform.Find("Footer").gameObject;
		footer.AddComponent<Animation>();
		intro.GC_HomeAnimatio_Footer = footer.AddComponent<HomeAnimatio_Footer>();
		Set(intro, "SkipPanel", Button(ui.middle, "HomeAnimation/SkipPanel"));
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
}

public static partial class Prefabs
{
	/// <summary>The popups the title's and home's buttons open.</summary>
	public static void RegisterTitleHome()
	{
		string[] message = new[] { "Label/confirm_Title", "Label/confirm_Info" }.Concat(YesNoClose).ToArray();
		Resources.RegisterPrefab("PopUpView/PopUp_ERROR", () => Popup<PopUp_ERROR>(new[] { "PopUp_ERROR" }, message));
		Resources.RegisterPrefab("PopUpView/Popup_HomeStageSelectRock", () => Popup<Popup_HomeStageSelectRock>(new[] { "Popup_HomeStageSelectRock" }, message));
		Resources.RegisterPrefab("PopUpView/Popup_Inquiry", Popup_Inquiry);
		Resources.RegisterPrefab("PopUpView/PopUp_Ticket", PopUp_Ticket);
		Resources.RegisterPrefab("PopUpView/PopUp_Setting", PopUp_Setting);
		Resources.RegisterPrefab("PopUpView/Popup_HowToPlay", Popup_HowToPlay);
		Resources.RegisterPrefab("PopUpView/Popup_QandA", Popup_QandA);
	}

	// ---- the popups ------------------------------------------------------------------------

	/// <summary>The yes, no and close buttons of the title's and home's popups, under PopUpBase/Button.</summary>
	static readonly string[] YesNoClose = { "Button/Btn_Close:Btn_Close_Click", "Button/Btn_Yes:Btn_Yes_Click", "Button/Btn_No:Btn_No_Click" };

	/// <summary>The inquiry: its four texts, the mail button (its label one of them), which calls SocialManager's
	/// Call_Mall found by name, and the close button its opener listens to.</summary>
	static GameObject Popup_Inquiry()
	{
		GameObject go = Popup<Popup_Inquiry>(new[] { "Popup_Inquiry" }, "Button/Btn_Close:");
		BtnMng mail = Button(go, "PopUpBase/Button/Btn_Mail").AddComponent<BtnMng>();
		mail.BtnTarget = MyBtnLib.BtnData.EnumBtnTarget.FindObject;
		mail.stFindPath = "SocialManager";
		mail.strFuncName = "Call_Mall";
		go.GetComponent<Popup_Inquiry>().uisBtnMail = Add<UILabel>(mail.gameObject, "Label");
		Fill(go.GetComponent<Popup_Inquiry>(), Child(go, "PopUpBase/Label"));
		return go;
	}

	/// <summary>The ticket popup: title, info and attention, the five free tickets and the stock,
	/// the yes/close buttons, and the shop and close buttons shown when the tickets are not enough.</summary>
	static GameObject PopUp_Ticket()
	{
		GameObject go = Popup<PopUp_Ticket>(new[] { "PopUp_Ticket" }, new[] { "Title/Label_Title", "Info/Label_Info", "Info/Label_Attention",
			"TicketsObj/Label_AddTiime", "TicketsObj/Stock_Ticket/Label_Ticket", "TicketsObj/Stock_Ticket/Label_Ticket_Next" }.Concat(YesNoClose).ToArray());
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
		Button(go, "PopUpBase/Button_Shop/Btn_Close", go, "Btn_Close_Click");
		return go;
	}

	/// <summary>The settings: the BGM, SE and voice sliders, the vibration and ads switches (their
	/// onChange set as the prefab's inspector did), and the no, close, inquiry, how-to-play and Q&A buttons.</summary>
	static GameObject PopUp_Setting()
	{
		GameObject go = Panel(new GameObject("PopUp_Setting"), PopupDepth);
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
			slider.gameObject.AddComponent<BoxCollider>();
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
		Blocker(go, "BackOverRay");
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
		Resources.RegisterPrefab("Host/HowToPlaySection", () => Add<UILabel>(new GameObject("Section"), "Label").transform.parent.gameObject);
		Resources.RegisterPrefab("Host/HowToPlayCell", () => Add<UILabel>(new GameObject("Cell", typeof(BoxCollider)), "Label").transform.parent.gameObject);
		Resources.RegisterPrefab("Host/HowToPlayDetail", () => new GameObject("Label_Detail", typeof(UILabel)));
		htp.SectionPrefabRef = Resources.Load<GameObject>("Host/HowToPlaySection");
		htp.CellPrefabRef = Resources.Load<GameObject>("Host/HowToPlayCell");
		htp.Label_DetailPrefabRef = Resources.Load<GameObject>("Host/HowToPlayDetail");
		Button(go, "Btn_Close", go, "Btn_Close_Clicked");
		return go;
	}

	/// <summary>The Q&A booklet: the question list (its table in a scroll view, cells from their own prefab) and the answer page.</summary>
	static GameObject Popup_QandA()
	{
		GameObject go = new GameObject("Popup_QandA");
		go.AddComponent<TweenScale>().enabled = false;
		QAViewController qa = go.AddComponent<QAViewController>();
		qa.mTable = Add<UITable>(go, "QuestionScroll/Table");
		qa.mTable.transform.parent.gameObject.AddComponent<UIScrollView>();
		Resources.RegisterPrefab("Host/QandACell", () => Add<UILabel>(new GameObject("Cell", typeof(BoxCollider)), "Label").transform.parent.gameObject);
		qa.CellPrefabRef = Resources.Load<GameObject>("Host/QandACell");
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
