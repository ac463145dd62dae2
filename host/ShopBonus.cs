/*
 * What home held for the shop, gacha, bonus, present and early-clear jobs (the calendars' and the
 * banner's prefabs, the gacha view and its button, the MyRoom food marks, the banner's and the ads
 * bonus's taps, the early-clear panel with its chapter icons), and the popups and prefabs those jobs
 * load (the paid shop and its confirmation, the gacha's views and notes, the login, ads and new-year
 * calendars, the present box, the stage-clear share, the early-clear popups), at their Resources paths.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using static Build;

public static partial class SceneTable
{
	// ---- the home's parts for these jobs ---------------------------------------------------

	/// <summary>What the home held for these jobs: the calendars' and the banner's prefabs, the gacha
	/// view and its button, the MyRoom food marks, the banner's and the ads bonus's taps, and the
	/// early-clear panel with its chapter icons.</summary>
	static void HomeParts(SM_Home sm)
	{
		GameObject middle = sm.goMiddleObj;
		sm.LoginBonusPrefabsRef = Resources.Load<GameObject>("Host/LoginBonus");
		sm.AdsLoginBonusPrefabsRef = Resources.Load<GameObject>("Host/AdsLoginBonus");
		sm.ShogatsuBonusPrefabsRef = Resources.Load<GameObject>("Host/ShogatsuBonus");
		Set(sm, "go_myroom_max", new[] { Child(middle, "myroom_max/On"), Child(middle, "myroom_max/Off") });
		Button(sm.goShogatsuBonusBanner.transform.parent.gameObject, sm.goShogatsuBonusBanner.name, sm.gameObject, "SetupShogatsuBonus");
		sm.goBottomObj.transform.Find("Footer/buttonLeft/button_bonus").gameObject.AddComponent<BoxCollider>();

		GachaViewController gacha = Add<GachaViewController>(Panel(Blocker(middle, "GachaView"), PopupDepth), "");
		gacha.oKatenTexture = Add<UITexture>(gacha.gameObject, "Katen").gameObject;
		gacha.GachaMainViewPrefabsRef = Resources.Load<GameObject>("Host/GachaMainView");
		gacha.GachaResultViewPrefabsRef = Resources.Load<GameObject>("Host/GachaResultView");
		gacha.gameObject.SetActive(false);
		sm.oGachaView = gacha.gameObject;
		Button(middle, "HomeAnimatio_UI/ButtonS_1/button_gacha", null, "ButtonGachaClicked");

		EarlyClearBonus early = Add<EarlyClearBonus>(middle, "EarlyClearBonus");
		early.uil_NowStage = Add<UILabel>(early.gameObject, "Label_NowStage");
		early.uil_TimeLimit = Add<UILabel>(early.gameObject, "Label_TimeLimit");
		Button(early.gameObject, "Btn_Status", early.gameObject, "click_CreatePopUp_EarlyClear", 0);
		EarlyClearIconList icons = Add<EarlyClearIconList>(middle, "EarlyClearIconList");
		var goIcons = new GameObject[8];
		for (int i = 0; i < goIcons.Length; i++)
		{
			goIcons[i] = Add<UISprite>(icons.gameObject, "Icon" + i).gameObject;
			goIcons[i].AddComponent<TweenAlpha>().enabled = false;
			Hidden(goIcons[i], "earlycrear_crear");
		}
		Set(icons, "EarlyCleaIcon", goIcons);
	}
}

public static partial class Prefabs
{
	/// <summary>The shop's, gacha's, bonuses', present box's and early-clear popups and prefabs.</summary>
	public static void RegisterShopBonus()
	{
		Resources.RegisterPrefab("PopUpView/PopUp_PaidShop", PopUp_PaidShop);
		Resources.RegisterPrefab("PopUpView/PopUp_ShopConfirm", PopUp_ShopConfirm);
		Resources.RegisterPrefab("Host/ShopCell", ShopCell);
		Resources.RegisterPrefab("Host/GachaMainView", GachaMainView);
		Resources.RegisterPrefab("Host/GachaResultView", GachaResultView);
		Resources.RegisterPrefab("PopUpView/PopUp_Info01", () => Popup<PopUp_Info01>(new[] { "PopUp_Info01" }, "Label/confirm_Title", "Label/confirm_Info", "Btn_Close:Btn_Close_Click"));
		Resources.RegisterPrefab("PopUpView/PopUp_Info02", () =>
		{
			GameObject go = Popup<PopUp_Info02>(new[] { "PopUp_Info02" }, "Label/confirm_Title", "Label/confirm_Info", "Btn_Close:Btn_Close_Click");
			var odds = new UILabel[5];
			for (int i = 0; i < odds.Length; i++) odds[i] = Add<UILabel>(go, "PopUpBase/Odds/Label" + i);
			go.GetComponent<PopUp_Info02>().oArrayLabel = odds;
			return go;
		});
		Resources.RegisterPrefab("PopUpView/PopUp_GachaRefresh", () =>
			Popup<PopUp_GachaRefresh>(new[] { "PopUp_GachaRefresh" }, "Label/confirm_Title", "Label/confirm_Info", "Btn_Yes:Btn_Yes_Click"));
		Resources.RegisterPrefab("Host/LoginBonusCell", () => BonusCell("LoginBonusCell"));
		Resources.RegisterPrefab("Host/ShogatsuBonusCell", () => BonusCell("ShogatsuBonusCell"));
		Resources.RegisterPrefab("Host/LoginBonus", LoginBonus);
		Resources.RegisterPrefab("Host/AdsLoginBonus", AdsLoginBonus);
		Resources.RegisterPrefab("Host/ShogatsuBonus", ShogatsuBonus);
		Resources.RegisterPrefab("PopUpView/PopUp_Present", PopUp_Present);
		Resources.RegisterPrefab("PopUpView/PopUp_StageCompSNSshare", () =>
		{
			GameObject go = Popup<PopUp_StageCompSNSshare>(new[] { "PopUp_StageCompSNSshare" }, "Common/confirm_Title", "Common/confirm_Info", "Common/confirm_Comp",
				"Common/Btn_Share:Btn_Share_Click", "Btn_Close:Btn_Close_Click");
			Set(go.GetComponent<PopUp_StageCompSNSshare>(), "GC_ShareMissionController", go.AddComponent<ShareMissionController>());
			return go;
		});
		Resources.RegisterPrefab("PopUpView/PopUp_EarlyClear", () => EarlyClear<PopUp_EarlyClear>("PopUp_EarlyClear"));
		Resources.RegisterPrefab("PopUpView/PopUp_EarlyClear_StageStart", () => EarlyClear<PopUp_EarlyClear_StageStart>("PopUp_EarlyClear"));
		Resources.RegisterPrefab("PopUpView/PopUp_EarlyClearMini", PopUp_EarlyClearMini);
	}

	// ---- the paid shop ---------------------------------------------------------------------

	/// <summary>The shop: its base (which scales in), the close button, the loading view, and the
	/// view with the ticket, coin and other tabs, each list in a scroll view, and the cell prefabs.</summary>
	static GameObject PopUp_PaidShop()
	{
		GameObject go = Panel(new GameObject("PopUp_PaidShop"), PopupDepth);
		Blocker(go, "BackOverRay");
		PopUp_PaidShop shop = go.AddComponent<PopUp_PaidShop>();
		shop.mPopUpBase = Child(go, "PopUpBase");
		TweenScale tween = shop.mPopUpBase.AddComponent<TweenScale>();
		tween.to = Vector3.one;
		tween.duration = 0.3f;
		tween.enabled = false;
		shop.oCloseButton = Button(shop.mPopUpBase, "Btn_Close", go, "Btn_Close_Click");
		shop.mLoadingView = Hidden(go, "LoadingView");
		ShopViewController view = Add<ShopViewController>(shop.mPopUpBase, "ShopView");
		// The tabs: toggles of one group, each with the collider a tap needs, showing its own list (its toggled
		// object); the ticket tab starts chosen, as the shop's code sets its choice only after the toggles start.
		UIToggle Tab(string name, string list)
		{
			UIToggle tab = Add<UIToggle>(Button(view.gameObject, name), "");
			tab.group = 1;
			tab.gameObject.AddComponent<UIToggledObjects>().activate.Add(Child(view.gameObject, list));
			return tab;
		}
		view.oToggleTicket = Tab("Tab_Ticket", "Ticket");
		view.oToggleTicket.startsActive = true;
		view.oToggleCoin = Tab("Tab_Coin", "Coin");
		view.oToggleOther = Tab("Tab_Other", "Other");
		UIGrid List(string path)
		{
			UIGrid grid = Add<UIGrid>(view.gameObject, path);
			grid.transform.parent.gameObject.AddComponent<UIScrollView>();
			return grid;
		}
		view.oGridTicket = List("Ticket/Scroll/Grid");
		view.oGridCoin = List("Coin/Scroll/Grid");
		view.oTableOther = List("Other/Scroll/Grid");
		view.oCellPrefabsRef = view.oCellOtherPrefabsRef = Resources.Load<GameObject>("Host/ShopCell");
		shop.oShopViewController = view;
		return go;
	}

	/// <summary>A row of the shop: title, detail, price and sale-limit labels, the icon and type badge,
	/// the special-story help button (hidden until the row shows it), the buy button, the sold-out mark and the two backgrounds.</summary>
	static GameObject ShopCell()
	{
		GameObject go = new GameObject("ShopCell");
		ShopCellViewController cell = go.AddComponent<ShopCellViewController>();
		cell.oLabel_Title = Add<UILabel>(go, "Label_Title");
		cell.oLabel_Detail = Add<UILabel>(go, "Label_Detail");
		cell.oLabel_Price = Add<UILabel>(go, "ButtonBuy/Label_Price");
		cell.oLabel_Timer = Add<UILabel>(go, "Label_Timer");
		cell.oSpriteIcon = Add<UISprite>(go, "Icon");
		cell.oSpriteType = Add<UISprite>(go, "Type");
		cell.oButtonHelper = Add<UISprite>(Hidden(go, "Helper"), "Button_Helper");
		cell.oButtonHelper.gameObject.AddComponent<BoxCollider>();
		cell.oButtonSoldOut = Add<UISprite>(go, "SoldOut");
		cell.oButtonSoldOut.gameObject.SetActive(false);
		Button(go, "ButtonBuy");
		cell.oBackgroundNormal = Child(go, "BG_Normal");
		cell.oBackgroundSpecial = Child(go, "BG_Special");
		return go;
	}

	/// <summary>The terms the shop asks to accept once: their words, the check box (its onChange as the inspector
	/// set it), the yes button whose colour it fades, and the close button.</summary>
	static GameObject PopUp_ShopConfirm()
	{
		GameObject go = Panel(new GameObject("PopUp_ShopConfirm"), PopupDepth);
		Blocker(go, "BackOverRay");
		PopUp_ShopConfirm confirm = go.AddComponent<PopUp_ShopConfirm>();
		GameObject popupBase = Child(go, "PopUpBase");
		TweenScale tween = popupBase.AddComponent<TweenScale>();
		tween.to = Vector3.one;
		tween.duration = 0.3f;
		tween.enabled = false;
		Add<UILabel>(popupBase, "Label_Title").text = "ご購入の前に";
		Add<UILabel>(popupBase, "Label_Info").text = "購入した商品は返品・返金できません。\n内容に同意のうえ、チェックを入れてお進みください。";
		GameObject check = Button(popupBase, "CheckBox");
		Add<UILabel>(check, "Label").text = "同意する";
		check.AddComponent<UIToggle>();
		check.AddComponent<InspectorOnChange>().Call(confirm, "CheckBoxChangeValue");
		confirm.mSpriteYESColor = Button(popupBase, "Btn_Yes", go, "Btn_Yes_Click").AddComponent<AnimatedColor>();
		Button(popupBase, "Btn_Close", go, "Btn_Close_Click");
		return go;
	}

	// ---- the gacha -------------------------------------------------------------------------

	/// <summary>The gacha machine: the box that shakes, the ball that drops, the play button with its
	/// "more" badge, the AM/PM sign and the next-time sign, and the odds and close buttons.</summary>
	static GameObject GachaMainView()
	{
		GameObject go = new GameObject("GachaMainView");
		GachaMainViewController main = go.AddComponent<GachaMainViewController>();
		main.oViewBox = Child(go, "ViewBox");
		main.oBall = Add<UISprite>(main.oViewBox, "Ball").gameObject;
		TweenPosition drop = main.oBall.AddComponent<TweenPosition>();
		drop.to = new Vector3(0f, -200f, 0f);
		drop.duration = 0.5f;
		drop.enabled = false;
		main.oPopupViewAds = Hidden(go, "PopupViewAds");
		GameObject play = Button(go, "Button_Play", go, "ButtonPlayClicked");
		play.AddComponent<UISprite>();
		main.oOneMoreTimeSprite = Add<UISprite>(play, "OneMore");
		main.oSpriteAMPM = Add<UISprite>(go, "AMPM");
		Add<UISprite>(go, "Button_NextTime");
		Button(go, "Button_Info01", go, "ButtonInfo", 1);
		Button(go, "Button_Info02", go, "ButtonInfo", 2);
		Button(go, "Button_Close", go, "ButtonClose");
		return go;
	}

	/// <summary>A draw's result: the big ball that drops, the dot that opens the result popup, the
	/// prize's icon, amount and text, and the close and watch-a-video buttons.</summary>
	static GameObject GachaResultView()
	{
		GameObject go = new GameObject("GachaResultView");
		GachaResultViewController result = go.AddComponent<GachaResultViewController>();
		result.oBigBall = Add<UISprite>(go, "BigBall").gameObject;
		TweenPosition drop = result.oBigBall.AddComponent<TweenPosition>();
		drop.to = new Vector3(0f, -200f, 0f);
		drop.duration = 0.5f;
		drop.enabled = false;
		result.oDot = Add<UISprite>(go, "Dot").gameObject;
		result.oDot.SetActive(false);
		result.oPopupResult = Child(go, "PopupResult");
		result.oSpriteIcon = Add<UISprite>(result.oPopupResult, "Icon");
		result.oLabelValue = Add<UILabel>(result.oPopupResult, "Label_Value");
		result.oLabelText = Add<UILabel>(result.oPopupResult, "Label_Text");
		result.oButtonWatchAds = Button(result.oPopupResult, "Button_WatchAds", go, "ButtonViewAds");
		Add<UISprite>(result.oButtonWatchAds, "Sprite").gameObject.SetActive(false);
		Button(result.oPopupResult, "Button_Close", go, "ButtonCloseClicked");
		result.oPopupResult.SetActive(false);
		return go;
	}

	// ---- the calendars and the banner ------------------------------------------------------

	/// <summary>A calendar day: day and amount labels (shown as the reward needs) and the stamp.</summary>
	static GameObject BonusCell(string name)
	{
		GameObject go = new GameObject(name);
		Add<UILabel>(go, "Label_Day");
		foreach (string label in new[] { "Label", "Label_Left", "Label_Right" }) Add<UILabel>(go, label).gameObject.SetActive(false);
		Add<UISprite>(go, "Sprite_Get/Sprite");
		Child(go, "Sprite_Get").SetActive(false);
		return go;
	}

	/// <summary>A view that scales in, its OK/close buttons and seven day sprites.</summary>
	static List<UISprite> Calendar(GameObject view, params string[] buttons)
	{
		TweenScale tween = view.AddComponent<TweenScale>();
		tween.to = Vector3.one;
		tween.duration = 0.3f;
		tween.enabled = false;
		foreach (string button in buttons) Button(view, button);
		var days = new List<UISprite>();
		for (int i = 1; i <= 7; i++) days.Add(Add<UISprite>(view, "Days/Day" + i));
		return days;
	}

	/// <summary>A result view that scales in, with the prize icon and text and the given button.</summary>
	static GameObject Result(GameObject go, string button, out UISprite icon, out UILabel detail)
	{
		GameObject result = Child(go, "Result");
		TweenScale tween = result.AddComponent<TweenScale>();
		tween.to = Vector3.one;
		tween.duration = 0.3f;
		tween.enabled = false;
		Add<UILabel>(result, "Sprite_BG/Container/Label_Title");
		icon = Add<UISprite>(result, "Sprite_BG/Icon");
		detail = Add<UILabel>(result, "Sprite_BG/Label_Detail");
		Button(result, button);
		result.SetActive(false);
		return result;
	}

	/// <summary>The daily login and campaign calendar: the login and campaign boards (hidden until
	/// one is shown) and the result.</summary>
	static GameObject LoginBonus()
	{
		GameObject go = Panel(new GameObject("LoginBonus"), PopupDepth);
		Blocker(go, "BackOverRay");
		LoginViewController login = go.AddComponent<LoginViewController>();
		login.oMainView = Child(go, "Main");
		login.oListButtonLoginBonus = Calendar(Hidden(login.oMainView, "Sprite_BG_Login"), "Button_OK");
		login.oListButtonCampaign = Calendar(Hidden(login.oMainView, "Sprite_BG_Campaign"), "Button_OK");
		Add<UILabel>(login.oMainView, "Sprite_BG_Login/Label_Title");
		Add<UILabel>(login.oMainView, "Sprite_BG_Campaign/Label_Title");
		login.oResultView = Result(go, "Button_OK", out login.Result_Icon, out login.oLabelResultDetail);
		login.oLoginBonusCellPrefabsRef = Resources.Load<GameObject>("Host/LoginBonusCell");
		return go;
	}

	/// <summary>The video login bonus: its board (the video and OK buttons, the done label) and the result.</summary>
	static GameObject AdsLoginBonus()
	{
		GameObject go = Panel(new GameObject("AdsLoginBonus"), PopupDepth);
		Blocker(go, "BackOverRay");
		AdsLoginViewController ads = go.AddComponent<AdsLoginViewController>();
		ads.oMainView = Child(go, "Main");
		GameObject board = Hidden(ads.oMainView, "Sprite_BG_AdsLogin");
		ads.oListButtonAdsLoginBonus = Calendar(board, "Button_OK", "Button_Ads");
		Hidden(board, "Label_Completed");
		TweenScale tween = ads.oMainView.AddComponent<TweenScale>();
		tween.to = Vector3.one;
		tween.duration = 0.3f;
		tween.enabled = false;
		ads.oResultView = Result(go, "Button_OK", out ads.Result_Icon, out ads.oLabelResultDetail);
		ads.oLoginBonusCellPrefabsRef = Resources.Load<GameObject>("Host/LoginBonusCell");
		return go;
	}

	/// <summary>The seasonal banner's popup: the get button, the done button, the close button and the result.</summary>
	static GameObject ShogatsuBonus()
	{
		GameObject go = new GameObject("ShogatsuBonus");
		CampaignViewController campaign = go.AddComponent<CampaignViewController>();
		campaign.oMainView = Child(go, "Main");
		TweenScale tween = campaign.oMainView.AddComponent<TweenScale>();
		tween.to = Vector3.one;
		tween.duration = 0.3f;
		tween.enabled = false;
		GameObject board = Hidden(campaign.oMainView, "Sprite_BG");
		foreach (string button in new[] { "Button", "Button_NoTap", "Button_Close" }) Button(board, button);
		campaign.oResultView = Result(go, "Button_Close", out campaign.Result_Icon, out campaign.oLabelResultDetail);
		campaign.oShogatsuBonusCellPrefabsRef = Resources.Load<GameObject>("Host/ShogatsuBonusCell");
		return go;
	}

	// ---- the presents ----------------------------------------------------------------------

	/// <summary>The presents: the follow, share and campaign buttons with their done marks, the
	/// confirm view (its button sends the chosen mission's number), the result view, and the
	/// mission keeper beside it.</summary>
	static GameObject PopUp_Present()
	{
		GameObject go = Popup<PopUp_Present>(new[] { "PopUp_Present" }, "Label/confirm_Title", "MainView/ButtonFollow/Label", "MainView/ButtonShare/Label",
			"ConfirmInfo/Label", "ConfirmInfo/ButtonConfirm/Label", "Result/LabelResult",
			"MainView/ButtonFollow:Button_Follow_Clicked", "MainView/ButtonShare:Button_Share_Clicked", "MainView/ButtonCampaign:Button_Campaign_Clicked",
			"ConfirmInfo/ButtonConfirm:Button_Comfirm_Clicked:0", "Btn_Close:Btn_Close_Click");
		go.AddComponent<GiftControl>();
		PopUp_Present present = go.GetComponent<PopUp_Present>();
		GameObject popupBase = Child(go, "PopUpBase");
		present.mMainView = Child(popupBase, "MainView");
		foreach (string button in new[] { "ButtonFollow", "ButtonShare", "ButtonCampaign" }) present.mMainView.transform.Find(button).gameObject.AddComponent<UISprite>();
		foreach (string mark in new[] { "Sprite_FollowMark", "Sprite_ShareMark", "Sprite_CampaignMark" }) Hidden(present.mMainView, mark);
		present.mConfirmView = Child(popupBase, "ConfirmInfo");
		present.mConfirmView.SetActive(false);
		present.mResultView = Child(popupBase, "Result");
		Add<UISprite>(present.mResultView, "Item");
		present.mResultView.SetActive(false);
		return go;
	}

	// ---- the early-clear challenge ---------------------------------------------------------

	/// <summary>The early-clear popup (or its stage-start form): the status, list and help pages, and
	/// the buttons that turn them; Yes stands on the status page, the one its callers open (the help
	/// and list pages are left by their Close).</summary>
	static GameObject EarlyClear<T>(string table) where T : PopUp_EarlyClear
	{
		var parts = new List<string> { "Label/confirm_Title", "StatusBase/confirm_Info", "StatusBase/EarlyClear/Status_StageData1",
			"StatusBase/EarlyClear/Label_TimeLimit", "StatusBase/EarlyClear/Status_StageData2", "StatusBase/EarlyClear/ClearList_Bonus",
			"HelpBase/confirm_Info", "HelpBase/confirm_Info2", "HelpBase/still/Title/Label_Title", "HelpBase/still/Label_Info",
			"HelpBase/Gallery/Title/Label_Title", "HelpBase/Gallery/Label_Info",
			"Btn_ClearList:Btn_Click_ClearListInit", "Btn_Help:Btn_Click_HelpInit", "StatusBase/Btn_Yes:Btn_Yes_Click", "Btn_Close:Btn_Close_Click" };
		for (int i = 1; i <= 8; i++) parts.Add("ClearListBase/EarlyClearLabelList/ClearList_Bonus_" + i.ToString("00"));
		GameObject go = Popup<T>(new[] { table }, parts.ToArray());
		Set(go.GetComponent<T>(), "BaseList", new[] { "StatusBase", "ClearListBase", "HelpBase" }.Select(b => Child(go, "PopUpBase/" + b)).ToArray());
		return go;
	}

	/// <summary>The small early-clear popup: the bonus page (still and one or two profile pictures),
	/// the skip-the-chapter page (with the next button, as only its caller listens to it) and the received
	/// page, the effect, and the close button.</summary>
	static GameObject PopUp_EarlyClearMini()
	{
		GameObject go = Popup<PopUp_EarlyClearMini>(new[] { "PopUp_EarlyClearMini" }, "Label/confirm_Title", "Info01/Label_Bonus1", "Info01/Label_Bonus2",
			"Info02/Label_Info", "Info04/Label_Info", "Info02/Btn_Next:Btn_NextStage", "Btn_Close:Btn_Close_Click");
		PopUp_EarlyClearMini mini = go.GetComponent<PopUp_EarlyClearMini>();
		GameObject popupBase = Child(go, "PopUpBase");
		Child(popupBase, "Effect");
		Add<UITexture>(popupBase, "Info01/Still_earlystill");
		Add<UITexture>(popupBase, "Info01/Profile1/profile1");
		Add<UITexture>(popupBase, "Info01/Profile2/profile1");
		Add<UITexture>(popupBase, "Info01/Profile2/profile2");
		Set(mini, "profile1Base1", Child(popupBase, "Info01/Profile1"));
		Set(mini, "profile1Base2", Child(popupBase, "Info01/Profile2"));
		Set(mini, "BaseList", new[] { Child(popupBase, "Info01"), Child(popupBase, "Info02"), Child(popupBase, "Info04") });
		Set(mini, "texGallaryThumbnail", Textures("still", 30, 8));
		Set(mini, "texProfileThumbnail", Textures("profile", 0, 11));
		return go;
	}

	static Texture[] Textures(string name, int first, int count)
	{
		var textures = new Texture[count];
		for (int i = 0; i < count; i++) textures[i] = Resources.Load<Texture>("Host/" + name + (first + i));
		return textures;
	}
}
