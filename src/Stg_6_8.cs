/*
 * Runs a stage that starts immobile, with the kitchen, an outdoor view and the lobby reachable and
 * the "bar" track set. Targets containing "bg_osoto1_" are redirected to the front room, whose
 * first visit plays SA2. When SA2 ends, the bar is added to the reachable list. In the bar,
 * tapping "bg_bar_menou" sets a flag; once the front room has also been visited, the next view
 * move locks the search menu, disables movement and plays SA4. Entering the kitchen disables
 * movement and places character "05", whose Talk1 option marks its flag string.
 */
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// ステージ6-8の処理
/// </summary>
public class Stg_6_8 : StageBaseExtended_S6 {
	private bool bTap_kitchen_ruri;

	private bool bMoveFirst_bg_osoto1;

	private bool bMoveFirst_bg_lobby;
	private bool bMoveFirst_bg_dining;

	// メノウをタップしたかどうか
	private bool bFlg_TalkMenou;

	public Stg_6_8()
	{

	}

	/// <summary>
	/// 純粋仮想関数 Start()時に実行
	/// </summary>
	protected override void vir_Start() {
		bMoveInPossible = false;
		setMovePossible_Init();

		// デフォルトで、メニューを開いておく
		SetFlg_DefaultMenuOpen();
	}

	/// <summary>
	/// Fills the reachable list at startup; the bar is not in it and is only appended later, when
	/// SA2 ends.
	/// </summary>
	private void setMovePossible_Init() {
		listStrMovePossiblePlace.Add("button_floor_"+strNowBg);
		listStrMovePossiblePlace.Add("button_floor_bg_kitchen");
		listStrMovePossiblePlace.Add("button_floor_bg_osoto1_2");
		listStrMovePossiblePlace.Add("button_floor_bg_lobby");

		AudioManager.instance._SetData_BGM("bar", 1f, true, false);
	}

	/// <summary>
	/// 仮想関数、背景移動開始時の処理を記載する
	/// </summary>
	/// <param name="mTarget">移動希望場所名</param>
	protected override string vir_setObjBaseBg_Setting(string mTarget) {
		string m = mTarget;

		//Bg移動の場合のみ
		if(m.IsNullOrEmpty()) {
			return m;
		}

		// Any target containing "bg_osoto1_", such as "bg_osoto1_2", becomes "bg_frontroom"; other
		// targets pass through unchanged.
		if(0 <= m.IndexOf("bg_osoto1_")) {
			m = "bg_frontroom";
		}

		return m;

	}


	protected override void vir_MoveViewAfter() {
		string strMoveBgName = this.Get_thisBackgroundName;
		//背景移動可、かつビューの背景移動可能な背景一覧の数、１つ以上ある場合
		if(null != strViewChangeBgNameList) {
			// The arrows update only when the view list has more than one entry: with three views,
			// index 0 hides the right arrow and shows the left, while index 2 shows the right and
			// hides the left.
			if(1 < strViewChangeBgNameList.Count) {
				((GC_GameManager.goSearchMenu.transform.Find("allow/right")).gameObject).SetActive(!(0 == ViewChangeBgIndex));
				((GC_GameManager.goSearchMenu.transform.Find("allow/left")).gameObject).SetActive((ViewChangeBgIndex == (strViewChangeBgNameList.Count - 1)) ? false : true);
			}
		}

		// This is checked before the first-visit talks, so once both flags are set, every move
		// ends here with SA4 and movement turned off.
		if(bMoveFirst_bg_osoto1 && bFlg_TalkMenou) {
			bSearchMenuLock = true;
			//移動不可
			bMoveInPossible = false;
			ctrAdvTalk("SA4");
			return;
		}

		if(strMoveBgName.CompareTo("bg_frontroom") == 0) {

			// Marking the front room before SA2 starts also arms the SA4 check above for later
			// moves.
			if(!bMoveFirst_bg_osoto1) {
				bMoveFirst_bg_osoto1 = true;

				ctrAdvTalk("SA2");
				return;
			}
		}

		if(strMoveBgName.CompareTo("bg_lobby") == 0) {
			if(!bMoveFirst_bg_lobby) {
				bMoveFirst_bg_lobby = true;

				ctrAdvTalk("SA3");
				return;
			}
		}
	}

	/// <summary>
	/// 仮想関数、選んだ背景オブジェクトを操作
	/// </summary>
	/// <param name="strTargetBg">選んだ背景の名称</param>
	protected override void setObjOpteBg(string strTargetBg) {
		switch(strTargetBg) {
		// キッチンに移動
		case "bg_kitchen":
			bTap_kitchen_ruri = true;

			// Entering the kitchen turns movement off, and the end of Talk1 in vir_EndTalkOption
			// keeps it off.
			bMoveInPossible = false;
			setStandCharaAllConfig("05", "bg_kitchen");
			break;

		// バーに移動
		case "bg_bar":
			setBgObj("bg_bar_oosoto", true);
			goBackground.transform.Find("bg_bar_oosoto").GetComponent<UISprite>().atlas = null;
			setBgObj("bg_bar_menou", true);
			setBgObj("bg_bar_kiriko", true);
			break;

		//ウィルチェア表示
		case "bg_osoto2":
			setBgObj("bg_osoto2_wheelchair", true);
			break;
		}
	}



	protected override bool chkSpecialAction(string strTarget) {
		if(strTarget.CompareTo("bg_bar_menou") == 0) {
			bFlg_TalkMenou = true;
			return false;
		}

		return false;
	}


	/// <summary>
	/// 仮想関数、タップ時のフラグ処理
	/// </summary>
	/// <param name="strTarget">キャラクター名</param>
	protected override void vir_tapFlg(string strTarget) {

	}

	/// <summary>
	/// 仮想関数、TALKを終了させる
	/// </summary>
	/// <param name="strTarget">キャラクター名</param>
	protected override void vir_EndTalkOption(string strTarget) {
		if(strTarget.CompareTo("SA1") == 0) {
			resetStandChara();
			return;
		}

		// The end of the front room's opening talk makes the bar selectable; each SA2 end appends
		// the key once more.
		if(strTarget.CompareTo("SA2") == 0) {
			listStrMovePossiblePlace.Add("button_floor_bg_bar");
		}
		else if(strTarget.CompareTo("Talk1") == 0) {
			resetStandChara();
			bMoveInPossible = false;
		}
	}

	/// <summary>
	/// 仮想関数、TALKメニューを作成する
	/// </summary>
	/// <param name="strTargetChara">キャラクター名</param>
	protected override void vir_makeTalkMenu(string strTargetChara) {
		//キッチンのルリコに対するメニュー
		if(strNowBg == "bg_kitchen") {
			splitTalkMenuText(25);
		}
	}

	/// <summary>
	/// 仮想関数、選んだTALKメニューを操作する
	/// </summary>
	/// <param name="mNextCommond">選んだTALKメニュー</param>
	protected override void vir_SelectTalkMenu(string mNextCommond) {
		if(mNextCommond == "Talk1") {
			strRuriTalkFlg = setStatusChage(strRuriTalkFlg, 1);
		}
	}


	/// <summary>
	/// 純粋仮想関数、背景コメントを出力するかどうか
	/// </summary>
	/// <param name="strTargetChara">キャラクター名</param>
	/// <returns>true:TalkScriptを発動するかどうか、false:発動しない</returns>
	protected override bool vir_chkComment(string strTargetChara) {
		switch(strTargetChara) {
		case "05":
			// 実施済の選択肢が１つだけ
			if(System.Linq.Enumerable.Count(strRuriTalkFlg.Where(c => c == '1')) == 1) {
				return true;
			}
			break;

		default:
			return false;
		}

		return false;
	}
}
