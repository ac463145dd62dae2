/*
 * The MyRoom scene (the cat-raising room) as its scene file held it: the manager with the numbers its
 * inspector gave (levels, EXP steps, food timers and rates, the bell's price), the header, the walls
 * the food and the cat keep between, the level, EXP and mission labels, the menu, the home and footer
 * shop buttons and the effect objects the manager copies; and the prefabs its code loads (the cat of
 * each level, the food, the coins, cut-ins, level-up, help, share, video, item shop, helper, diary).
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using static Build;

public static class MyRoomScene
{
	/// <summary>The EXP to reach each next level (index: the level now; 10 is the top).</summary>
	public static readonly int[] NextLvExp = { 0, 10, 25, 45, 70, 100, 140, 190, 250, 320 };
	public const float FoodTime = 10f, FeverFoodTime = 2f;
	public const int MaxFood = 15, BellPrice = 30, MaxBells = 3, HelperExp = 20;

	/// <summary>Registers the MyRoom scene and the prefabs its code loads.</summary>
	public static void Register()
	{
		SceneManager.Register(SceneLoadManager.SceneName_MyRoom, MyRoom);

		for (int lv = 1; lv <= 10; lv++)
		{
			int level = lv;
			Resources.RegisterPrefab("MyRoom/Chara/Chara" + lv, () => Chara(level));
		}
		for (int type = 1; type <= 3; type++)
		{
			int kind = type;
			Resources.RegisterPrefab("MyRoom/Food/Food" + type, () => Food(kind));
		}
		for (int no = 1; no <= 4; no++) Resources.RegisterPrefab("MyRoom/CutIn/CutIn_" + no, CutIn);
		Resources.RegisterPrefab("MyRoom/Coin/Coin", Coin);
		// The black screen the room puts under a popup (its depth set by the code): a screen-wide blocker.
		Resources.RegisterPrefab("Common/OverRay", () => Blocker(new GameObject("OverRay", typeof(UITexture)), ""));
		Resources.RegisterPrefab("Common/WhiteEffect", () => new GameObject("WhiteEffect", typeof(UITexture), typeof(BoxCollider)));
		Resources.RegisterPrefab("MyRoom/LvUp/LvUpBeforeWhiteFade", () =>
		{
			GameObject go = new GameObject("LvUpBeforeWhiteFade", typeof(UITexture));
			go.AddComponent<TweenAlpha>().enabled = false;
			return go;
		});
		Resources.RegisterPrefab("MyRoom/LvUp/LvUpResult", LvUpResult);
		Resources.RegisterPrefab("MyRoom/Popup/HelpPanel", HelpPanel);
		Resources.RegisterPrefab("MyRoom/Popup/LvUpSNS", LvUpSNS);
		Resources.RegisterPrefab("MyRoom/Popup/SharePresentGet", SharePresentGet);
		Resources.RegisterPrefab("MyRoom/Popup/MissionLvArrival", MissionLvArrival);
		Resources.RegisterPrefab("MyRoom/Popup/MoviADConfirm", MoviADConfirm);
		Resources.RegisterPrefab("MyRoom/Bg/MovieADBox", MovieADBox);
		Resources.RegisterPrefab("MyRoom/Popup/FeaverTimeRemain", () =>
		{
			GameObject go = new GameObject("FeaverTimeRemain");
			Add<UILabel>(go, "Label");
			return go;
		});
		Resources.RegisterPrefab("MyRoom/Popup/ItemShop", ItemShop);
		Resources.RegisterPrefab("MyRoom/Popup/ItemStartEffect", ItemStartEffect);
		// The skip of a bell's animation: its own panel draws it above AllNoneActive, which covers the room meanwhile.
		Resources.RegisterPrefab("MyRoom/Popup/Btn_AnimSkip", () => Panel(Tappable(new GameObject("Btn_AnimSkip"), "skipUseItemAnim"), PopupDepth + 1));
		Resources.RegisterPrefab("MyRoom/HelpChara/HelpChara", HelpChara);
		Resources.RegisterPrefab("MyRoom/Popup/Gallery", Gallery);
		Resources.RegisterPrefab("MyRoom/Popup/ConfirmToHome", () => Popup<PopUp_ConfirmToHome>(new[] { "PopUp_ConfirmToHome" },
			"Label/confirm_Title", "Label/confirm_Info", "Btn_Yes:Btn_Yes_Click", "Btn_No:Btn_No_Click"));
	}

	// ---- the scene ---------------------------------------------------------------------------

	/// <summary>The room: the manager with its numbers, the header, the walls the food and the cat keep
	/// between, the level, EXP and mission labels, the menu (diary, bells), the home and footer shop
	/// buttons, and the effect objects the manager copies (particles, the "+EXP" labels).</summary>
	static void MyRoom()
	{
		UI ui = SceneUI();
		SM_MyRoom sm = Manager<SM_MyRoom>(ui);
		Header(sm, ui);
		sm.strBgmName = new[] { "ikusei1", "ikusei2" };
		sm.strSEName = new[] { "mokumoku", "trash2", "coin1", "get", "sinka1", "sinka2", "souzi1", "souzi2", "souzi3", "souzi4", "souzi5" };
		sm.iMaxLv = 10;
		sm.iNextLvEXP = (int[])NextLvExp.Clone();
		sm.fFoodAppearTime = FoodTime;
		sm.fFoodAppearTimeItem = FeverFoodTime;
		sm.iFoodMaxNum = MaxFood;
		(sm.iFoodNRate, sm.iFoodRRate, sm.iFoodSRRate) = (60, 30, 10);
		(sm.iFoodNRateItem, sm.iFoodRRateItem, sm.iFoodSRRateItem) = (40, 40, 20);
		sm.fFeverTimeMax = 21f;
		sm.iItemPrice = BellPrice;
		sm.iMaxHaveItem = MaxBells;
		sm.iHelpCharaAddExp = HelperExp;
		sm.iShareGetCoinNo = 100;

		GameObject room = ui.bottom;
		sm.goWallTop = Child(room, "WallTop");
		sm.goWallTop.transform.localPosition = new Vector3(0f, 100f, 0f);
		sm.goWallDown = Child(room, "WallDown");
		sm.goWallDown.transform.localPosition = new Vector3(0f, -300f, 0f);

		sm.goFooter_CoinsetBtn = Button(room, "Footer/btn_Coinset", null, "popupSpecialStoryShop", 1);
		sm.goFooter_PointsetBtn = Button(room, "Footer/btn_Pointset", null, "popupSpecialStoryShop", 2);
		Button(ui.top, "btn_Home", null, "CreatePopUp_ComHome");
		Button(ui.top, "btn_PrivacyPolicy", null, "Btn_PrivacyPolicy_Clicked");
		Button(ui.top, "btn_inquiry", null, "btn_inquiry_click");

		sm.goMenubtn_Close = Button(room, "Menu/btn_Menu", null, "setMenu", new[] { "1" });
		GameObject diary = Button(room, "Menu/btn_Diary", null, "ctrlPopUpGallery", true);
		sm.uisMenuBtn_Diary = diary.AddComponent<UISprite>();
		sm.bcMenuBtn_Diary = diary.GetComponent<BoxCollider>();
		sm.twpMenuBtn_Diary = diary.AddComponent<TweenPosition>();
		sm.twpMenuBtn_Diary.enabled = false;
		GameObject bells = Button(room, "Menu/btn_Item", null, "ctrlPopUpItem", true);
		sm.uisMenuBtn_Item = bells.AddComponent<UISprite>();
		sm.bcMenuBtn_Item = bells.GetComponent<BoxCollider>();
		sm.twpMenuBtn_Item = bells.AddComponent<TweenPosition>();
		sm.twpMenuBtn_Item.enabled = false;
		sm.goGalleryNewIcon = Hidden(diary, "New");

		sm.uisExpGauge = Add<UISprite>(ui.top, "Status/ExpGauge");
		sm.twcExpGauge = Add<TweenColor>(ui.top, "Status/ExpGauge");
		sm.twcExpGauge.enabled = false;
		sm.uilExp = Add<UILabel>(ui.top, "Status/Label_Exp");
		sm.uilLV = Add<UILabel>(ui.top, "Status/Label_Lv");
		sm.goMissionObj = Button(ui.top, "Status/Mission", null, "btn_click_CreateMissionDataPopup");
		sm.uilNextMissionPt = Add<UILabel>(sm.goMissionObj, "Label_Point");
		sm.goAddExp = Hidden(ui.top, "Status/AddExp");
		sm.twpAddExp = sm.goAddExp.AddComponent<TweenPosition>();
		sm.twaAddExp = sm.goAddExp.AddComponent<TweenAlpha>();
		sm.twpAddExp.enabled = sm.twaAddExp.enabled = false;
		sm.goAddExpParticle = Hidden(ui.top, "Status/AddExpParticle");
		sm.goAllNoneActive = Hidden(Panel(Blocker(ui.middle, "AllNoneActive"), PopupDepth), "");

		GameObject copies = Child(room, "Copies");
		foreach (string name in new[] { "goCoinParticle", "goTapParticle", "goGetExpParticle", "goAttackParticle", "goAttackParticleMax", "goAttackParticleIdol" })
			Set(sm, name, Hidden(copies, name));
		sm.goAddEXPLabel = ExpLabel(copies, "AddEXPLabel");
		sm.goAddEXPLabel2 = ExpLabel(copies, "AddEXPLabel2");

		Fill(sm, ui.middle, typeof(SM_MyRoomPropaty));
		Fill(sm, ui.middle, typeof(SM_MyRoom));
	}

	/// <summary>The "+EXP" label the manager copies over the cat: its bonus mark shows with the raising power.</summary>
	static GameObject ExpLabel(GameObject parent, string name)
	{
		GameObject go = Hidden(parent, name);
		go.AddComponent<UILabel>();
		Hidden(go, "Bonus");
		return go;
	}

	/// <summary>A popup of the room's: drawn by a popup's panel, above the OverRay the room puts under it.</summary>
	static GameObject RoomPopup(string name) => Panel(new GameObject(name), PopupDepth);

	/// <summary>A button on the prefab's root itself: the collider a tap needs and the BtnMng that sends
	/// the method (with a bool, or nothing) to the scene's manager.</summary>
	static GameObject Tappable(GameObject go, string method, object arg = null)
	{
		go.AddComponent<BoxCollider>();
		BtnMng btn = go.AddComponent<BtnMng>();
		btn.BtnTarget = MyBtnLib.BtnData.EnumBtnTarget.Tag_SceneManager;
		btn.strFuncName = method;
		if (arg is bool b) btn.Argument_Bool = b;
		return go;
	}

	/// <summary>A button (as Build.Button) that may also send a string array.</summary>
	static GameObject Button(GameObject parent, string path, GameObject target, string method, object arg = null)
	{
		if (!(arg is string[] list)) return Build.Button(parent, path, target, method, arg);
		GameObject go = Build.Button(parent, path, target, method);
		go.GetComponent<BtnMng>().Argument_strArr = list;
		return go;
	}

	// ---- the cat, the food, the coins ------------------------------------------------------------

	/// <summary>The cat of a level: CharaCtrl walking it with the tween whose end the inspector gave to
	/// setCharaObjTwpEnd, its picture (the tap that makes it talk, the bob tween), the eating picture,
	/// the speech bubble, the "!" and, at the top level, the aura.</summary>
	static GameObject Chara(int lv)
	{
		GameObject go = new GameObject("Chara" + lv);
		CharaCtrl ctrl = go.AddComponent<CharaCtrl>();
		TweenPosition walk = go.AddComponent<TweenPosition>();
		walk.enabled = false;
		OnFinished(walk, ctrl, "setCharaObjTwpEnd");
		GameObject img = Button(go, "ImgChara", go, "ctrlCharaVoice");
		img.AddComponent<UISprite>().spriteName = "neko" + lv + "_0";
		img.AddComponent<UISpriteAnimation>();
		img.AddComponent<TweenPosition>().enabled = false;
		Hidden(go, "ImgEat");
		Hidden(go, "ImgSerif").AddComponent<UISprite>();
		Hidden(go, "Ex").AddComponent<TweenPosition>().enabled = false;
		if (lv == 10) Child(go, "CFXM3_MagicAura");
		return go;
	}

	/// <summary>A food: its sprite, the collider and BtnMng the room sets to tell it which food was tapped, and FoodCtrl.</summary>
	static GameObject Food(int type)
	{
		GameObject go = new GameObject("Food" + type);
		go.AddComponent<UISprite>().spriteName = "food" + type;
		go.AddComponent<BoxCollider>();
		go.AddComponent<BtnMng>();
		go.AddComponent<FoodCtrl>();
		return go;
	}

	/// <summary>A coin: its sprite, sound and float tween, and the tap that collects it (Money.getMoney).</summary>
	static GameObject Coin()
	{
		GameObject go = new GameObject("Coin");
		go.AddComponent<UISprite>();
		go.AddComponent<UIPlaySound>();
		Money money = go.AddComponent<Money>();
		money.twpObj = go.AddComponent<TweenPosition>();
		money.twpObj.enabled = false;
		Tappable(go, "getMoney").GetComponent<BtnMng>().BtnTarget = MyBtnLib.BtnData.EnumBtnTarget.ThisObject;
		return go;
	}

	// ---- the level-up, its share and the mission notice -----------------------------------------

	/// <summary>The level-up result: the level title, the reward's picture, count and text, and the close
	/// button (shown with the rest after the reveal) that hands back to the room.</summary>
	static GameObject LvUpResult()
	{
		GameObject go = RoomPopup("LvUpResult");
		LvUpResult result = go.AddComponent<LvUpResult>();
		Add<UISprite>(go, "Index");
		result.goLvUP_IndexAnim = Hidden(go, "IndexAnim");
		result.uisIllusionLv = Add<UISprite>(go, "IllusionLv");
		result.goAfterOnObj = Hidden(go, "After");
		result.goPresentObj = Add<UISprite>(result.goAfterOnObj, "Present").gameObject;
		result.uilPresentNum = Add<UILabel>(result.goAfterOnObj, "Label_Num");
		result.uilPresentText = Add<UILabel>(result.goAfterOnObj, "Label_Text");
		Button(result.goAfterOnObj, "Btn_Close", null, "closeLvUpResult");
		return go;
	}

	static GameObject LvUpSNS()
	{
		GameObject go = RoomPopup("LvUpSNS");
		LvUpSNS sns = go.AddComponent<LvUpSNS>();
		sns.uilIndex = Add<UILabel>(go, "Label_Index");
		sns.uilMainText = Add<UILabel>(go, "Label_Main");
		Button(go, "Btn_Share", go, "shareOn");
		Button(go, "Btn_Close", null, "ctrlPopUpLvUpSNS", false);
		return go;
	}

	static GameObject SharePresentGet()
	{
		GameObject go = RoomPopup("SharePresentGet");
		SharePresentGet get = go.AddComponent<SharePresentGet>();
		get.uilIndex = Add<UILabel>(go, "Label_Index");
		get.uilMainText = Add<UILabel>(go, "Label_Main");
		Button(go, "Btn_Close", null, "ctrlPopUpSharePresentGet", false);
		return go;
	}

	static GameObject MissionLvArrival()
	{
		GameObject go = RoomPopup("MissionLvArrival");
		MissionLvArrival notice = go.AddComponent<MissionLvArrival>();
		notice.uilIndex = Add<UILabel>(go, "Label_Index");
		notice.uilMainText = Add<UILabel>(go, "Label_Main");
		Button(go, "Btn_Close", null, "ctrlPopUpMissionLvArrival", false);
		Button(go, "Btn_Next", null, "btn_click_NextMissionStart");
		return go;
	}

	// ---- the present box and the fever -----------------------------------------------------------

	/// <summary>The present box: the tap that asks for the video, and the tween that takes it away.</summary>
	static GameObject MovieADBox()
	{
		GameObject go = new GameObject("MovieADBox");
		go.AddComponent<UISprite>();
		go.AddComponent<TweenPosition>().enabled = false;
		Tappable(go, "ctrlPopUpMovieADConfirm", true);
		return go;
	}

	/// <summary>"Watch the video?": its texts, yes (play it) and no.</summary>
	static GameObject MoviADConfirm()
	{
		GameObject go = RoomPopup("MoviADConfirm");
		MovieADConfirm confirm = go.AddComponent<MovieADConfirm>();
		confirm.uilIndex = Add<UILabel>(go, "Label_Index");
		confirm.uilMainText = Add<UILabel>(go, "Label_Main");
		Button(go, "Btn_Yes", null, "ShowMovieAds");
		Button(go, "Btn_No", null, "ctrlPopUpMovieADConfirm", false);
		return go;
	}

	// ---- the first-visit help --------------------------------------------------------------------

	/// <summary>The help pages: the page picture, back and next (MyRoomHelpCtrl sets their pages), and close.</summary>
	static GameObject HelpPanel()
	{
		GameObject go = RoomPopup("HelpPanel");
		MyRoomHelpCtrl help = go.AddComponent<MyRoomHelpCtrl>();
		help.uisImg = Add<UISprite>(go, "Img");
		help.goBtn_Back = Button(go, "Btn_Back", go, "ctrlChangeImg", 1);
		help.goBtn_Back.AddComponent<UISprite>();
		help.goBtn_Next = Button(go, "Btn_Next", go, "ctrlChangeImg", 2);
		help.goBtn_Next.AddComponent<UISprite>();
		Button(go, "Btn_Close", null, "closePopUp", new[] { "Help" });
		return go;
	}

	// ---- the bells and the helper ----------------------------------------------------------------

	/// <summary>The bell shop: the first page (buy, use, bells held), the buy page (count, price, plus,
	/// minus, buy, the paid shop), the bought page, and the close button right under the shop.</summary>
	static GameObject ItemShop()
	{
		GameObject go = RoomPopup("ItemShop");
		MyRoomItemShop shop = go.AddComponent<MyRoomItemShop>();
		shop.goBtn_Close = Button(go, "Btn_Close", null, "ctrlPopUpItem", false);
		shop.goUI_Defo = Child(go, "UI_Defo");
		shop.goUI_Buy = Hidden(go, "UI_Buy");
		shop.goUI_BuyComp = Hidden(go, "UI_BuyComp");
		shop.goPayedShopBtn = Button(go, "Btn_PayedShop", go, "popupShop");

		GameObject preBuy = Button(shop.goUI_Defo, "Btn_PreBuy", go, "ctrlShopUI", 2);
		shop.uisBtn_PreBuy = preBuy.AddComponent<UISprite>();
		shop.bcBtn_PreBuy = preBuy.GetComponent<BoxCollider>();
		shop.uilItemBuy = Add<UILabel>(preBuy, "Label");
		GameObject use = Button(shop.goUI_Defo, "Btn_Use", go, "itemUse");
		shop.uisBtn_Use = use.AddComponent<UISprite>();
		shop.bcBtn_Use = use.GetComponent<BoxCollider>();
		shop.uilItemUse = Add<UILabel>(use, "Label");
		shop.uilItemHaveNo = Add<UILabel>(shop.goUI_Defo, "Label_HaveNo");

		GameObject plus = Button(shop.goUI_Buy, "Btn_Plus", go, "ctrlBuyItemNoBtn", "Plus");
		shop.uisBtn_Plus = plus.AddComponent<UISprite>();
		shop.bcBtn_Plus = plus.GetComponent<BoxCollider>();
		GameObject minus = Button(shop.goUI_Buy, "Btn_Minus", go, "ctrlBuyItemNoBtn", "Minus");
		shop.uisBtn_Minus = minus.AddComponent<UISprite>();
		shop.bcBtn_Minus = minus.GetComponent<BoxCollider>();
		GameObject buy = Button(shop.goUI_Buy, "Btn_Buy", go, "buyItem");
		shop.uisBtn_Buy = buy.AddComponent<UISprite>();
		shop.bcBtn_Buy = buy.GetComponent<BoxCollider>();
		shop.uilBtn_Buy = Add<UILabel>(buy, "Label");
		shop.uilItemBuyNo = Add<UILabel>(shop.goUI_Buy, "Label_BuyNo");
		shop.uilItemBuyNoChoice = Add<UILabel>(shop.goUI_Buy, "Label_Choice");
		shop.uilPrice = Add<UILabel>(shop.goUI_Buy, "Label_Price");
		shop.uilHaveCoinNo = Add<UILabel>(shop.goUI_Buy, "Label_HaveCoin");
		shop.uilBuyComp = Add<UILabel>(shop.goUI_BuyComp, "Label");
		Fill(shop, go);
		return go;
	}

	/// <summary>The bell's start: the ring that grows and the bell that flies off.</summary>
	static GameObject ItemStartEffect()
	{
		GameObject go = new GameObject("ItemStartEffect");
		foreach (string name in new[] { "Circle", "Bellwid" })
		{
			GameObject part = Child(go, name);
			part.AddComponent<TweenScale>().enabled = false;
			part.AddComponent<TweenAlpha>().enabled = false;
		}
		go.transform.Find("Circle").gameObject.SetActive(false);
		return go;
	}

	/// <summary>The cut-in prefab as SM_MyRoom loads it ("MyRoom/CutIn/CutIn_n"): a panel whose alpha tween
	/// (off until the drift ends) fades it out, and under it the CutInCtrl with the character and background
	/// tweens, the shadow, the sparkles and the line shown in the second phase.</summary>
	public static GameObject CutInPrefab()
	{
		var go = new GameObject("CutIn_1", typeof(UIPanel));
		TweenAlpha fade = go.AddComponent<TweenAlpha>();
		fade.from = 1f;
		fade.to = 0f;
		fade.duration = 0.5f;
		fade.enabled = false;
		GameObject ctrlGo = Child(go, "CutIn");
		CutInCtrl ctrl = ctrlGo.AddComponent<CutInCtrl>();
		ctrl.twaParrent = fade;
		ctrl.fCharaImgYpos = -40f;
		ctrl.twpCharaObj = Child(ctrlGo, "Chara").AddComponent<TweenPosition>();
		ctrl.twpBgObj = Child(ctrlGo, "Bg").AddComponent<TweenPosition>();
		ctrl.twpBgObj.transform.localPosition = new Vector3(-838f, 0f, 0f);	// off screen, where its tween starts
		ctrl.goShadow = Hidden(ctrlGo, "Shadow");
		ctrl.goParticleKira = Hidden(ctrlGo, "Particle_Kira");
		ctrl.goSerif = Hidden(ctrlGo, "Serif");
		return go;
	}

	/// <summary>The helper's cut-in (CutInPrefab), with the tween ends its inspector gave to
	/// CutInCtrl: the first legs start the second phase, the fade's end closes it.</summary>
	static GameObject CutIn()
	{
		GameObject go = CutInPrefab();
		CutInCtrl ctrl = go.GetComponentInChildren<CutInCtrl>();
		OnFinished(ctrl.twpCharaObj, ctrl, "moveSecond");
		OnFinished(ctrl.twpBgObj, ctrl, "moveBgSecond");
		OnFinished(ctrl.twaParrent, ctrl, "destroyObj");
		return go;
	}

	/// <summary>The helper walking by: CharaHelpCtrl with its walk tween (the first leg's end goes to
	/// setSecondMoveEnd), its picture and the sparkles.</summary>
	static GameObject HelpChara()
	{
		GameObject go = new GameObject("HelpChara");
		TweenPosition walk = go.AddComponent<TweenPosition>();
		walk.enabled = false;
		CharaHelpCtrl help = go.AddComponent<CharaHelpCtrl>();
		help.twpObj = walk;
		OnFinished(walk, help, "setSecondMoveEnd");
		help.goImgChara = Child(go, "ImgChara");
		help.uisCharaImg = help.goImgChara.AddComponent<UISprite>();
		help.uisaCharaImg = help.goImgChara.AddComponent<UISpriteAnimation>();
		help.psRingKira = Add<ParticleSystem>(go, "Particle_RingKira");
		Child(go, "Particle_RingKira2");
		return go;
	}

	// ---- the diary -------------------------------------------------------------------------------

	/// <summary>The diary: the title, two tabs (the ten cats, the four helpers) with their icons and
	/// "new" marks, the detail page (picture, level, text, voice button) and close.</summary>
	static GameObject Gallery()
	{
		GameObject go = RoomPopup("Gallery");
		MyRoomGallery gallery = go.AddComponent<MyRoomGallery>();
		gallery.uilIndex = Add<UILabel>(go, "Label_Index");
		gallery.goCloseBtn = Button(go, "Btn_Close", null, "ctrlPopUpGallery", false);
		gallery.goDefoUI = Child(go, "Defo");
		gallery.goDetailUI = Hidden(go, "Detail");
		gallery.goTab1 = Child(gallery.goDefoUI, "Tab1");
		gallery.goTab2 = Hidden(gallery.goDefoUI, "Tab2");
		gallery.goScrollBar = Child(gallery.goDefoUI, "ScrollBar");
		gallery.uiscrlVScrollObj = gallery.goTab1.AddComponent<UIScrollView>();
		gallery.goBtnTab1 = Button(gallery.goDefoUI, "Btn_Tab1", go, "ctrlTab", 1);
		gallery.uisBtnTab1 = gallery.goBtnTab1.AddComponent<UISprite>();
		gallery.goBtnTab2 = Button(gallery.goDefoUI, "Btn_Tab2", go, "ctrlTab", 2);
		gallery.uisBtnTab2 = gallery.goBtnTab2.AddComponent<UISprite>();
		gallery.goNewIconTab = new[] { Child(gallery.goBtnTab1, "New"), Child(gallery.goBtnTab2, "New") };
		gallery.twpTab1New = gallery.goNewIconTab[0].AddComponent<TweenPosition>();
		gallery.twpTab2New = gallery.goNewIconTab[1].AddComponent<TweenPosition>();

		gallery.uisCharaIcon = new UISprite[10];
		gallery.bcCharaIcon = new BoxCollider[10];
		gallery.goNewIconMain = new GameObject[9];
		for (int i = 0; i < 10; i++)
		{
			GameObject icon = Button(gallery.goTab1, "Icon" + (i + 1), go, "ctrlDefoToDetail", new[] { "2", (i + 1).ToString() });
			gallery.uisCharaIcon[i] = icon.AddComponent<UISprite>();
			gallery.uisCharaIcon[i].spriteName = i == 0 ? "diary_neko1_0" : "diary_lock";
			gallery.bcCharaIcon[i] = icon.GetComponent<BoxCollider>();
			gallery.bcCharaIcon[i].enabled = i == 0;
			if (i > 0) gallery.goNewIconMain[i - 1] = Hidden(icon, "New");
		}
		gallery.uisHelpCharaIcon = new UISprite[4];
		gallery.bcHelpCharaIcon = new BoxCollider[4];
		gallery.goNewIconHelp = new GameObject[4];
		for (int i = 0; i < 4; i++)
		{
			GameObject icon = Button(gallery.goTab2, "Icon" + (i + 1), go, "ctrlHelpDefoToDetail", new[] { "2", (i + 1).ToString() });
			gallery.uisHelpCharaIcon[i] = icon.AddComponent<UISprite>();
			gallery.uisHelpCharaIcon[i].spriteName = "diary_lock";
			gallery.bcHelpCharaIcon[i] = icon.GetComponent<BoxCollider>();
			gallery.bcHelpCharaIcon[i].enabled = false;
			gallery.goNewIconHelp[i] = Hidden(icon, "New");
		}

		GameObject detail = gallery.goDetailUI;
		gallery.uisDetailCharaImg = Add<UISprite>(detail, "CharaImg");
		gallery.uisaDetailCharaImg = Add<UISpriteAnimation>(detail, "CharaImg");
		gallery.goLvIcon = Child(detail, "LvIcon");
		gallery.uisLvIcon = gallery.goLvIcon.AddComponent<UISprite>();
		gallery.uilCharaDetailInfo = Add<UILabel>(detail, "Label_Info");
		gallery.goVoiceBtn = Button(detail, "Btn_Voice", go, "playCharaVoice", "1");
		gallery.uisVoiceBtn = gallery.goVoiceBtn.AddComponent<UISprite>();
		gallery.bcVoiceBtn = gallery.goVoiceBtn.GetComponent<BoxCollider>();
		gallery.uiatDetailCharaImg = new UIAtlas[10];
		for (int i = 0; i < 10; i++) gallery.uiatDetailCharaImg[i] = Add<UIAtlas>(go, "Atlases/neko" + (i + 1));
		gallery.uiatDetailHelpCharaImg = Add<UIAtlas>(go, "Atlases/help");
		return go;
	}

	// ---- what the prefabs' inspectors held --------------------------------------------------------

	/// <summary>The tween's end call as its inspector held it: the target's method, kept in the copies.</summary>
	static void OnFinished(UITweener tween, MonoBehaviour target, string method) => tween.onFinished.Add(new EventDelegate(target, method));
}
