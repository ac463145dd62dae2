/*
 * The scene table, continued: the story scene. SM_Game's Start adds the stage's class (Stg_X_Y or
 * SSn, a StageBase) to the manager's object, whose Awake and Start read the scene's talk window,
 * menus and cameras through SM_Game's fields. Characters are shown from the CharacterData the
 * scene held; those tables were not written, so no character is shown (as missing art).
 */
using UnityEngine;

public static partial class SceneTable
{
	static void Game()
	{
		UI ui = MakeUI();
		SM_Game sm = Manager<SM_Game>(ui);
		Header(ui, sm);
		sm.gameObject.AddComponent<ItemManager>();

		// Two cameras: the game's ("Camera", which a quake shakes) and the UI's; StageBase turns taps off and on through them.
		sm.goCameraGame = ui.camera;
		sm.goCameraUI = Build.Child(ui.root, "Camera_UI");
		sm.goCameraUI.AddComponent<UICamera>();
		sm.goTopObj_UI = Build.Child(ui.root, "UIPanel_UI/TopUI");
		sm.goMiddleObj_UI = Build.Child(ui.root, "UIPanel_UI/MiddleUI");
		sm.goBottomObj_UI = Build.Child(ui.root, "UIPanel_UI/BottomUI");
		sm.UilPlaceNameRabel = Build.Add<UILabel>(sm.goTopObj_UI, "Label_PlaceName");

		// The talk window: the text the typer writes, the name plate, the blinking "next" mark, and the tap that goes on.
		sm.goTalkCommon = Build.SceneButton(sm.goBottomObj_UI, "TalkCommon", "Call_TapEvent");
		sm.goTalkCommon.SetActive(false);
		GameObject blink = Build.Hidden(sm.goTalkCommon, "tenmetu");
		blink.AddComponent<TweenAlpha>();
		blink.AddComponent<TweenPosition>();
		sm.uilFullLabel = Build.Add<UILabel>(sm.goTalkCommon, "Label_Full");
		sm.goNamePlate = Build.Child(sm.goTalkCommon, "NamePlate");
		sm.UilNameRabel = Build.Add<UILabel>(sm.goNamePlate, "Label_Name");
		sm.goTyperText = Build.Hidden(sm.goTalkCommon, "TyperText");
		sm.goTyperText.AddComponent<TypingText>();
		sm.goTap = Build.Hidden(Build.SceneButton(sm.goBottomObj_UI, "Tap", "Call_TapEvent"), "");
		sm.goOverRay = Build.SceneButton(sm.goMiddleObj_UI, "OverRay", "Call_TapEvent");
		sm.goOverRay.AddComponent<UISprite>();
		sm.goSkip = Build.Hidden(Build.SceneButton(sm.goTopObj_UI, "Skip", "Call_TextSkip"), "");

		// The menus: move, file (items and characters), search, and the footer with its settings.
		sm.goMiddleBtn = Build.Child(sm.goMiddleObj_UI, "MiddleBtn");
		Build.Button(sm.goMiddleBtn, "bt_TalkSpeedMenu").AddComponent<UISprite>();
		sm.goMoveBtn = Build.Button(sm.goBottomObj_UI, "MoveBtn");
		sm.goMoveBtn.AddComponent<UISprite>();
		sm.goFileBtn = Build.Button(sm.goBottomObj_UI, "FileBtn");
		sm.goFileBtn.AddComponent<UISprite>();
		sm.goSearchBtn = Build.Button(sm.goBottomObj_UI, "SearchBtn");
		sm.goSearchBtn.AddComponent<UISprite>();
		sm.goMoveMenu = Build.Child(sm.goMiddleObj_UI, "MoveMenu");
		Build.Child(sm.goMoveMenu, "MoveMenu/SelectBtns/Scroll View");
		sm.goFileMenu = Build.Child(sm.goMiddleObj_UI, "FileMenu");
		sm.goFileMenu.AddComponent<TweenPosition>().enabled = false;
		Build.Child(sm.goFileMenu, "fileBar/item/on");
		Build.Child(sm.goFileMenu, "fileBar/chara/on");
		sm.goSearchMenu = Build.Child(sm.goMiddleObj_UI, "SearchMenu");
		Build.Button(sm.goSearchMenu, "allow/right");
		Build.Button(sm.goSearchMenu, "allow/left");
		sm.goFooter = Build.Child(sm.goBottomObj_UI, "Footer");
		sm.goFooter.AddComponent<Animation>();
		Build.Hidden(sm.goFooter, "SettingMenu");
		Build.Button(sm.goFooter, "SettingMenu/bt_Close");
		Build.Child(sm.goFooter, "AutoModeButton/Auto");
		Build.Child(sm.goFooter, "AutoModeButton/Auto_2");
		sm.goFooter.AddComponent<Am_Footer>();
		sm.goItemBack = Build.Hidden(sm.goMiddleObj_UI, "ItemBack");
		foreach (string part in new[] { "Texture", "chara", "detail", "item", "kirikae" }) Build.Child(sm.goItemBack, part);
		sm.goBackLog = Build.Hidden(sm.goMiddleObj_UI, "BackLog");
		Build.Child(sm.goBackLog, "Scroll View");
		sm.uilBackLog = Build.Add<UILabel>(sm.goBackLog, "Scroll View/Label");
		sm.goTeiji = Build.Hidden(sm.goMiddleObj_UI, "Teiji");
		sm.goTeiji.AddComponent<TweenAlpha>().enabled = false;
		sm.uilJinmonQuestion = Build.Add<UILabel>(sm.goTeiji, "JinmonQuestion");
		sm.goEXP = Build.Add<UISprite>(sm.goTopObj_UI, "EXP").gameObject;
		sm.goEXPhide = Build.Add<UISprite>(sm.goTopObj_UI, "EXPhide").gameObject;

		// Where the characters stand, with the manager that shows them (its CharacterData not written: none shown).
		sm.goCharacterPosition = Build.Child(sm.goMiddleObj_UI, "CharacterPosition");
		Build.Child(sm.goCharacterPosition, "FullBody/Body");
		sm.C_CharacterManager = CharacterManager<CharacterInstanceManager>(Build.Child(sm.goCharacterPosition, "FullBody"));

		// The stills: the full-screen one and the scrolling one, shown by StillManager.
		GameObject stills = Build.Child(sm.goMiddleObj_UI, "StillManager");
		sm.GC_StillManager = stills.AddComponent<StillManager>();
		Build.Hidden(stills, "StillMain");
		sm.GC_StillManager.goScrollStill = Build.Child(stills, "ScrollStill");
		Build.Hidden(sm.GC_StillManager.goScrollStill, "Scroll View");
		sm.GC_StillManager.goMoveStillBtn = Build.Hidden(stills, "MoveStillBtn");
		sm.GC_StillManager.goFrontBottom = Build.Hidden(stills, "FrontBottom");
		sm.goComment = Build.Hidden(sm.goMiddleObj_UI, "Comment");

		Build.Blanks(sm, sm.goMiddleObj_UI, typeof(CommonSceneManager));
	}

	/// <summary>A CharacterInstanceManager with the body, face and eye widgets and tweens it reads, and no characters.</summary>
	static T CharacterManager<T>(GameObject go) where T : CharacterInstanceManager
	{
		go.AddComponent<UIWidget>();
		T cim = go.AddComponent<T>();
		cim.CharaData = new CharacterData[0];
		Build.Set(cim, "twaFullBody", go.AddComponent<TweenAlpha>());
		Build.Set(cim, "uitBody", Build.Add<UITexture>(go, "Body"));
		Build.Set(cim, "uitFace", Build.Add<UITexture>(go, "Face"));
		Build.Set(cim, "twaFace", Build.Child(go, "Face").AddComponent<TweenAlpha>());
		Build.Set(cim, "uitFaceEffect", Build.Add<UITexture>(go, "FaceEffect"));
		Build.Set(cim, "twaFaceEffect", Build.Child(go, "FaceEffect").AddComponent<TweenAlpha>());
		Build.Set(cim, "uisEye", Build.Add<UISprite>(go, "Eye"));
		Build.Set(cim, "twcEye", Build.Child(go, "Eye").AddComponent<TweenColor>());
		Build.Set(cim, "EyeAm", Build.Child(go, "Eye").AddComponent<EyeAnimation>());
		foreach (UITweener tween in go.GetComponentsInChildren<UITweener>(true)) tween.enabled = false;
		return cim;
	}
}
