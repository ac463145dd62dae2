/*
 * Single-view stage on bg_couple1, with both arrows hidden on every entry; character "29" is
 * placed only after SA1 ends. Presenting item_cube and item_theaterscript to chara_29_kyoko sets
 * bTalk_1 and bTalk_2, and every presentation plays the scene named by its key. When either of
 * those two scenes ends with both flags set, the search menu locks and SA3 starts.
 */
using UnityEngine;
using System.Linq;

//=========================================================================
//Ｓｔｇ_４_２０
//=========================================================================
public class Stg_4_20 : StageBase
{
	bool bTalk_1;
	bool bTalk_2;
	bool bFirstMoveCouple1;
	
	public Stg_4_20()
	{
		
	}

	protected override void vir_Start()
	{
		// Movement is allowed from the start.
		bMoveInPossible = true;
	}
	
	protected override void setObjOpteBg(string strTargetBg)
	{
		switch (strTargetBg) {
		case "bg_couple1":
			// Set by the end of SA1, so the character appears only on entries after that scene.
			if (bFirstMoveCouple1) {
				setStandCharaAllConfig("29", "bg_couple1");
			}
			
			// Both view arrows are hidden on every entry, whether or not the character is placed.
			GC_GameManager.goSearchMenu.transform.Find("allow/right").gameObject.SetActive(false);
			GC_GameManager.goSearchMenu.transform.Find("allow/left").gameObject.SetActive(false);
			break;
		default:
			break;
		}
	}
	
	protected override void vir_EndTalkOption (string mCommand)
	{
		switch (mCommand) {
		case "SA1":
			bFirstMoveCouple1 = true;
			bSearchMenuLock = true;
			setStandCharaAllConfig("29", "bg_couple1");
			break;
			
		case "TeijiTansaku-chara_29_kyoko-item_theaterscript":
		case "TeijiTansaku-chara_29_kyoko-item_cube":
			// For example, showing the cube first sets only bTalk_1 and no SA3 follows; showing
			// the script next sets bTalk_2 before its scene, so SA3 starts when that scene ends.
			if (bTalk_1 && bTalk_2) {
				bSearchMenuLock = true;
				ctrAdvTalk("SA3", -1);
			}
			break;
			
		default:
			break;
		}
	}
	
	protected override void vir_makeTalkMenu (string strTargetChara)
	{
		if (strNowBg == "bg_couple1") {
			splitTalkMenuText(34);
		}
	}
	
	protected override void vir_SelectTalkMenu(string mNextCommond)
	{
		//啓子の会話
		if (mNextCommond == "Talk1") {
			strKyokoTalkFlg = setStatusChage(strKyokoTalkFlg, 1);	
		}
		
	}

	//=============================================================================
	//「会話」メニューの「comment」表示をするかいなか
	//=============================================================================
	protected override bool vir_chkComment(string strTargetChara)
	{
		switch (strTargetChara) {
		case "29":
			// True only with exactly one '1' in strKyokoTalkFlg.
			if (strKyokoTalkFlg.Where(c => c == '1').Count() == 1) { 
				return true;
			}
			return false;
			
		default:
			return false;
		}
	}
	
	protected override void vir_setTeijiItemAtBg(string strTargetChara, string strTargetItem)
	{
		// The flag is set before the scene starts; other chara–item pairs set nothing but still
		// play the scene named by their key.
		switch ("TeijiTansaku-" + strTargetChara + "-" + strTargetItem) {
			
		case "TeijiTansaku-chara_29_kyoko-item_cube":
			bTalk_1 = true;
			break;

		case "TeijiTansaku-chara_29_kyoko-item_theaterscript":
			bTalk_2 = true;
			break;
			
		default:
			break;
		}
		
		string strConfigCommand = "TeijiTansaku-" + strTargetChara + "-" + strTargetItem;
		
		closeFooterMenu(new string[]{ "File" , "" });
		ctrAdvTalk(strConfigCommand, -1);
	}
}
