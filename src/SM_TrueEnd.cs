/*
 * Runs the true-ending scene as one timed coroutine. Start sends a clear-time analytics event at
 * most once, shows the skip button only after a recorded first clear, fills the staff roll label
 * from a CSV table, queues the ending BGM and starts sc_start. sc_start plays seven character
 * segments and two still-image loops by calling small helpers that fade or slide UI objects in
 * (mode 1) and back out (mode 2); the waits between those calls set all of the pacing. Shared
 * fields such as goBg, the tween references and fStillSpanTime carry state from one helper call to
 * the next. Either the end of the coroutine or the skip button reaches EndingEvent, which
 * bEndingEvent limits to one run that stores the first-clear flag and loads the stage clear scene.
 */
using System.Collections;
using System.Collections.Generic;
using MyLibCSV;
using MyLib;
using UnityEngine;
using System;

/************************************/
/* エンディングシーンマネージャー */
/************************************/
public class SM_TrueEnd : CommonSceneManager {

	/* 総黒幕 */
	public GameObject goLongBlackFade;

	/* 各キャラ数値管理システム */
	public CharacterInstanceManager_2 CIMng;

	/* 周り装飾オブジェ */
	public GameObject goDecoration;
	/// <summary>
	/// tweenDecoration resets this widget's alpha before each tween so the fade starts from a fixed
	/// value, while twpD_Top and twpD_Bottom slide the Top and Bottom children.
	/// </summary>
	public UIWidget uiwDecoration;
	public TweenAlpha twaDecoration;
	public TweenPosition twpD_Top, twpD_Bottom;

	/* キャラクタートップオブジェ */
	public GameObject goCharaTop;
	public TweenAlpha twaCharaTop;

	/* 背景オブジェ */
	public GameObject goBackGround, goBackgroundStaffRoll;

	/* スタッフロールオブジェ */
	public GameObject goStaffRoll;
	/// <summary>
	/// Its sprite is swapped twice, 0.5 s apart, near the end of the staff roll.
	/// </summary>
	public UISprite uisLastChara;
	/// <summary>
	/// Loaded once in Start from the StaffRoll table and used only to fill uilStaffRoll.
	/// </summary>
	private string[,] sCSVAry;
	public UILabel uilStaffRoll;

	/* マクオブジェ */
	public GameObject goMaku;

	/* 最後のエンド用オブジェ */
	public GameObject goLast_End;

	/* 経過時間表示 */
	public UILabel uilTime;

	/* 背景オブジェ保管用変数 */
	private const string AbTag_bg = "bg";
	/// <summary>
	/// Holds the background of the current character segment; each segment's
	/// InstantiateObj_AssetBundle call writes a new object into it through ref.
	/// </summary>
	private GameObject goBg;

	/* ツイーン処理用変数群 */
	private UIWidget uiwObjTmp;
	/// <summary>
	/// Scratch references that every twaBgObjCtrl call overwrites with the components of the object
	/// it was passed.
	/// </summary>
	private TweenAlpha twaObjTmp;

	/* 時間カウント用の変数 */
	private int iTime;

	/* ツイーンのDurationTime用変数 */
	private float fDurationTime = 0.4f;
	/// <summary>
	/// Not constant: sc_start raises it to 4.0 before the second still loop, so the first loop
	/// holds each image for 3.5 s and the second for 4.0 s.
	/// </summary>
	private float fStillSpanTime = 3.5f;
	/// <summary>
	/// One character segment lasts 0.6 + 0.7 + 0.2 + 1.5 + 1.0 = 4.0 s of intro, 4.0 s of CIMng
	/// waits, 0.5 s before the outro and this 1.815 s after it, 10.315 s in all.
	/// </summary>
	private float fCharaSpanTime = 1.815f;
	private float fBodyTime = 0.6f;
	private float fWakuTime = 0.7f;
	private float fBgTime = 0.2f;
	private float fNameTime = 1.5f;
	private float fFullBodyTime = 1.0f;


	/* 全身オブジェ内オブジェ */
	public GameObject goFullBodyChara;
	/// <summary>
	/// fullBodyObjCtrl swaps this texture and plays twaImg and twpImg forward to show the body and
	/// backward to hide it.
	/// </summary>
	public UITexture uitFullBodyChara;
	public TweenAlpha twaImg;
	public TweenPosition twpImg;
	/// <summary>
	/// nameObjCtrl sets the sprite on uisNameImg and drives its position and alpha tweens the same
	/// way.
	/// </summary>
	public GameObject goCharaName;
	public UISprite uisNameImg;
	public TweenPosition twpNameImg;
	public TweenAlpha twaNameImg;


	/* 静止画オブジェ内オブジェ */
	public GameObject goStill1, goStill2;
	/// <summary>
	/// Each loop has two slots: goStill1 and goStill2 serve the first loop, the _E objects serve
	/// the loop after the staff roll. Images alternate between the slots so one can fade out while
	/// the next fades in.
	/// </summary>
	public UITexture uitStillImg1, uitStillImg2;
	public GameObject goStill1_E, goStill2_E;
	public UITexture uitStillImg1_E, uitStillImg2_E;
	public TweenPosition twpStillImg1;
	public TweenAlpha twaStillImg1;
	public TweenPosition twpStillImg2;
	public TweenAlpha twaStillImg2;
	public TweenPosition twpStillImg1_E;
	public TweenAlpha twaStillImg1_E;
	public TweenPosition twpStillImg2_E;
	public TweenAlpha twaStillImg2_E;

	/// <summary>
	/// EndingEvent sets it first; both the skip button and the end of sc_start check it, so the
	/// first-clear write and the scene load happen once.
	/// </summary>
	bool bEndingEvent;

	private void Start()
	{
        // The clear-time event is sent only while slot 0 of UnityAnalyticsSaveFlg is "0"; the slot
        // is then set to "1", so later runs of this scene skip it.
        HotelTimeManager.instance.GetNow((Time) =>
        {
            if (Time != null && PlayerPrefs.GetString("FirstStartGame") != null && PPManager.instance.getStringArrayData("UnityAnalyticsSaveFlg", 0) == "0")
            {
                System.DateTime StartTime = new System.DateTime(1900, 1, 1, 1, 1, 1);
                // Parse throws on a stored string it cannot read as a date, and the rest of this
                // callback, including the flag write, then does not run.
                StartTime = System.DateTime.Parse(PlayerPrefs.GetString("FirstStartGame"));

                // The int cast truncates the span to whole hours: 49 h 50 min gives 49.
                var CerarTime = Time.Value - StartTime;
                SetUnityAnalytics("ClearTime", "OPtoTRUEEND", ((int)CerarTime.TotalHours));

                PPManager.instance.SetStringArrayPrefs("UnityAnalyticsSaveFlg", 0, "1");
            }
        }, false);

        // Button visibility is settled before the sequence starts.
        SkipButtonEnable();

		sCSVAry = AppManager.instance.LoadCSV("StaffRoll",true);
		// The staff roll label is filled now but stays hidden until sc_start activates
		// goStaffRoll.
		uilStaffRoll.text = CSVMethod._GetTextData_Row(ref sCSVAry,"Staff",1,0,true);
		// The BGM is registered here and played by sc_start after 0.1 s.
		AudioManager.instance._SetData("endingT", enumSoundType.BGM, false, 1, false);
		// This coroutine drives the whole scene; nothing in this class stops it, the skip path
		// included.
		StartCoroutine (sc_start ());
	}


	/// <summary>
	/// btn_Skip under goTopObj is active only when TrueEnd.FirstClear is nonzero. With the default
	/// 0 it stays hidden, so the sequence cannot be skipped until EndingEvent has stored the flag
	/// once.
	/// </summary>
	private void SkipButtonEnable()
	{
		//初回クリアしていたらスキップボタンを押させなくする
		bool sw = (0 == PPManager.instance.GetInt("TrueEnd.FirstClear", 0)) ? false : true;
		goTopObj.transform.Find("btn_Skip").gameObject.SetActive(sw);
	}


	/// <summary>
	/// 処理開始.
	/// </summary>
	private IEnumerator sc_start ()
	{
		yield return new WaitForSeconds(0.1f);
		AudioManager.instance._Play("endingT");
		// The counter increments on its first call, so uilTime shows 1 at about 0.1 s and 2 a
		// second later.
		timeCountInScene ();

		// The first character segment starts 5.3 s after the coroutine.
		yield return new WaitForSeconds(5.2f);

		/* １キャラ目：ねこねこちゃん */
		fullBodyObjCtrl (1, "gallary_profile_neko1");
		yield return new WaitForSeconds(fBodyTime);
		tweenDecoration (1);
		yield return new WaitForSeconds(fWakuTime);
		// The new object replaces goBg through ref; twaBgObjCtrl then fades it in from alpha 0.
		InstantiateObj_AssetBundle (AbTag_bg, "Bg/bg_hotel", InstPos.Middle, ref goBg, new Vector3 (0, 70, 0));
		twaBgObjCtrl (1, goBg);
		yield return new WaitForSeconds(fBgTime);
		nameObjCtrl (1, "endingT_neko");
		yield return new WaitForSeconds(fNameTime);
		fullBodyObjCtrl (2, "gallary_profile_neko1");
		yield return new WaitForSeconds(fFullBodyTime);

		// InitViewCharacter gets the segment's id pair, then each ViewCharacter call gets
		// fDurationTime, each followed by a 1.0 s wait.
		CIMng.InitViewCharacter ("1", "1", true);
		yield return new WaitForSeconds(1.0f);
		CIMng.ViewCharacter (43, true, fDurationTime);	/* D4：シリア	「指揮」の01 */
		yield return new WaitForSeconds(1.0f);
		CIMng.ViewCharacter (13, true, fDurationTime);	/* シロコ		「栄養」の01 */
		yield return new WaitForSeconds(1.0f);
		CIMng.ViewCharacter (39, true, fDurationTime);	/* ビコ			「感染」の01 */
		yield return new WaitForSeconds(1.0f);

		// The CIMng characters are hidden before the frame, background and name are reversed.
		CIMng.FullBodyPlayReverse();

		yield return new WaitForSeconds(0.5f);
		tweenDecoration (2);
		twaBgObjCtrl (2, goBg);
		nameObjCtrl (2, "endingT_neko");

		// This gap lets the reverse tweens finish before the next segment reuses the same objects.
		yield return new WaitForSeconds(fCharaSpanTime);

		/* ２キャラ目：あとりちゃん */
		fullBodyObjCtrl (1, "gallary_profile_atori1");
		yield return new WaitForSeconds(fBodyTime);
		tweenDecoration (1);
		yield return new WaitForSeconds(fWakuTime);
		InstantiateObj_AssetBundle (AbTag_bg, "Bg/bg_dining", InstPos.Middle, ref goBg, new Vector3 (0, 70, 0));
		twaBgObjCtrl (1, goBg);
		yield return new WaitForSeconds(fBgTime);
		nameObjCtrl (1, "endingT_atori");
		yield return new WaitForSeconds(fNameTime);
		fullBodyObjCtrl (2, "gallary_profile_atori1");
		yield return new WaitForSeconds(fFullBodyTime);

		CIMng.InitViewCharacter ("1", "2", true);
		yield return new WaitForSeconds(1.0f);
		CIMng.ViewCharacter (3, true, fDurationTime);	/* アケミ		「忍耐」の01 */
		yield return new WaitForSeconds(1.0f);
		CIMng.ViewCharacter (12, true, fDurationTime);	/* D3：ハシリ	「配慮」の01 */
		yield return new WaitForSeconds(1.0f);
		CIMng.ViewCharacter (8, true, fDurationTime);	/* D1：キカイ	「創意」の01 */
		yield return new WaitForSeconds(1.0f);

		CIMng.FullBodyPlayReverse();

		yield return new WaitForSeconds(0.5f);
		tweenDecoration (2);
		twaBgObjCtrl (2, goBg);
		nameObjCtrl (2, "endingT_atori");

		yield return new WaitForSeconds(fCharaSpanTime);

		/* ３キャラ目：支配人 */
		fullBodyObjCtrl (1, "gallary_profile_shihainin1");
		yield return new WaitForSeconds(fBodyTime);
		tweenDecoration (1);
		yield return new WaitForSeconds(fWakuTime);
		InstantiateObj_AssetBundle (AbTag_bg, "Bg/bg_lobby", InstPos.Middle, ref goBg, new Vector3 (0, 70, 0));
		twaBgObjCtrl (1, goBg);
		yield return new WaitForSeconds(fBgTime);
		nameObjCtrl (1, "endingT_shihainin");
		yield return new WaitForSeconds(fNameTime);
		fullBodyObjCtrl (2, "gallary_profile_shihainin1");
		yield return new WaitForSeconds(fFullBodyTime);

		CIMng.InitViewCharacter ("1", "3", true);
		yield return new WaitForSeconds(1.0f);
		CIMng.ViewCharacter (10, true, fDurationTime);	/* Z1：支配人	「支配」の01 */
		yield return new WaitForSeconds(1.0f);
		CIMng.ViewCharacter (14, true, fDurationTime);	/* D2：ツヅキ	「決断」の01 */
		yield return new WaitForSeconds(1.0f);
		CIMng.ViewCharacter (9, true, fDurationTime);	/* I1：イイナ	「異議」の01 */
		yield return new WaitForSeconds(1.0f);

		CIMng.FullBodyPlayReverse();

		yield return new WaitForSeconds(0.5f);
		tweenDecoration (2);
		twaBgObjCtrl (2, goBg);
		nameObjCtrl (2, "endingT_shihainin");

		yield return new WaitForSeconds(fCharaSpanTime);

		/* CG ループ */
		tweenDecoration (1);
		stillObjCtrl (1, 1, "still44", true);
		ctrlTwa (twaStillImg1, true);
		yield return new WaitForSeconds(fStillSpanTime);
		ctrlTwa (twaStillImg1, false);
		stillObjCtrl (1, 2, "still03", true);
		ctrlTwa (twaStillImg2, true);
		yield return new WaitForSeconds(fStillSpanTime);
		ctrlTwa (twaStillImg2, false);
		stillObjCtrl (1, 1, "still05", true);
		ctrlTwa (twaStillImg1, true);
		yield return new WaitForSeconds(fStillSpanTime);
		ctrlTwa (twaStillImg1, false);
		stillObjCtrl (1, 2, "still09", true);
		ctrlTwa (twaStillImg2, true);
		yield return new WaitForSeconds(fStillSpanTime);
		ctrlTwa (twaStillImg2, false);
		stillObjCtrl (1, 1, "still16", true);
		ctrlTwa (twaStillImg1, true);
		yield return new WaitForSeconds(fStillSpanTime);
		ctrlTwa (twaStillImg1, false);
		stillObjCtrl (1, 2, "still20", true);
		ctrlTwa (twaStillImg2, true);
		yield return new WaitForSeconds(fStillSpanTime);
		ctrlTwa (twaStillImg2, false);
		// The frame closes 0.55 s before the fourth segment reopens it.
		tweenDecoration (2);

		yield return new WaitForSeconds(0.55f);

		/* 4キャラ目：おおそとさん */
		fullBodyObjCtrl (1, "gallary_profile_osoto1");
		yield return new WaitForSeconds(fBodyTime);
		tweenDecoration (1);
		yield return new WaitForSeconds(fWakuTime);
		InstantiateObj_AssetBundle (AbTag_bg, "Bg/bg_osoto2", InstPos.Middle, ref goBg, new Vector3 (0, 70, 0));
		twaBgObjCtrl (1, goBg);
		yield return new WaitForSeconds(fBgTime);
		nameObjCtrl (1, "endingT_oosoto");
		yield return new WaitForSeconds(fNameTime);
		fullBodyObjCtrl (2, "gallary_profile_osoto1");
		yield return new WaitForSeconds(fFullBodyTime);

		CIMng.InitViewCharacter ("1", "6", true);
		yield return new WaitForSeconds(1.0f);
		CIMng.ViewCharacter (15, true, fDurationTime);	/* オウマ		「自立」の01 */
		yield return new WaitForSeconds(1.0f);
		CIMng.ViewCharacter (21, true, fDurationTime);	/* D1：ダイフク	「嫌悪」の01 */
		yield return new WaitForSeconds(1.0f);
		CIMng.ViewCharacter (31, true, fDurationTime);	/* D3：ミサキ	「支配」の01 */
		yield return new WaitForSeconds(1.0f);

		CIMng.FullBodyPlayReverse();

		yield return new WaitForSeconds(0.5f);
		tweenDecoration (2);
		twaBgObjCtrl (2, goBg);
		nameObjCtrl (2, "endingT_oosoto");

		yield return new WaitForSeconds(fCharaSpanTime);

		/* 5キャラ目：めのうさん */
		fullBodyObjCtrl (1, "gallary_profile_menou1");
		yield return new WaitForSeconds(fBodyTime);
		tweenDecoration (1);
		yield return new WaitForSeconds(fWakuTime);
		InstantiateObj_AssetBundle (AbTag_bg, "Bg/bg_bar", InstPos.Middle, ref goBg, new Vector3 (0, 70, 0));
		twaBgObjCtrl (1, goBg);
		yield return new WaitForSeconds(fBgTime);
		nameObjCtrl (1, "endingT_menou");
		yield return new WaitForSeconds(fNameTime);
		fullBodyObjCtrl (2, "gallary_profile_menou1");
		yield return new WaitForSeconds(fFullBodyTime);

		CIMng.InitViewCharacter ("1", "4", true);
		yield return new WaitForSeconds(1.0f);
		CIMng.ViewCharacter (2, true, fDurationTime);	/* ケッカ		「信念」の01 */
		yield return new WaitForSeconds(1.0f);
		CIMng.ViewCharacter (5, true, fDurationTime);	/* メルヒ		「迷い」の01 */
		yield return new WaitForSeconds(1.0f);
		CIMng.ViewCharacter (9, true, fDurationTime);	/* I1：イイナ	「異議」の01 */
		yield return new WaitForSeconds(1.0f);

		CIMng.FullBodyPlayReverse();

		yield return new WaitForSeconds(0.5f);
		tweenDecoration (2);
		twaBgObjCtrl (2, goBg);
		nameObjCtrl (2, "endingT_menou");

		yield return new WaitForSeconds(fCharaSpanTime);

		/* 6キャラ目：るりさん */
		fullBodyObjCtrl (1, "gallary_profile_ruri1");
		yield return new WaitForSeconds(fBodyTime);
		tweenDecoration (1);
		yield return new WaitForSeconds(fWakuTime);
		InstantiateObj_AssetBundle (AbTag_bg, "Bg/bg_kitchen", InstPos.Middle, ref goBg, new Vector3 (0, 70, 0));
		twaBgObjCtrl (1, goBg);
		yield return new WaitForSeconds(fBgTime);
		nameObjCtrl (1, "endingT_ruri");
		yield return new WaitForSeconds(fNameTime);
		fullBodyObjCtrl (2, "gallary_profile_ruri1");
		yield return new WaitForSeconds(fFullBodyTime);

		CIMng.InitViewCharacter ("1", "5", true);
		yield return new WaitForSeconds(1.0f);
		CIMng.ViewCharacter (6, true, fDurationTime);	/* ラン			「食欲」の01 */
		yield return new WaitForSeconds(1.0f);
		CIMng.ViewCharacter (22, true, fDurationTime);	/* D2：テブクロ	「役柄」の01 */
		yield return new WaitForSeconds(1.0f);
		CIMng.ViewCharacter (13, true, fDurationTime);	/* シロコ		「栄養」の01 */
		yield return new WaitForSeconds(1.0f);

		CIMng.FullBodyPlayReverse();

		yield return new WaitForSeconds(0.5f);
		tweenDecoration (2);
		twaBgObjCtrl (2, goBg);
		nameObjCtrl (2, "endingT_ruri");

		yield return new WaitForSeconds(fCharaSpanTime);

		/* 7キャラ目：きりこちゃん */
		fullBodyObjCtrl (1, "gallary_profile_kiriko1");
		yield return new WaitForSeconds(fBodyTime);
		tweenDecoration (1);
		yield return new WaitForSeconds(fWakuTime);
		InstantiateObj_AssetBundle (AbTag_bg, "Bg/bg_hotelhell", InstPos.Middle, ref goBg, new Vector3 (0, 70, 0));
		twaBgObjCtrl (1, goBg);
		yield return new WaitForSeconds(fBgTime);
		nameObjCtrl (1, "endingT_kiriko");
		yield return new WaitForSeconds(fNameTime);
		fullBodyObjCtrl (2, "gallary_profile_kiriko1");
		yield return new WaitForSeconds(fFullBodyTime);

		CIMng.InitViewCharacter ("1", "7", true);
		yield return new WaitForSeconds(1.0f);
		CIMng.ViewCharacter (3, true, fDurationTime);	/* アケミ		「忍耐」の01 */
		yield return new WaitForSeconds(1.0f);
		CIMng.ViewCharacter (9, true, fDurationTime);	/* I1：イイナ	「異議」の01 */
		yield return new WaitForSeconds(1.0f);
		CIMng.ViewCharacter (11, true, fDurationTime);	/* オシカ		「苦難」の01 */
		yield return new WaitForSeconds(1.0f);

		CIMng.FullBodyPlayReverse();

		yield return new WaitForSeconds(0.5f);
		tweenDecoration (2);
		twaBgObjCtrl (2, goBg);
		nameObjCtrl (2, "endingT_kiriko");

		yield return new WaitForSeconds(fCharaSpanTime);

		// Together with fCharaSpanTime, 3.815 s pass after the last outro before the black fade.
		yield return new WaitForSeconds(2.0f);

		/* 総黒&スタッフロールオブジェ */
		goLongBlackFade.SetActive(true);
		yield return new WaitForSeconds(2.5f);
		goBackGround.SetActive(false);
		goBackgroundStaffRoll.SetActive(true);
		goStaffRoll.SetActive(true);

		// Resetting iTime restarts the shown count from the staff roll; the Invoke chain keeps
		// running, so the next tick shows 1.
		iTime = 0;
		yield return new WaitForSeconds(2.0f);
		// The ending BGM is stopped and the title BGM registered and played 2.0 s after the staff
		// roll appears.
		AudioManager.instance._Stop("endingT");
		AudioManager.instance._SetData("title_full",enumSoundType.BGM,false,1,false);
		AudioManager.instance._Play("title_full");

		// The second loop has seven images at 4.0 s each, 28 s in all.
		fStillSpanTime = 4.0f;
		yield return new WaitForSeconds(15.0f);

		/* CG ループ */
		stillObjCtrl (1, 1, "still22_endingT", false);
		ctrlTwa (twaStillImg1_E, true);
		yield return new WaitForSeconds(fStillSpanTime);
		ctrlTwa (twaStillImg1_E, false);
		stillObjCtrl (1, 2, "still24_endingT", false);
		ctrlTwa (twaStillImg2_E, true);
		yield return new WaitForSeconds(fStillSpanTime);
		ctrlTwa (twaStillImg2_E, false);
		stillObjCtrl (1, 1, "still25_endingT", false);
		ctrlTwa (twaStillImg1_E, true);
		yield return new WaitForSeconds(fStillSpanTime);
		ctrlTwa (twaStillImg1_E, false);
		stillObjCtrl (1, 2, "still29_endingT", false);
		ctrlTwa (twaStillImg2_E, true);
		yield return new WaitForSeconds(fStillSpanTime);
		ctrlTwa (twaStillImg2_E, false);
		stillObjCtrl (1, 1, "still26_endingT", false);
		ctrlTwa (twaStillImg1_E, true);
		yield return new WaitForSeconds(fStillSpanTime);
		ctrlTwa (twaStillImg1_E, false);
		stillObjCtrl (1, 2, "still27_endingT", false);
		ctrlTwa (twaStillImg2_E, true);
		yield return new WaitForSeconds(fStillSpanTime);
		ctrlTwa (twaStillImg2_E, false);
		stillObjCtrl (1, 1, "still28_endingT", false);
		ctrlTwa (twaStillImg1_E, true);
		yield return new WaitForSeconds(fStillSpanTime);
		ctrlTwa (twaStillImg1_E, false);

		// 30.3 s after the last ending still fades out, the final sprite changes twice.
		yield return new WaitForSeconds(30.3f);

		uisLastChara.spriteName = "neko2_endingT";
		yield return new WaitForSeconds(0.5f);
		uisLastChara.spriteName = "neko3_endingT";

		yield return new WaitForSeconds(4.0f);

		goMaku.SetActive(true);
		// The wait matches the duration of goMaku's TweenPosition.
		yield return new WaitForSeconds(goMaku.GetComponent<TweenPosition>().duration);

		// Both sound effects are registered before goLast_End appears and before the first _Play
		// 1.5 s later.
		AudioManager.instance._SetData("katan", enumSoundType.SE, false, 1, false);
		AudioManager.instance._SetData("pin", enumSoundType.SE, false, 1, false);
		goLast_End.SetActive(true);
		yield return new WaitForSeconds(1.5f);

		// katan plays three times 0.7 s apart, pauses 2.0 s, plays three times 0.4 s apart, then
		// pin follows 0.4 s later.
		AudioManager.instance._Play("katan");
		yield return new WaitForSeconds (0.7f);
		AudioManager.instance._Play("katan");
		yield return new WaitForSeconds (0.7f);
		AudioManager.instance._Play("katan");
		yield return new WaitForSeconds (2.0f);

		AudioManager.instance._Play("katan");
		yield return new WaitForSeconds (0.4f);
		AudioManager.instance._Play("katan");
		yield return new WaitForSeconds (0.4f);
		AudioManager.instance._Play("katan");
		yield return new WaitForSeconds (0.4f);
		AudioManager.instance._Play("pin");

		yield return new WaitForSeconds (3.0f);

		// If the skip button already ran EndingEvent, the coroutine ends here without a second
		// load.
		if (!bEndingEvent) {
			EndingEvent ();
		}
	}


	/// <summary>
	/// Ending event.
	/// </summary>
	private void EndingEvent(float LoadWait = 0.5f)
	{
		// Set before the load so a skip press during the load wait is ignored.
		bEndingEvent = true;
		// Only the change from 0 to 1 is written; an existing nonzero value is left as it is.
		if (0 == PPManager.instance.GetInt("TrueEnd.FirstClear", 0)) {
			PPManager.instance.SetInt ("TrueEnd.FirstClear", 1, true);		//最初のクリア済み
		}

		// LoadWait defaults to 0.5 s for both callers, since neither passes a value.
		SingletonMB<SceneLoadManager>.Instance.LoadScene_StageClear (LoadWait);	/* ステージ結果画面へ：リトライ・再度挑戦を表示させる */
	}


	/// <summary>
	/// Skip the ending.
	/// </summary>
	public void btn_click_SkipEnding()
	{
		// Plays the button sound and ends the scene at once; sc_start keeps running and relies on
		// bEndingEvent to avoid loading twice.
		if (!bEndingEvent) {
			AudioManager.instance._Play("button");
			EndingEvent ();
		}
	}


	/// <summary>
	/// 経過時間表示.
	/// </summary>
	void timeCountInScene()
	{
		// Invoke reschedules this method by name every second; nothing in this class cancels it.
		iTime++;
		uilTime.text = iTime.ToString ();
		Invoke("timeCountInScene", 1);
	}


	/// <summary>
	/// 装飾オブジェツイーン処理.
	/// </summary>
	void tweenDecoration(int iTwnNo)
	{
		// Mode 1 sets alpha to 0 and moves Top and Bottom to y 438 and -297 before activating and
		// playing forward, so every opening starts from the same state. Mode 2 forces alpha 1,
		// reverses all three tweens and passes Wait a 0.5 s callback that deactivates
		// goDecoration. Other values do nothing.
		switch (iTwnNo) {
		case 1:
			uiwDecoration.alpha = 0.0f;
			goDecoration.transform.Find ("Top").gameObject.transform.localPosition = new Vector3 (0.0f, 438, 0);
			goDecoration.transform.Find ("Bottom").gameObject.transform.localPosition = new Vector3 (0.0f, -297, 0);
			goDecoration.SetActive (true);
			twpD_Top.PlayForward ();
			twpD_Bottom.PlayForward ();
			twaDecoration.PlayForward ();
			break;

		case 2:
			uiwDecoration.alpha = 1.0f;
			twpD_Top.PlayReverse ();
			twpD_Bottom.PlayReverse ();
			twaDecoration.PlayReverse ();
			Wait (0.5f, () => {
				goDecoration.SetActive (false);
			});

			break;
		}
	}


	/// <summary>
	/// 背景オブジェツイーン処理.
	/// </summary>
	void twaBgObjCtrl(int iNo, GameObject goBgObj)
	{
		// The instantiated background gets a UIWidget and a TweenAlpha if it has none, so the fade
		// can run on it.
		if (goBgObj.GetComponent<UIWidget> () == null) goBgObj.AddComponent<UIWidget> ();
		if (goBgObj.GetComponent<TweenAlpha> () == null) goBgObj.AddComponent<TweenAlpha> ();
		uiwObjTmp = goBgObj.GetComponent<UIWidget> ();
		twaObjTmp = goBgObj.GetComponent<TweenAlpha> ();
		// The same 0.5 s duration serves both the fade-in and the fade-out.
		twaObjTmp.duration = 0.5f;

		// Mode 1 starts at alpha 0 and fades to 1; mode 2 plays the same tween backwards and
		// passes Wait its duration with a callback that calls setDestroyObj on goBg.
		switch (iNo) {
		case 1:
			uiwObjTmp.alpha = 0.0f;
			twaObjTmp.from = 0.0f;
			twaObjTmp.to = 1.0f;
			twaObjTmp.PlayForward ();
			break;

		case 2:
			twaObjTmp.PlayReverse ();
			Wait (twaObjTmp.duration, () => {
				goBg.setDestroyObj ();
			});
			break;
		}
	}



	/// <summary>
	///  フルボディ画像を読み込みます.
	/// </summary>
	/// <returns>The image.</returns>
	/// <param name="mTextureName">M texture name.</param>
	public Texture LoadImage (string mTextureName){
        //全身
		return AbdlManager.Instance.Load_Texture ("profile", "profile/" + mTextureName);
	}


	/// <summary>
	/// 全身オブジェ内ツイーン処理.
	/// </summary>
	void fullBodyObjCtrl(int iNo, string strTextureName)
	{
		// The texture is loaded in both modes; callers pass the same name to mode 2, so the body
		// fades out with the image it faded in with.
		uitFullBodyChara.mainTexture = LoadImage (strTextureName);

		// Mode 1 hides the image at alpha 0, puts Img at x 166 and plays both tweens forward; mode
		// 2 forces alpha 1, reverses them and deactivates goFullBodyChara after twpImg's duration.
		switch (iNo) {
		case 1:
			uitFullBodyChara.alpha = 0.0f;
			goFullBodyChara.transform.Find ("Img").gameObject.transform.localPosition = new Vector3 (166.0f, 0, 0);
			goFullBodyChara.SetActive (true);
			twaImg.PlayForward ();
			twpImg.PlayForward ();
			break;

		case 2:
			uitFullBodyChara.alpha = 1.0f;
			twaImg.PlayReverse ();
			twpImg.PlayReverse ();
			Wait (twpImg.duration, () => {
				goFullBodyChara.SetActive (false);
			});
			break;
		}
	}


	/// <summary>
	/// 名前オブジェ内ツイーン処理.
	/// </summary>
	void nameObjCtrl(int iNo, string strSpriteName)
	{
		// Mode 1 starts the name from alpha 0 and plays forward; mode 2 forces alpha 1, reverses
		// and deactivates goCharaName after twaNameImg's duration.
		uisNameImg.spriteName = strSpriteName;

		switch (iNo) {
		case 1:
			uisNameImg.alpha = 0.0f;
			goCharaName.SetActive (true);
			twpNameImg.PlayForward ();
			twaNameImg.PlayForward ();
			break;

		case 2:
			uisNameImg.alpha = 1.0f;
			twpNameImg.PlayReverse ();
			twaNameImg.PlayReverse ();
			Wait (twaNameImg.duration, () => {
				goCharaName.SetActive (false);
			});
			break;
		}
	}


	/// <summary>
	///  静止画画像を読み込みます.
	/// </summary>
	/// <returns>The image.</returns>
	/// <param name="mTextureName">M texture name.</param>
	public Texture LoadStillImage (string mTextureName){
        //静止画
		return AbdlManager.Instance.Load_Texture ("still", "Still/" + mTextureName);
	}

	/// <summary>
	/// 静止画オブジェ内ツイーン処理.
	/// </summary>
	void stillObjCtrl(int iNo, int iStillNo, string strTextureName, bool bNormalStill = true)
	{
		// bNormalStill picks the first-loop objects or the _E objects, iStillNo picks slot 1 or 2,
		// and iNo picks depth and pan direction. With iNo 1, slot 1 pans from x 60 to -60 at depth
		// 2 and slot 2 from -60 to 60 at depth 3, so consecutive images move in opposite
		// directions and slot 2 draws over slot 1; iNo 2 swaps both.
		if (bNormalStill) {
			switch (iStillNo) {
			case 1:
				uitStillImg1.mainTexture = LoadStillImage (strTextureName);

				switch (iNo) {
				case 1:
					uitStillImg1.depth = 2;
					goStill1.SetActive (true);
					twpStillImg1.from.x = 60.0f;
					twpStillImg1.to.x = -60.0f;
					// The same tween is replayed for every second image, so it is reset to pan
					// over the full range again.
					twpStillImg1.ResetToBeginning ();
					twpStillImg1.PlayForward ();
					// The slot is deactivated after the pan's duration, apart from the alpha fade
					// that ctrlTwa drives.
					Wait (twpStillImg1.duration, () => {
						goStill1.SetActive (false);
					});
					break;

				case 2:
					uitStillImg1.depth = 3;
					goStill1.SetActive (true);
					twpStillImg1.from.x = -60.0f;
					twpStillImg1.to.x = 60.0f;
					twpStillImg1.ResetToBeginning ();
					twpStillImg1.PlayForward ();
					Wait (twpStillImg1.duration, () => {
						goStill1.SetActive (false);
					});
					break;
				}
				break;

			case 2:
				uitStillImg2.mainTexture = LoadStillImage (strTextureName);

				switch (iNo) {
				case 1:
					uitStillImg2.depth = 3;
					goStill2.SetActive (true);
					twpStillImg2.from.x = -60.0f;
					twpStillImg2.to.x = 60.0f;
					twpStillImg2.ResetToBeginning ();
					twpStillImg2.PlayForward ();
					Wait (twpStillImg2.duration, () => {
						goStill2.SetActive (false);
					});
					break;

				case 2:
					uitStillImg2.depth = 2;
					goStill2.SetActive (true);
					twpStillImg2.from.x = 60.0f;
					twpStillImg2.to.x = -60.0f;
					twpStillImg2.ResetToBeginning ();
					twpStillImg2.PlayForward ();
					Wait (twpStillImg2.duration, () => {
						goStill2.SetActive (false);
					});
					break;
				}
				break;
			}

		} else {
			// Same layout for the _E objects, with a pan of 55 each way.
			switch (iStillNo) {
			case 1:
				uitStillImg1_E.mainTexture = LoadStillImage (strTextureName);

				switch (iNo) {
				case 1:
					uitStillImg1_E.depth = 2;
					goStill1_E.SetActive (true);
					twpStillImg1_E.from.x = 55.0f;
					twpStillImg1_E.to.x = -55.0f;
					twpStillImg1_E.ResetToBeginning ();
					twpStillImg1_E.PlayForward ();
					Wait (twpStillImg1_E.duration, () => {
						goStill1_E.SetActive (false);
					});
					break;

				case 2:
					uitStillImg1_E.depth = 3;
					goStill1_E.SetActive (true);
					twpStillImg1_E.from.x = -55.0f;
					twpStillImg1_E.to.x = 55.0f;
					twpStillImg1_E.ResetToBeginning ();
					twpStillImg1_E.PlayForward ();
					Wait (twpStillImg1_E.duration, () => {
						goStill1_E.SetActive (false);
					});
					break;
				}
				break;

			case 2:
				uitStillImg2_E.mainTexture = LoadStillImage (strTextureName);

				switch (iNo) {
				case 1:
					uitStillImg2_E.depth = 3;
					goStill2_E.SetActive (true);
					twpStillImg2_E.from.x = -55.0f;
					twpStillImg2_E.to.x = 55.0f;
					twpStillImg2_E.ResetToBeginning ();
					twpStillImg2_E.PlayForward ();
					Wait (twpStillImg2_E.duration, () => {
						goStill2_E.SetActive (false);
					});
					break;

				case 2:
					uitStillImg2_E.depth = 2;
					goStill2_E.SetActive (true);
					twpStillImg2_E.from.x = 55.0f;
					twpStillImg2_E.to.x = -55.0f;
					twpStillImg2_E.ResetToBeginning ();
					twpStillImg2_E.PlayForward ();
					Wait (twpStillImg2_E.duration, () => {
						goStill2_E.SetActive (false);
					});
					break;
				}
				break;
			}
		}
	}


	/// <summary>
	/// TweenAlpha処理.
	/// </summary>
	void ctrlTwa(TweenAlpha twaObj, bool bFlg)
	{
		// false plays the tween in reverse and true plays it forward; sc_start pairs them to fade
		// one still out as the next fades in.
		if (!bFlg) {
			twaObj.PlayReverse ();
		} else if (bFlg == true) {
			twaObj.PlayForward ();
		}
	}
}
