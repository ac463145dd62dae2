/*
 * Runs a short gambler3 stage where talking to both "shihainin" and "gambler" leads on to "SA2".
 * Taps only record flags and leave handling to the default path. Item combining does nothing
 * beyond its early returns.
 */
using UnityEngine;

public class Stg_2_9 : StageBase {
	/// <summary>
	/// "tap_bg_gambler3_shihaininの会話アリSE"
	/// </summary>
	private bool bTapShihainin = false;

	/// <summary>
	/// "tap_bg_gambler3_gamblerの会話アリSE
	/// </summary>
	private bool bTapGambler = false;

	
	// Use this for initialization
	protected override void vir_Start () {
		bMoveInPossible = true;
	}
	
	protected override void vir_setAudio() {
		
	}

	/// <summary>
	/// Always returns false, so the default tap handling still runs after the flag is set.
	/// </summary>
	protected override bool chkSpecialAction(string strTarget) {
		switch (strTarget) {
		case "tap_bg_gambler3_shihainin":
			bTapShihainin = true;
			break;
		case "tap_bg_gambler3_gambler":
			bTapGambler = true;
			break;
		}

		return false;
	}

	protected override void setObjOpteBg(string strTargetBg) {
		switch (strTargetBg) {
		case "bg_gambler3":
			setBgObj("bg_gambler3_people", true);
			setBgObj("bg_gambler3_zmhorseracing", true);
			setBgObj("bg_gambler3_zmtoolput", true);
			break;
		default:
			break;
		}
	}

	protected override void vir_setBgZmOpt(string strZoomName) {
		
	}

	protected override void setItemGousei() {
		if (bTalkingFlg) {
			return;
		} else if (bCtrlGetItem) {
			return;
		}
	}

	protected override void vir_EndTalkOption(string mCommand) {
		switch (mCommand) {
		case "SE_tap_bg_gambler3_shihainin":
		case "SA_tap_bg_gambler3_gambler":
			// Both people must have been tapped. Whichever of their talks ends second locks the
			// search menu and starts "SA2".
			if (bTapShihainin && bTapGambler) {
				bSearchMenuLock = true;
				ctrAdvTalk("SA2");
			}
			break;
		}
	}

	/// <summary>
	/// アイテム入手処理
	/// </summary>
	/// <param name="strItemName"></param>
	/// <returns></returns>
	protected override bool vir_ctrlGetItem (string strItemName) {
		return false;
	}

	protected override  void vir_NextTalk (string strNextCommand) {
		
	}
}
