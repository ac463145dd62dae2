/*
 * Stage select as its scene file held it (the chapter banners and tabs, the stage list in its scroll
 * view, the read-back and home buttons), and the prefabs the story loads: each chapter's stage
 * buttons (StageSelect/CreateStage_N), the question menu, the item and character icons, and the
 * mission, review, home-return, read-back and answers popups, and the stages' productions (Production/...), at their Resources paths.
 */
using System;
using System.Reflection;
using UnityEngine;
using MyBtnLib;
using static Build;

public static partial class SceneTable
{
	/// <summary>StageSelect: the chapter tabs and banners, the list the chapter's stage buttons are put
	/// in, the read-back button, the counts, and the header.</summary>
	public static void StageSelect()
	{
		UI ui = SceneUI();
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
}

public static partial class Prefabs
{
	/// <summary>The stage list's chapters, the question menu, the item and character icons, and the story's popups.</summary>
	public static void RegisterStory()
	{
		for (int chapter = 1; chapter <= 8; chapter++)
		{
			int c = chapter;
			Resources.RegisterPrefab("StageSelect/CreateStage_" + c, () => CreateStage(c));
		}
		Resources.RegisterPrefab("Game/QuestionMenu", QuestionMenu);
		Resources.RegisterPrefab("Common/finger", Finger);
		Resources.RegisterPrefab("Effect/BlackFadeIn", () => new GameObject("BlackFadeIn", typeof(UISprite), typeof(TweenAlpha)));
		Resources.RegisterPrefab("Effect/WhiteFadeIn", () => new GameObject("WhiteFadeIn", typeof(UISprite), typeof(TweenAlpha), typeof(BoxCollider)));
		string[,] items = MyLibCSV.CSVMethod.CSVLoad("Csv/JP/ItemExplain", true, false);
		for (int i = 1; i < items.GetLength(0); i++) Icon(items[i, 0], "ItemIcon");
		string[,] charas = MyLibCSV.CSVMethod.CSVLoad("Csv/JP/CharaExplain", false, false);
		for (int j = 1; j < charas.GetLength(1); j++) Icon(charas[0, j], "CharaIcon");
		Resources.RegisterPrefab("PopUpView/PopUp_Mission", PopUp_Mission);
		Resources.RegisterPrefab("PopUpView/PopUp_ReviewView", PopUp_ReviewView);
		Resources.RegisterPrefab("PopUpView/PopUp_TrueEndClearInfo", () => Named<PopUp_TrueEndClearInfo>("Label/confirm_Title",
			"Label_Info/confirm_Info1", "Label_Info/confirm_Info2", "Label_Info/confirm_Info3", "Label_Info/confirm_Info4").gameObject);
		Resources.RegisterPrefab("PopUpView/Popup_HomeReturn", () =>
		{
			GameObject go = Named<Popup_HomeReturn>("Label/confirm_Title", "Label/confirm_Info", "Label/confirm_Info2", "Btn_Yes:Btn_Yes_Click").gameObject;
			UnityEngine.Object.DestroyImmediate(go.transform.Find("PopUpBase/Btn_Close").gameObject);	// its one way out is Yes
			return go;
		});
		Resources.RegisterPrefab("PopUpView/PopUp_ReadBack", PopUp_ReadBack);
		Resources.RegisterPrefab("PopUpView/PopUp_Answers", PopUp_Answers);
		Resources.RegisterPrefab("Common/TalkMenu", TalkMenu);
		string[,] bgs = MyLibCSV.CSVMethod.CSVLoad("Csv/JP/BackgroundData", true, false);
		for (int i = 1; i < bgs.GetLength(0); i++) MoveBtn(bgs[i, 0]);
		MoveBtn("bg_osoto1_2");	// stage 6-8's front room: not in BackgroundData, its place is turned into bg_frontroom by the stage
		Resources.RegisterPrefab("Production/bg_pmgroundcrack", Bg_pmgroundcrack);
		Resources.RegisterPrefab("Production/bg_pmtrain", Bg_pmtrain);
		Resources.RegisterPrefab("Production/bg_pmcliff", Bg_pmcliff);
		Resources.RegisterPrefab("Production/TimeLimitUI", () => Add<UILabel>(new GameObject("TimeLimitUI"), "Label_Count").transform.parent.gameObject);
		Resources.RegisterPrefab("Production/typewriter", Typewriter);
		Resources.RegisterPrefab("Production/item_puzzleGimmk", Item_puzzleGimmk);
		Resources.RegisterPrefab("Production/kanekono_text", () => Production<kanekono_music>("kanekono_text", 5f));	// stage 5-23's song text
		Resources.RegisterPrefab("Production/RainSE", () => Add<AudioSource>(new GameObject("RainSE"), "").gameObject);	// stage 3-6's rain, its volume lowered under the umbrella
	}

	/// <summary>The red flash of a production: hidden, its fade off until the code starts it.</summary>
	static GameObject RedEffect(GameObject go, string path)
	{
		GameObject red = Hidden(go, path);
		red.AddComponent<UISprite>();
		Fade(red);
		return red;
	}

	/// <summary>Stage 7-25's cracking ground: the last hand (hidden until it strikes), the shaken layers, the red
	/// flash, the blood and the black overlay.</summary>
	static GameObject Bg_pmgroundcrack()
	{
		GameObject go = new GameObject("bg_pmgroundcrack");
		bg_pmgroundcrack pm = go.AddComponent<bg_pmgroundcrack>();
		pm.goLastHand = Hidden(go, "goLastHand");
		pm.uisLastHand = pm.goLastHand.AddComponent<UISprite>();
		pm.twaBlackOverRay = Fade(Child(go, "twaBlackOverRay"));
		pm.goRedEffect = RedEffect(go, "goRedEffect");
		pm.goBlood = Hidden(go, "goBlood");
		Fill(pm, go);
		return go;
	}

	/// <summary>Stage 8-12's train: it comes in over 1 s and, its fade done, strikes (the red flash, the blood, the
	/// black fade) and calls the bad end.</summary>
	static GameObject Bg_pmtrain()
	{
		GameObject go = new GameObject("bg_pmtrain");
		bg_pmtrain pm = go.AddComponent<bg_pmtrain>();
		GameObject train = Child(go, "train");
		pm.twaTrain = train.AddComponent<TweenAlpha>();
		pm.twaTrain.duration = 1f;
		pm.twaTrain.onFinished.Add(new EventDelegate(pm, "resetOnTweenAFinish"));
		pm.twpTrain = train.AddComponent<TweenPosition>();
		pm.twpTrain.duration = 1f;
		pm.goRedEffect = RedEffect(go, "goRedEffect");
		pm.goBlood = Hidden(go, "goBlood");
		pm.twaBlackFade = Fade(Child(go, "twaBlackFade"));
		Fill(pm, go);
		return go;
	}

	/// <summary>Stage 8-19's cliff: the ground, whose tap sends ctrlAction with its name "background" (the item held is
	/// the answer), the player's hand (its two poses), three enemy hands shown one a second, the red and white
	/// flashes, the blood, the text and the tap block hidden until the answer.</summary>
	static GameObject Bg_pmcliff()
	{
		GameObject go = new GameObject("bg_pmcliff");
		bg_pmcliff pm = go.AddComponent<bg_pmcliff>();
		pm.goBackground = Button(go, "background", method: "ctrlAction");
		pm.goBackground.GetComponent<BtnMng>().DataType = BtnData.EnumBtnDataType.ObjectName;
		pm.goMyHand = Child(go, "goMyHand");
		pm.uisMyHand = pm.goMyHand.AddComponent<UISprite>();
		pm.twpMyHand = pm.goMyHand.AddComponent<TweenPosition>();
		Child(pm.goMyHand, "1");
		Hidden(pm.goMyHand, "2");
		pm.twaBlackOverRay = Fade(Child(go, "twaBlackOverRay"));
		pm.goEnemyHandParrent = Child(go, "goEnemyHandParrent");
		pm.goEnemyHands = new[] { Hidden(pm.goEnemyHandParrent, "1"), Hidden(pm.goEnemyHandParrent, "2"), Hidden(pm.goEnemyHandParrent, "3") };
		pm.goRedEffect = RedEffect(go, "goRedEffect");
		pm.goWhiteEffect = Hidden(go, "goWhiteEffect");
		pm.goBlood = Hidden(go, "goBlood");
		pm.goText = Hidden(go, "goText");
		pm.goTapBlock = Hidden(go, "goTapBlock");
		Fill(pm, go);
		return go;
	}

	/// <summary>Stage 8-7's typewriter: the inputs the ID and password are typed into, their labels showing them, and
	/// the button that sends them to be checked; drawn above the OverRay of the zoom it opens from, as the talk.</summary>
	static GameObject Typewriter()
	{
		GameObject go = Panel(new GameObject("typewriter"), 1);
		foreach (string field in new[] { "ID", "pass" })
			Add<UIInput>(Button(go, field + "/Input"), "").label = Add<UILabel>(go, field + "/Input/Label");
		Button(go, "Btn_OK", method: "chkTypeAns");
		return go;
	}

	/// <summary>Stage 8-7's old puzzle, opened from the item view's kirikae: its lock (item_puzzleGimmk, a BoxLockController)
	/// with four digits, each a tap turning it (drawn above the item view's OverRay), its number 6347, said by Kiriko's
	/// other memo; and the Mask put over the digits where it opens during a talk (it covers the screen, below the talk).</summary>
	static GameObject Item_puzzleGimmk()
	{
		GameObject go = new GameObject("item_puzzleGimmk");
		BoxLockController lockCtrl = Add<BoxLockController>(go, "item_puzzleGimmk");
		lockCtrl.oArrayNumber = new GameObject[4];
		for (int i = 0; i < 4; i++)
		{
			GameObject digit = Button(lockCtrl.gameObject, (i + 1).ToString());
			UISprite sprite = digit.AddComponent<UISprite>();
			sprite.spriteName = "item_puzzleGimmk_0";
			sprite.depth = AboveItemView;
			lockCtrl.oArrayNumber[i] = digit;
		}
		lockCtrl.oCorrectNumber = "6347";
		GameObject mask = Blocker(lockCtrl.gameObject, "Mask");
		mask.AddComponent<UISprite>().depth = AboveItemView + 1;
		mask.SetActive(false);
		return go;
	}

	/// <summary>The move menu's button of a place (MoveBtn/button_floor_PLACE): a tap moves there; "gray" and "NowPlace" mark the place the player is in.</summary>
	static void MoveBtn(string place)
	{
		Resources.RegisterPrefab("MoveBtn/button_floor_" + place, () =>
		{
			GameObject go = new GameObject("button_floor_" + place) { tag = "MoveBtn" };
			go.AddComponent<BoxCollider>();
			go.AddComponent<UISprite>();
			BtnMng btn = go.AddComponent<BtnMng>();
			btn.BtnTarget = BtnData.EnumBtnTarget.Tag_SceneManager;
			btn.strFuncName = "moveView";
			btn.Argument_String = place;
			go.AddComponent<TweenColor>().enabled = false;
			Hidden(go, "gray");
			Hidden(go, "NowPlace");
			return go;
		});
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

	/// <summary>A popup (Build.Popup) whose table is named after it: its labels and "path:method" buttons.</summary>
	static T Named<T>(params string[] parts) where T : PopUpManager =>
		Build.Popup<T>(new[] { typeof(T).Name }, parts).GetComponent<T>();

	/// <summary>A button of the popup, under its base, whose tap sends the method with the argument to the popup.</summary>
	static GameObject PopupButton(Component popup, string path, string method, object arg) =>
		Button(popup.transform.Find("PopUpBase").gameObject, path, target: popup.gameObject, method: method, arg: arg);

	/// <summary>The mission popup: the EXP against the target and its buttons, or the mission complete.</summary>
	static GameObject PopUp_Mission()
	{
		PopUp_Mission popup = Named<PopUp_Mission>("MissionChallenge/Label_Challenge", "MissionChallenge/Label_Attention",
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
		return Named<PopUp_ReviewView>("Label/confirm_Title", "Label/confirm_Info",
			"Button_1/Btn_Yes:Btn_Yes_Click", "Button_1/Btn_No:Btn_No_Click", "Button_2/Btn_Yes:Btn_Yes_Click").gameObject;
	}

	/// <summary>The read-back popup: the offer, then the confirmation with the buy button.</summary>
	static GameObject PopUp_ReadBack()
	{
		PopUp_ReadBack popup = Named<PopUp_ReadBack>("InfoBase/Label/Label_Yomikaesi_03",
			"InfoBase/Btn_Yes:CheckBaceInit", "CheckBase/Btn_Buy:Btn_Buy_Coin");
		GameObject basis = popup.transform.Find("PopUpBase").gameObject;
		Set(popup, "BaseList", new[] { Child(basis, "InfoBase"), Hidden(basis, "CheckBase") });
		return popup.gameObject;
	}

	/// <summary>The answers popup: a table of cells made from a hidden cell, in a scroll view.</summary>
	static GameObject PopUp_Answers()
	{
		PopUp_Answers popup = Named<PopUp_Answers>();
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
			go.AddComponent<UISprite>().depth = AboveItemView;	// in the file, over its OverRay and the item view's
			Hidden(go, "select");
			BtnMng btn = go.AddComponent<BtnMng>();
			btn.BtnTarget = BtnData.EnumBtnTarget.Tag_SceneManager;
			btn.strFuncName = "selectItem";
			btn.DataType = BtnData.EnumBtnDataType.ObjectName;
			return go;
		});
	}

	/// <summary>A standing character's talk menu: four entries (shown as the stage fills them), each with its
	/// label and talked mark, and the character's sprite.</summary>
	static GameObject TalkMenu()
	{
		GameObject go = new GameObject("TalkMenu", typeof(UIPanel));
		Add<UISprite>(go, "TalkChara");
		for (int i = 1; i <= 4; i++)
		{
			GameObject talk = Hidden(go, "Talk" + i);
			talk.AddComponent<BoxCollider>();
			Add<UILabel>(talk, "uilTalk");
			Hidden(talk, "chk");
		}
		return go;
	}

	/// <summary>The question's answers: four bars, each with its text and check mark, a tap answering it.</summary>
	static GameObject QuestionMenu()
	{
		GameObject go = Panel(new GameObject("QuestionMenu"), 2);	// above the OverRay (90) the question puts up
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

	/// <summary>The tutorial's pointing finger: a tap on it goes on; it bobs with a TweenPosition. Its panel draws it above
	/// what it points at (the footer, the item view, the file's icons over their OverRay), below RayBlock.</summary>
	static GameObject Finger()
	{
		GameObject go = Panel(new GameObject("finger", typeof(BoxCollider), typeof(TweenPosition)), 2);
		Button(go, "NonActive");
		return go;
	}
}
