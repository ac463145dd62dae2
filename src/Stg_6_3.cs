/*
 * Runs a stage where movement starts disabled and only the current room, the kitchen and the bar
 * are listed as reachable. The first entry into the kitchen or bar plays an opening talk (SA2 or
 * SA3) and does not place a character. The character ("05" in the kitchen, "04" in the bar) is
 * placed on any later entry, or when a later talk ends in that room. Picking Talk1 or Talk2
 * updates a per-character flag string, and vir_chkComment fires a comment only while exactly one
 * '1' appears in that string.
 */
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// ステージ6-3の処理
/// </summary>
public class Stg_6_3 : StageBaseExtended_S6 {
	private bool bFast_bg_kitchen_look;
	private bool bFast_bg_bar_look;

	public Stg_6_3()
	{

	}

	/// <summary>
	/// 純粋仮想関数 Start()時に実行
	/// </summary>
	protected override void vir_Start() {
		bMoveInPossible = false;

		// デフォルトで、メニューを開いておく
		SetFlg_DefaultMenuOpen();
		// Each button key is "button_floor_" plus a background name, so the current room stays
		// selectable alongside the kitchen and bar.
		listStrMovePossiblePlace.Add("button_floor_"+strNowBg);
		listStrMovePossiblePlace.Add("button_floor_bg_kitchen");
		listStrMovePossiblePlace.Add("button_floor_bg_bar");
	}

	/// <summary>
	/// 仮想関数、選んだ背景オブジェクトを操作
	/// </summary>
	/// <param name="strTargetBg">選んだ背景の名称</param>
	protected override void setObjOpteBg(string strTargetBg) {
		switch(strTargetBg) {
		// キッチンに移動
		case "bg_kitchen":
			SetFlg_DefaultMenuOpen();
			// The flag is set before the talk starts, so when SA2 ends, vir_EndTalkOption sees it
			// and places the character; the break skips placement on this first entry.
			if(!bFast_bg_kitchen_look) {
				bFast_bg_kitchen_look = true;

				ctrAdvTalk("SA2");

				break;

			}

			// キッチンにユリを配置
			setStandCharaAllConfig("05", "bg_kitchen");
			break;

		// バーに移動
		case "bg_bar":
			SetFlg_DefaultMenuOpen();
			if(!bFast_bg_bar_look) {
				bFast_bg_bar_look = true;

				ctrAdvTalk("SA3");

				break;
			}

			// バーにメノウ配置
			setStandCharaAllConfig("04", "bg_bar");
			break;
		}
	}


	/// <summary>
	/// 仮想関数、TALKを終了させる
	/// </summary>
	/// <param name="strTarget">キャラクター名</param>
	protected override void vir_EndTalkOption(string strTarget) {
		// SA1 clears stand characters and returns before the room checks, so its end never
		// re-places anyone.
		if(strTarget.CompareTo("SA1") == 0) {
			resetStandChara();
			return;
		}


		if(Get_thisBackgroundName.CompareTo("bg_kitchen") == 0 && bFast_bg_kitchen_look) {
			setStandCharaAllConfig("05", "bg_kitchen");
			return;
		}
		
		if(Get_thisBackgroundName.CompareTo("bg_bar") == 0 && bFast_bg_bar_look) {
			setStandCharaAllConfig("04", "bg_bar");
			return;
		}
	}

	/// <summary>
	/// 仮想関数、TALKメニューを作成する
	/// </summary>
	/// <param name="strTargetChara">キャラクター名</param>
	protected override void vir_makeTalkMenu(string strTargetChara) {
			// キッチンのユリに対する選択肢
			if(strNowBg.CompareTo("bg_kitchen") == 0) {
				splitTalkMenuText(47);
			}

			// バーのメノウに対する選択肢
			if(strNowBg.CompareTo("bg_bar") == 0) {
				splitTalkMenuText(48);
			}
	}

	/// <summary>
	/// 仮想関数、選んだTALKメニューを操作する
	/// </summary>
	/// <param name="mNextCommond">選んだTALKメニュー</param>
	protected override void vir_SelectTalkMenu(string mNextCommond) {
		if(mNextCommond.CompareTo("Talk1") == 0) {
			// キッチンのユリに対するTALK実施済
			strRuriTalkFlg = setStatusChage(strRuriTalkFlg, 1);
			return;
		}

		if(mNextCommond.CompareTo("Talk2") == 0) {
			// バーのメノウに対するTALK実施済
			strMenouTalkFlg = setStatusChage(strMenouTalkFlg, 1);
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
		case "05":
			// 実施済の選択肢が１つだけ
			if(System.Linq.Enumerable.Count(strRuriTalkFlg.Where(c => c == '1')) == 1) {
				return true;
			}
			break;

		case "04":
			// 実施済の選択肢が１つだけ
			if(System.Linq.Enumerable.Count(strMenouTalkFlg.Where(c => c == '1')) == 1) {
				return true;
			}
			break;

		default:
			return false;
		}

		return false;
	}
}
