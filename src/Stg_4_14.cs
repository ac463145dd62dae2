/*
 * Runs a stage where the lobby and kitchen each play a scene on first entry, and later entries
 * place standing characters. The first bar entry places no one. Finished scenes in
 * vir_EndTalkOption lock the search menu and place the characters the first entries skipped, with
 * "SE_item_cube" placing the bar character. bg_couple1 is a single view with both arrows hidden.
 * Entering it plays SA7 until bPuzzleCube_Open is set by showing item_cube to chara_06_oosoto, and
 * tapping its corridor object plays SA7 at any time. Combining items while the cube is selected
 * plays "SA2_item_cube".
 */
using UnityEngine;
using System.Linq;

//=========================================================================
//Ｓｔｇ_４_１４
//=========================================================================
public class Stg_4_14 : StageBase
{
	bool bFirstMove_bg_kitchen = true;

	bool bFirstMove_bg_lobby = true;

	/// <summary>
	/// Set only when item_cube is presented to chara_06_oosoto; after that, entering bg_couple1 no
	/// longer starts SA7.
	/// </summary>
	bool bPuzzleCube_Open;

	bool bFirstMove_bg_bar = true;

	/// <summary>
	/// Background whose side arrows vir_MoveViewAfter hides after a view change.
	/// </summary>
	string strViewChangeBgName1 = "bg_couple1";

	public Stg_4_14(){
	}

	protected override void vir_Start()
	{
		setMovePossible();
	}
	
	void setMovePossible() {
		listStrMovePossiblePlace.Add("button_floor_bg_corridor");
		listStrMovePossiblePlace.Add("button_floor_bg_dining");
		listStrMovePossiblePlace.Add("button_floor_bg_lobby");
		listStrMovePossiblePlace.Add("button_floor_bg_kitchen");
		listStrMovePossiblePlace.Add("button_floor_bg_couple1");
		// Allowed move buttons, plus the current background's own button.
		listStrMovePossiblePlace.Add("button_floor_" + strNowBg);
	}

	protected override void setObjOpteBg(string strTargetBg)
	{
		switch (strTargetBg) {
			
		case "bg_dining":
			setStandCharaAllConfig("02", "bg_dining");
			break;
			
		case "bg_lobby":
			if (bFirstMove_bg_lobby) { //１回目の移動ならば、これ実行
				bFirstMove_bg_lobby = false;
				ctrAdvTalk("SA4", -1);
			} else { //２回目以降の移動ならば、これ実行
				setStandCharaAllConfig("03", "bg_lobby");
			}
			break;
			
		case "bg_kitchen":
			if (bFirstMove_bg_kitchen) { //１回目の移動ならば、これ実行
				bFirstMove_bg_kitchen = false;
				ctrAdvTalk("SA6", -1);
			} else { //２回目以降の移動ならば、これ実行
				setStandCharaAllConfig("05", "bg_kitchen");
			}
			break;
			
		case "bg_bar":
			// The first bar entry only clears the flag, with no scene and no character; character
			// "06" appears on later entries or when "SE_item_cube" ends.
			if (bFirstMove_bg_bar) { //１回目の移動ならば、これ実行
				bFirstMove_bg_bar = false;
			} else { //２回目以降の移動ならば、これ実行
				setStandCharaAllConfig("06", "bg_bar");
			}
			setBgObj("bg_bar_menou", true);
			break;
			
		case "bg_couple1":
			// Finds the BackgroundData row whose column 0 is "bg_couple1_4_14" and shows its
			// column 1 as the place name, so this stage uses its own row key for the label.
			int iRow = MyLibCSV.CSVMethod._GetIndex_Row(ref BackgroundData, "bg_couple1_4_14", 0);
			GC_GameManager.UilPlaceNameRabel.text = BackgroundData[iRow, 1];
			
			// Shows the bg_corridor object, whose tap chkSpecialAction turns into SA7.
			setBgObj("bg_corridor", true);
			
			if (!bPuzzleCube_Open) {
				ctrAdvTalk("SA7", -1);
			}
			
			break;
			
		default:
			break;
		}
	}
	
	protected override void vir_EndTalkOption (string mCommand)
	{
		switch (mCommand) {
			
		case "SA6":
			bSearchMenuLock = true;
			setStandCharaAllConfig("05", "bg_kitchen");
			break;
			
		// When "S1" ends, search and movement are both locked and ctrlFooterGray(false) is called.
		case "S1":
			bSearchMenuLock = true;
			bMoveInPossible = false;
			ctrlFooterGray(false);
			break;
			
		case "SE_item_cube":
			bSearchMenuLock = true;
			setStandCharaAllConfig("06", "bg_bar");
			break;
		
		case "SA4":
			bSearchMenuLock = true;
			setStandCharaAllConfig("03", "bg_lobby");
			break;

			default:
			break;
		}
	}
	
	protected override void vir_makeTalkMenu (string strTargetChara)
	{
		if (strNowBg == "bg_bar") {
			splitTalkMenuText(43);
		}
		if (strNowBg == "bg_lobby") {
			splitTalkMenuText(44);
		}
		if (strNowBg == "bg_dining") {
			splitTalkMenuText(45);
		}
		if (strNowBg == "bg_kitchen") {
			splitTalkMenuText(46);
		}
	}
	
	protected override void vir_SelectTalkMenu(string mNextCommond)
	{
		if (mNextCommond == "Talk1") {
			strOsotoTalkFlg = setStatusChage(strOsotoTalkFlg, 1);
		}
		if (mNextCommond == "Talk2") {
			strSihaininTalkFlg = setStatusChage(strSihaininTalkFlg, 1);
		}
		if (mNextCommond == "Talk3") {
			strAtoriTalkFlg = setStatusChage(strAtoriTalkFlg, 1);
		}
		if (mNextCommond == "Talk4") {
			strRuriTalkFlg = setStatusChage(strRuriTalkFlg, 1);
		}
	}

	//=============================================================================
	//「会話」メニューの「comment」表示をするかいなか
	//=============================================================================
	protected override bool vir_chkComment(string strTargetChara)
	{
		switch (strTargetChara) {
		case "05":
			// Every case needs exactly one '1' in that character's flag string; a second marked
			// topic makes it false again.
			if (strRuriTalkFlg.Where(c => c == '1').Count() == 1) { 
				return true;
			}
			return false;
			
		case "02":
			if (strAtoriTalkFlg.Where(c => c == '1').Count() == 1) { 
				return true;
			}
			return false;
			
		case "03":
			if (strSihaininTalkFlg.Where(c => c == '1').Count() == 1) { 
				return true;
			}
			return false;
			
		case "06":
			if (strOsotoTalkFlg.Where(c => c == '1').Count() == 1) { 
				return true;
			}
			return false;
			
		default:
			return false;
		}
	}

	//=============================================================================
	//バックグラウンドで、ストーリー進行のトリガーをいれる。
	//今回はパズルのキューブ。
	//=============================================================================
	protected override void vir_setTeijiItemAtBg(string strTargetChara, string strTargetItem)
	{
		// The key is "TeijiTansaku-<chara>-<item>"; for example, chara_06_oosoto with item_cube
		// gives "TeijiTansaku-chara_06_oosoto-item_cube", the only key that changes state here.
		switch ("TeijiTansaku-" + strTargetChara + "-" + strTargetItem) {
		
		case "TeijiTansaku-chara_06_oosoto-item_cube":
			bPuzzleCube_Open = true;
			break;
			
		default:
			break;
		}
		
		// Every presentation, matching or not, closes the footer and plays the scene named by the
		// same key.
		string strConfigCommand = "TeijiTansaku-" + strTargetChara + "-" + strTargetItem;
		
		closeFooterMenu(new string[]{ "File" , "" });
		ctrAdvTalk(strConfigCommand, -1);
	}
	
	protected override bool chkSpecialAction (string strTarget)
	{
		switch (strTarget) {
			
		case "bg_bar_menou":
			ctrAdvTalk("SE_tap_bg_bar_menou", -1);
			return true;
			
		case "bg_corridor":
			ctrAdvTalk("SA7", -1);
			return true;

		default:
			break;
		}
		return false;
	}
	
	protected override void setItemGousei()
	{
		//テキスト中ならば、スルー
		if (bTalkingFlg) {
			return;
		}
		
		//アイテムゲット確認中ならば、スルー
		if(bCtrlGetItem) {
			return;
		}

		// The selected item is identified by the texture name on the "Texture" child of
		// goItemBack.
		string strItemIconTextureName = GC_GameManager.goItemBack.transform.Find("Texture").gameObject.GetComponent<UITexture>().mainTexture.name.ToString();

		// Any item other than the cube does nothing.
		if(strItemIconTextureName == "item_cube") { //アイテムがキューブか確認
			closeFooterMenu(new string[]{ "File" , "" });
			ctrAdvTalk("SA2_item_cube", -1);
			return;
		}
	}
	
	protected override void vir_MoveViewAfter ()
	{
		// The "(Clone)" suffix added to instantiated objects is removed so the name can be
		// compared with strViewChangeBgName1.
		string strNowBgName = goBackground.name.Replace("(Clone)", string.Empty);
		if (strNowBgName == this.strViewChangeBgName1) {
			
			// In this stage bg_couple1 has no side views, so both arrows are hidden.
			GC_GameManager.goSearchMenu.transform.Find("allow/right").gameObject.SetActive(false);
			GC_GameManager.goSearchMenu.transform.Find("allow/left").gameObject.SetActive(false);
		}
	}
}
