/*
 * Holds the scene object references and mode flags used by SM_Game, and has no logic of its own.
 * Unity serializes the public fields, so the GameObjects and UILabels are assigned in the
 * Inspector, and values saved with the scene can replace the flags' and count's initial values.
 */
using UnityEngine;

public partial class SM_Game : CommonSceneManager{

	/// <summary>キャラクターの表示・演出を管理するクラス</summary>
	public CharacterInstanceManager C_CharacterManager;

	/// <summary>文タイパー</summary>
	public GameObject goTyperText;

	/// <summary>テキスト部分のUIの親オブジェクト</summary>
	public GameObject goTalkCommon;

	/// <summary>文字表示部分(UILabel)</summary>
	public UILabel uilFullLabel;

	/// <summary>表示中の名前タグのオブジェクト</summary>
	public GameObject goNamePlate;

	/// <summary>名前の文字を格納するUILabel</summary>
	public UILabel UilNameRabel;

	/// <summary>(サブストで使用されている古いの)場所用UILabel </summary>
	public UILabel UilPlaceNameRabel;

	/// <summary>シーン飛ばしボタンのオブジェクト</summary>
	public GameObject goSkip;

	/// <summary>タップで次文へ促すシーンオブジェクト</summary>
	public GameObject goTap;

	/// <summary>Logボタンのオブジェクト</summary>
	public GameObject goBackLog;

	/// <summary>バックログの文を格納するUILabel</summary>
	public UILabel uilBackLog;

	/// <summary>UI表側の透明ボタン用のオブジェクト。タップシーン移行ができる。</summary>
	public GameObject goOverRay;

	/// <summary>フルUIの親オブジェクト</summary>
	[SerializeField]
	public GameObject goMiddleObj_UI;

	//---------------------------------------------------

	public	GameObject	goBlackScreen;		//暗転中のスクリーン

	/// <summary>
	/// Starts false, but a value saved with the scene overrides this initializer.
	/// </summary>
	public	bool	bZmBgSelect=false;	//背景利用中かのフラグ

	[SerializeField]
	public	GameObject	goBottomObj_UI;		//下部のUIが入ったオブジェクト
	[SerializeField]
	public	GameObject	goBottomObj_Fade;	//下部のフェード用UIのオブジェクト
	//最愛背景
	public	GameObject	objBackgroundParent;	////最愛背景格納用デフォのUIオブジェクト。場所だけ保障。
	public	GameObject	objLoveUP;	//背景に ぽっちゃりの甘乳液.pngをアタッチする親

	public	Am_archive		GC_Am_archive;
	public	StillManager	GC_StillManager;
	public	GameObject		goMoveBtn;
	public	GameObject		goMoveMenu;
	public	GameObject		goMoveScrollBtn;
	public	GameObject		goFileBtn;
	public	GameObject		goFileMenu;
	public	GameObject		goSearchBtn;
	public	GameObject		goSearchMenu;
	public	GameObject		goFooter;
	/// <summary>
	/// Has no initializer, so it is false unless the scene's serialized value sets it;
	/// bFileMenuItem and bFileMenuChara work the same way.
	/// </summary>
	public	bool		bItemSelect;
	public	bool		bZmItemSelect=false;
	/// <summary>
	/// Is 0 when the scene stores no other value.
	/// </summary>
	public	int			iItemMaxNum;
	public	GameObject	goZmBgCancel;
	public	UILabel		uilJinmonQuestion;
	public	GameObject	goItemBack;
	/// <summary>
	/// Starts false, like bZmItemSelect, unless the scene overrides it.
	/// </summary>
	public bool			bItemSelectMode=false;

	public	bool		bFileMenuItem;
	public GameObject	goBtn_Main;
	public	bool		bFileMenuChara;
	public GameObject	goMenuReset;
	public	GameObject	goMiddleBtn;
	public	GameObject	goZmItemColseBtn;
	public	GameObject	goCharacterPosition;
	public	GameObject	goPowerGauge;
	public	GameObject	goTeiji;
	public	GameObject	goEXP;
	public	GameObject	goEXPhide;
	public	GameObject	goCameraUI;
	public	GameObject goCameraGame;
	public	GameObject goComment;

}
