/*
 * Runs a stage that starts with movement off, four rooms listed as reachable and the "bar" track
 * set. The bar shows three background objects under the "bar" track, and every other room switches
 * to "tansaku1". The lobby and dining room follow a first-visit pattern: the first entry plays SA2
 * or SA3. Character "03" or "02" is placed on later entries, or when a later talk ends there.
 * Talk1 and Talk2 mark per-character flag strings that vir_chkComment counts.
 */
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// ステージ6-5の処理
/// </summary>
public class Stg_6_5 : StageBaseExtended_S6 {
	private bool bFast_bg_lobby_look;
	private bool bFast_bg_dining_look;

	public Stg_6_5()
	{

	}

	/// <summary>
	/// 純粋仮想関数 Start()時に実行
	/// </summary>
	protected override void vir_Start() {
		bMoveInPossible = false;

		// デフォルトで、メニューを開いておく
		SetFlg_DefaultMenuOpen();
		listStrMovePossiblePlace.Add("button_floor_"+strNowBg);
		listStrMovePossiblePlace.Add("button_floor_bg_bar");
		listStrMovePossiblePlace.Add("button_floor_bg_lobby");
		listStrMovePossiblePlace.Add("button_floor_bg_dining");

		AudioManager.instance._SetData_BGM("bar", 1f, true, false);
	}

	/// <summary>
	/// 仮想関数、選んだ背景オブジェクトを操作
	/// </summary>
	/// <param name="strTargetBg">選んだ背景の名称</param>
	protected override void setObjOpteBg(string strTargetBg) {
		switch(strTargetBg) {
		case "bg_bar":
			setBGM("bar");
			setBgObj("bg_bar_menou", true);
			setBgObj("bg_bar_kiriko", true);
			setBgObj("bg_bar_oosoto", true);
			break;
		// ロビーに移動
		case "bg_lobby":
			SetFlg_DefaultMenuOpen();
			// setBGM runs before the first-visit check, so the track changes even when the opening
			// talk plays and placement is skipped.
			setBGM("tansaku1");
			if(!bFast_bg_lobby_look) {
				bFast_bg_lobby_look = true;

				ctrAdvTalk("SA2");

				break;

			}

			// ロビーに司配置
			setStandCharaAllConfig("03", "bg_lobby");
			break;

		// ダイニングに移動
		case "bg_dining":
			setBGM("tansaku1");
			SetFlg_DefaultMenuOpen();
			if(!bFast_bg_dining_look) {
				bFast_bg_dining_look = true;

				ctrAdvTalk("SA3");

				break;
			}

			// ダイニングにアトリ配置
			setStandCharaAllConfig("02", "bg_dining");
			break;

		// Any background without its own case also gets "tansaku1", so only the bar keeps the
		// "bar" track.
		default:
			setBGM("tansaku1");
			break;

		}
	}


	/// <summary>
	/// 仮想関数、TALKを終了させる
	/// </summary>
	/// <param name="strTarget">キャラクター名</param>
	protected override void vir_EndTalkOption(string strTarget) {
		// SA4 and SA1 are checked before the room checks, so ending either never re-places a
		// character; SA4 only clears bCharaStandBg.
		if(strTarget.CompareTo("SA4") == 0) {
			bCharaStandBg = false;
			return;
		}

		if(strTarget.CompareTo("SA1") == 0) {
			resetStandChara();
			return;
		}


		// Both the room match and the flag are required, so a talk ending in the lobby places "03"
		// only after the lobby's opening talk has been started.
		if(Get_thisBackgroundName.CompareTo("bg_lobby") == 0 && bFast_bg_lobby_look) {
			setStandCharaAllConfig("03", "bg_lobby");
			return;
		}

		if(Get_thisBackgroundName.CompareTo("bg_dining") == 0 && bFast_bg_dining_look) {
			setStandCharaAllConfig("02", "bg_dining");
			return;
		}
	}

	/// <summary>
	/// 仮想関数、TALKメニューを作成する
	/// </summary>
	/// <param name="strTargetChara">キャラクター名</param>
	protected override void vir_makeTalkMenu(string strTargetChara) {
			// ロビーの司に対する選択肢
			if(strNowBg.CompareTo("bg_lobby") == 0) {
				splitTalkMenuText(49);
			}

			// ダイニングのアトリに対する選択肢
			if(strNowBg.CompareTo("bg_dining") == 0) {
				splitTalkMenuText(50);
			}
	}

	/// <summary>
	/// 仮想関数、選んだTALKメニューを操作する
	/// </summary>
	/// <param name="mNextCommond">選んだTALKメニュー</param>
	protected override void vir_SelectTalkMenu(string mNextCommond) {
		if(mNextCommond.CompareTo("Talk1") == 0) {
			// ロビーの司に対するTALK実施済
			strSihaininTalkFlg = setStatusChage(strSihaininTalkFlg, 1);
			return;
		}

		if(mNextCommond.CompareTo("Talk2") == 0) {
			// ダイニングのアトリに対するTALK実施済
			strAtoriTalkFlg = setStatusChage(strAtoriTalkFlg, 1);
			return;
		}
	}



	/// <summary>
	/// 純粋仮想関数、背景コメントを出力するかどうか
	/// </summary>
	/// <param name="strTargetChara">キャラクター名</param>
	/// <returns>true:TalkScriptを発動するかどうか、false:発動しない</returns>
	protected override bool vir_chkComment(string strTargetChara) {
		switch(strTargetChara) {
		case "03":
			// 実施済の選択肢が１つだけ
			if(System.Linq.Enumerable.Count(strSihaininTalkFlg.Where(c => c == '1')) == 1) {
				return true;
			}
			break;

		case "02":
			// 実施済の選択肢が１つだけ
			if(System.Linq.Enumerable.Count(strAtoriTalkFlg.Where(c => c == '1')) == 1) {
				return true;
			}
			break;

		default:
			return false;
		}

		return false;
	}
}
