/*
 * Runs this stage's story events by overriding StageBase hooks. Entering a background either shows
 * characters or objects, or starts a one-time scene. Tapping bar objects and ending talks set
 * flags, and picking talk topics records them in per-character flag strings. bFlg_1 is set when
 * the "Talk1" talk ends, and bFlg_2 and bFlg_3 are set by tapping two bar objects. Once all three
 * are true, entering the bar or ending either of those tap scenes locks the search menu and starts
 * "SA5", so the same check is made in setObjOpteBg and vir_EndTalkOption.
 */
using UnityEngine;
using System.Linq;

//=========================================================================
//Ｓｔｇ_４_１２
//=========================================================================
public class Stg_4_12 : StageBase
{
	/// <summary>
	/// Set when the talk command "Talk1" ends; bFlg_2 and bFlg_3 are set by taps on bg_bar_oosoto
	/// and bg_bar_menou in chkSpecialAction.
	/// </summary>
	bool bFlg_1;
	bool bFlg_2;
	bool bFlg_3;

	/// <summary>
	/// Starts true, so the first kitchen entry plays SA2 instead of placing characters.
	/// </summary>
	bool bFirstMove_bg_kitchen = true;

	/// <summary>
	/// Stays false until the first bar entry, which plays SA4 once.
	/// </summary>
	bool bFirstTalkInBar = false;

	public Stg_4_12(){
	}

	protected override void vir_Start()
	{
		setMovePossible();
	}
	
	void setMovePossible() {
		// Move buttons allowed in this stage, plus the button of the current background taken from
		// strNowBg.
		listStrMovePossiblePlace.Add("button_floor_bg_dining");
		listStrMovePossiblePlace.Add("button_floor_bg_lobby");
		listStrMovePossiblePlace.Add("button_floor_bg_kitchen");
		listStrMovePossiblePlace.Add("button_floor_bg_bar");
		listStrMovePossiblePlace.Add("button_floor_" + strNowBg);
	}

	protected override void setObjOpteBg(string strTargetBg)
	{
		switch (strTargetBg) {
			
		case "bg_dining":
			setStandCharaAllConfig("02", "bg_dining");
			break;
			
		case "bg_lobby":
			break;
			
		case "bg_kitchen":
			if (bFirstMove_bg_kitchen) { //１回目の移動ならば、これ実行
				bFirstMove_bg_kitchen = false;
				// Character "05" is not placed here; the "SA2" case in vir_EndTalkOption places it
				// after the scene ends.
				ctrAdvTalk("SA2", -1);
			} else { //２回目以降の移動ならば、これ実行
				setStandCharaAllConfig("05", "bg_kitchen");
			}
			break;
			
		case "bg_bar":
			if (!bFirstTalkInBar) {
				bFirstTalkInBar = true;
				ctrAdvTalk("SA4", -1);
			}
			// The four bar objects are shown on every bar entry, whether or not SA4 started.
			setBgObj("bg_bar_oosoto", true);
			setBgObj("bg_bar_menou", true);
			setBgObj("bg_bar_kiriko", true);
			setBgObj("bg_bar_kyoko", true);
			// Handles re-entering the bar after all three flags were set elsewhere.
			if (bFlg_1 && bFlg_2 && bFlg_3) {
				bSearchMenuLock = true;
				ctrAdvTalk("SA5", -1);
			}
			break;
		case "bg_corridor":
			break;
		default:
			break;
		}
	}
	
	protected override void vir_EndTalkOption (string mCommand)
	{
		switch (mCommand) {
			
		case "SA2":
			bSearchMenuLock = true;
			setStandCharaAllConfig("05", "bg_kitchen");
			break;
			
		case "Talk1":
			bFlg_1 = true;
			break;
		case "SA_tap_bg_bar_oosoto":
		case "SA_tap_bg_bar_menou":
			// A tap sets its flag before starting its scene, so this check sees the new flag when
			// that scene ends. For example, with Talk1 and the oosoto tap done, tapping menou sets
			// bFlg_3 and SA5 follows its scene.
			if (bFlg_1 && bFlg_2 && bFlg_3) {
				bSearchMenuLock = true;
				ctrAdvTalk("SA5", -1);
			}
			break;
		default:
			break;
		}
	}
	
	protected override void vir_makeTalkMenu (string strTargetChara)
	{
		if (strNowBg == "bg_kitchen") {
			splitTalkMenuText(41);
			
		}
		if (strNowBg == "bg_dining") {
			splitTalkMenuText(42);
		}
	}
	
	protected override void vir_SelectTalkMenu(string mNextCommond)
	{
		if (mNextCommond == "Talk1") {
			// Talk1 and Talk2 mark positions 1 and 2 of one flag string; Talk3 marks position 1 of
			// another.
			strRuriTalkFlg = setStatusChage(strRuriTalkFlg, 1);
		}
		if (mNextCommond == "Talk2") {
			strRuriTalkFlg = setStatusChage(strRuriTalkFlg, 2);
		}
		if (mNextCommond == "Talk3") {
			strAtoriTalkFlg = setStatusChage(strAtoriTalkFlg, 1);
		}
	}

	//=============================================================================
	//「会話」メニューの「comment」表示をするかいなか
	//=============================================================================
	protected override bool vir_chkComment(string strTargetChara)
	{
		switch (strTargetChara) {
		case "05":
			// Needs exactly two '1' characters in strRuriTalkFlg; a count of one or three returns
			// false.
			if (strRuriTalkFlg.Where(c => c == '1').Count() == 2) { 
				return true;
			}
			return false;
			
		case "02":
			if (strAtoriTalkFlg.Where(c => c == '1').Count() == 1) { 
				return true;
			}
			return false;
			
		default:
			return false;
		}
	}
	
	protected override bool chkSpecialAction (string strTarget)
	{
		// Returns true for the four bar objects handled here and false for any other target; only
		// the oosoto and menou taps set flags.
		switch (strTarget) {
		case "bg_bar_oosoto":
			bFlg_2 = true;
			ctrAdvTalk("SA_tap_bg_bar_oosoto", -1);
			return true;
		case "bg_bar_menou":
			bFlg_3 = true;
			ctrAdvTalk("SA_tap_bg_bar_menou", -1);
			return true;
		case "bg_bar_kyoko":
			ctrAdvTalk("SA_tap_bg_bar_kyoko", -1);
			return true;
		case "bg_bar_kiriko":
			ctrAdvTalk("SA_tap_bg_bar_kiriko", -1);
			return true;
		default:
			break;
		}
		return false;
	}
}
