/*
 * Sets up a kitchen stage where the player picks up the string and then questions ruri on three
 * topics. On start the stage allows moving in and resets the "item_string" flag to 0 through
 * PPManager. Stg_2_8 reads the same flag back to decide whether the string is carried over. Each
 * chosen talk topic marks one character of strRuriTalkFlg. When all three are marked, the end of
 * the next topic talk triggers the "SA3" talk and locks the search menu.
 */
using UnityEngine;
using System;
using System.Linq;

public class Stg_2_6 : StageBase {
	protected override void vir_Start() {
		bMoveInPossible = true;
		setMotikosiItem();
	}

	private void setMotikosiItem() {
		PPManager.instance.SetInt("item_string", 0, true);
	}

	protected override void setObjOpteBg(string strTargetBg) {
		switch (strTargetBg) {
		case "bg_kitchen":
			setBackground("item_string");
			setBgObj("bg_kitchen_ruri", true);
			break;
		default:
			break;
		}
	}

	protected override bool chkSpecialAction(string strTarget) {
		switch (strTarget) {
		case "item_string":
			bDeleteItemBg = true;
			// The string is queued for saving as well as announced by talk, so later stages can
			// see that it was taken.
			listStrGetItemSave.Add("item_string");
			ctrAdvTalk("SA2_item_string");
			return true;
		default:
			return false;
		}
	}

	protected override void vir_EndTalkOption(string mCommand) {
		switch (mCommand) {
		case "SA1":	// るりの調べ終わりざっくりセットアップ
			setStandCharaAllConfig("05", "bg_kitchen");
			bSearchMenuLock = true;
			bSearchMenuLockBtnOn = true;
			break;
		case "Talk1":
		case "Talk2":
		case "Talk3":
			// Counts the '1' characters in the flag string. For example, if the string holds three
			// '1's, every topic has been heard and the closing talk can begin. With only two,
			// nothing happens.
			if (strRuriTalkFlg.Where(c => c == '1').Count() == 3) {
				setFileBtnGrayOff();
				GC_GameManager.goComment.SetActive(false);
				ctrAdvTalk("SA3");
				bTalkMenuOpen = false;
				bSearchMenuLock = true;
			}
			break;
		}
	}

	protected override  bool vir_chkComment(string strTargetChara) {
		switch (strTargetChara) {
		case "03":
			if (strRuriTalkFlg.Where(c => c == '1').Count() == 3) {
				return true;
			} else {
				return false;
			}
		default:
			return false;
		}
	}

	protected override void vir_makeTalkMenu(string strTargetChara) {
		splitTalkMenuText(6);
	}

	protected override void vir_SelectTalkMenu(string mNextCommond) {
		if (mNextCommond == "Talk1") {
			// Each topic number is written into strRuriTalkFlg by setStatusChage. The result is
			// assigned back, so repeating a topic does not add a count.
			strRuriTalkFlg = setStatusChage(strRuriTalkFlg, 1);
		} else if (mNextCommond == "Talk2") {
			strRuriTalkFlg = setStatusChage(strRuriTalkFlg, 2);
		} else if (mNextCommond == "Talk3") {
			strRuriTalkFlg = setStatusChage(strRuriTalkFlg, 3);
		}
	}

	protected override void vir_NextTalk(string strText) {
		switch (strText) {
		case "CustomizeFunc00":
			AudioManager.instance._Play("normal");
			break;
		}
	}
}
