/*
 * Runs a single-room stage where tapping the phonograph, tapping the window, holding item_record
 * and finishing both Atori talks together unlock scene SA2. chkTalk rechecks all four conditions
 * whenever a related scene or talk ends, so they can be met in any order.
 */
using System.Linq;
using System.Collections.Generic;
public class Stg_3_5 : StageBase
{
	private bool bTapPhonograph;
	private bool bTapWindow;
	protected override void vir_Start()
	{
		bMoveInPossible = true;
	}
	protected override bool chkSpecialAction(string strTarget)
	{
		switch (strTarget) {
		case ("tap_bg_atori_record"):
			// Without item_record, the tap falls through and returns false.
			if (listStrGetItem.Contains ("item_record")) {
				ctrAdvTalk ("SE2_tap_bg_atori_record",-1);
				return true;
			}
			break;
		case ("tap_bg_atori_phonograph"):
			bTapPhonograph = true;
			break;
		case ("tap_bg_atori_window"):
			// The first window tap only sets the flag and returns false. Every later tap returns
			// true.
			if (bTapWindow) {
				return true;
			}
			bTapWindow = true;
			return false;
		default:
			break;
		}
		return false;
	}
	protected override void vir_EndTalkOption(string mCommand)
	{
		switch (mCommand) {
		case "SA_tap_bg_atori_phonograph":
		case "SA_item_record":
		case "SA_tap_bg_atori_window":
			chkTalk ();
			break;
		case "Talk1":
		case "Talk2":
			chkTalk();
			break;
		case "SA1":
			setStandCharaAllConfig("02","bg_atori");
			bSearchMenuLock = true;
			break;
		default:
			break;
		}
	}
	private void chkTalk(){
		if(bTapPhonograph&&bTapWindow&&listStrGetItem.Contains ("item_record")){
			// Requires exactly two '1' characters in the Atori string, which Talk1 and Talk2 write
			// in vir_SelectTalkMenu.
			if (strAtoriTalkFlg.Where (c => c == '1').Count() == 2) {
				bSearchMenuLock = true;
				setFileBtnGrayOff ();
				ctrAdvTalk ("SA2",-1);}
		}
	}
	protected override void vir_makeTalkMenu (string strTargetChara)
	{
		splitTalkMenuText (10);
	}
	protected override void vir_SelectTalkMenu (string mNextCommond)
	{
		if(mNextCommond == "Talk1"){
			strAtoriTalkFlg = setStatusChage (strAtoriTalkFlg, 1);
		}else if(mNextCommond == "Talk2"){
			strAtoriTalkFlg = setStatusChage (strAtoriTalkFlg, 2);
		}
	}
	protected override bool vir_chkComment (string strTargetChara)
	{
		switch (strTargetChara) {
		case "02":
			if (strAtoriTalkFlg.Where (c => c == '1').Count() == 2) {
				return true;
			}else{
				return false;
			}
		default:
			return false;
		}
	}
	protected override void vir_NextTalk(string strTargetCommand)
	{
		switch (strTargetCommand){
		case "CustomizeFunc00":
			// The CustomizeFunc00 talk step removes item_record from listStrItem.
			listStrItem.Remove ("item_record");
			break;
		}
	}
}
