/*
 * Three-view stage: bg_couple1 is the centre, and its arrows lead right to bg_couple2 and left to
 * bg_couple3, while each side view leads only back to the centre. The first entry to bg_couple2
 * plays SA2 and places character "29" afterwards; character "31" appears on bg_couple1 only after
 * SA1 ends. Talk1–3 and Talk4–6 mark topics in two flag strings. After any of these talks ends,
 * SA3 starts once both strings hold exactly three '1's.
 */
using UnityEngine;
using System.Linq;

//=========================================================================
//Ｓｔｇ_４_２
//=========================================================================
public class Stg_4_2 : StageBase
{
	/// <summary>
	/// View names compared with the current background in vir_setBgObj and vir_MoveViewAfter.
	/// </summary>
	string strViewChangeBgName1 = "bg_couple1";
	string strViewChangeBgName2 = "bg_couple2";
	string strViewChangeBgName3 = "bg_couple3";
	/// <summary>
	/// False until bg_couple2 is first entered; when true, later entries place character "29"
	/// instead of playing SA2.
	/// </summary>
	bool bFirstBg_couple2_Move;
	/// <summary>
	/// Set when SA1 ends; until then, entering bg_couple1 places no character.
	/// </summary>
	bool bFirstTalk;

	public Stg_4_2(){
	}

	protected override void vir_Start()
	{
		SetupChangeViewBtn();
		bMoveInPossible = true;
	}
	
	/// <summary>
	/// Empty override, so this stage does no audio setup in this hook.
	/// </summary>
	protected override void vir_setAudio()
	{
	}
	
	protected override void setObjOpteBg (string strTargetBg)
	{
		switch (strTargetBg) {
		case "bg_couple1":
			if (bFirstTalk) {
				setStandCharaAllConfig("31", "bg_couple1");
			}
			break;
		case "bg_couple2":
			if (bFirstBg_couple2_Move) { //２回目以降の移動ならば、これ実行
				setStandCharaAllConfig("29", "bg_couple2");
			} else { //１回目の移動ならば、これ実行
				bFirstBg_couple2_Move = true;
				ctrAdvTalk("SA2", -1);
			}
			break;
		case "bg_couple3":
			break;
		default:
			break;
		}
	}
	
	//	ボタンの追加
	void SetupChangeViewBtn ()
	{
		// Assigning onClick with = replaces any handler already on each arrow button.
		UIEventListener.Get(GC_GameManager.goSearchMenu.transform.Find("allow/right").gameObject).onClick = 
			(UnityEngine.GameObject sender) => {
				changeViewObj("right");
			};
		
		UIEventListener.Get(GC_GameManager.goSearchMenu.transform.Find("allow/left").gameObject).onClick = 
			(UnityEngine.GameObject sender) => {
				changeViewObj("left");
			};
	}
	
	protected override void vir_setBgObj(string strRightOrLeft) 
	{
		// Removes the "(Clone)" suffix so the instantiated background's name matches the view
		// names.
		string strNowBgName = goBackground.name.Replace("(Clone)", string.Empty);
		// couple1 right → couple2 and left → couple3; couple2 left → couple1; couple3 right →
		// couple1; every other direction is ignored.
		if (strNowBgName == this.strViewChangeBgName1) {
			if (strRightOrLeft == "right") {
				setBg(this.strViewChangeBgName2);
			}else if (strRightOrLeft == "left") {
				setBg(this.strViewChangeBgName3);
			}
		} else if (strNowBgName == this.strViewChangeBgName2) {
			if (strRightOrLeft == "left") {
				setBg(this.strViewChangeBgName1);
			}
		} else if (strNowBgName == this.strViewChangeBgName3) {
			if (strRightOrLeft == "right") {
				setBg(this.strViewChangeBgName1);
			}
		}
	}
	
	protected override void vir_MoveViewAfter ()
	{
		string strNowBgName = goBackground.name.Replace("(Clone)", string.Empty);
		// Only the arrows that vir_setBgObj acts on for the current view stay active; for example,
		// couple2 shows only the left arrow.
		if (strNowBgName == this.strViewChangeBgName2) {
			GC_GameManager.goSearchMenu.transform.Find("allow/left").gameObject.SetActive(true);
			GC_GameManager.goSearchMenu.transform.Find("allow/right").gameObject.SetActive(false);

		} else if (strNowBgName == this.strViewChangeBgName3) {
			GC_GameManager.goSearchMenu.transform.Find("allow/right").gameObject.SetActive(true);
			GC_GameManager.goSearchMenu.transform.Find("allow/left").gameObject.SetActive(false);

		} else if (strNowBgName == this.strViewChangeBgName1) {
			GC_GameManager.goSearchMenu.transform.Find("allow/right").gameObject.SetActive(true);
			GC_GameManager.goSearchMenu.transform.Find("allow/left").gameObject.SetActive(true);
		}	
	}
	
	protected override void vir_EndTalkOption (string mCommand)
	{
		switch (mCommand) {
		
		case "SA1":
			bFirstTalk = true;
			bSearchMenuLock = true;
			setStandCharaAllConfig("31", "bg_couple1");
			break;
			
		// After any of the six topics ends, both characters are checked; SA3 starts only when each
		// flag string holds exactly three '1's.
		case "Talk1":
		case "Talk2":
		case "Talk3":
		case "Talk4":
		case "Talk5":
		case "Talk6":
			// 会話メニューを選択し終わった時に、トルと啓子の話しを全て聞いたかどうかの確認後、ストーリー進行。

			//トル、啓子　コメント表示確認
			if (vir_chkComment("29") && vir_chkComment("31")) {

				bSearchMenuLock = true;
				ctrAdvTalk("SA3", -1);
			}
			break;
		case "SA2":
			bSearchMenuLock = true;
			setStandCharaAllConfig("29", "bg_couple2");
			break;
			
		default:
			break;
		}
	}
	
	protected override void vir_makeTalkMenu (string strTargetChara)
	{
		if (strNowBg == "bg_couple1") {
			splitTalkMenuText(26);
		} else if (strNowBg == "bg_couple2") {
			splitTalkMenuText(27);
		}
	}
	
	protected override void vir_SelectTalkMenu(string mNextCommond)
	{
		//トルの会話
		if (mNextCommond == "Talk1") {
			// Talk1–3 each mark one position in strToruTalkFlg, and Talk4–6 do the same in
			// strKyokoTalkFlg.
			strToruTalkFlg = setStatusChage(strToruTalkFlg, 1);	
		} else if (mNextCommond == "Talk2") {
			strToruTalkFlg = setStatusChage(strToruTalkFlg, 2);	
		} else if (mNextCommond == "Talk3") {
			strToruTalkFlg = setStatusChage(strToruTalkFlg, 3);	
		}
		
		//啓子の会話
		if (mNextCommond == "Talk4") {
			strKyokoTalkFlg = setStatusChage(strKyokoTalkFlg, 1);	
		} else if (mNextCommond == "Talk5") {
			strKyokoTalkFlg = setStatusChage(strKyokoTalkFlg, 2);	
		} else if (mNextCommond == "Talk6") {
			strKyokoTalkFlg = setStatusChage(strKyokoTalkFlg, 3);	
		}
		
	}

	//=============================================================================
	//「会話」メニューの「comment」表示をするかいなか
	//=============================================================================
	protected override bool vir_chkComment(string strTargetChara)
	{
		switch (strTargetChara) {
		case "29":
			// Exactly three '1's are required; fewer keeps this check, and the SA3 trigger, false.
			if (strKyokoTalkFlg.Where(c => c == '1').Count() == 3) { 
				return true;
			}
			return false;
			
		case "31":
			if (strToruTalkFlg.Where(c => c == '1').Count() == 3) { 
				return true;
			}
			return false;

		default:
			return false;
		}
	}
}
