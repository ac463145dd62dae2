/*
 * Starts the power gauge and shows the second picture in "bg_osoto1". It checks presented items
 * for question 1; question 2 does nothing.
 */
using UnityEngine;

public class Stg_3_10 : StageBase {
	public Stg_3_10() {
		
	}

	protected override void vir_Start() {
		setPowerGauge();
	}
	
	protected override void setObjOpteBg(string strTargetBg) {
		switch (strTargetBg) {
		case "bg_osoto1":
			goBackground.transform.Find ("bg_osoto1_picture2").gameObject.SetActive (true);
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// 提示問題
	/// </summary>
	/// <param name="strTargetItem"></param>
	/// <param name="iQuestionNum"></param>
	protected override void vir_setTeijiItem(string strTargetItem, int iQuestionNum) {
		switch (iQuestionNum) {
		case 1:
			setTeijiItem1(strTargetItem);
			break;
		case 2:
			setTeijiItem2(strTargetItem);
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// 提示問題１
	/// </summary>
	/// <param name="strTargetItem"></param>
	private void setTeijiItem1(string strTargetItem) {
		// The key joins the presentation command and the item name. For example, "TeijiSuccess"
		// and "item_schoolcard" give "TeijiSuccess_item_schoolcard". Every branch closes the file
		// footer first, and any other key plays "TeijiWrong".
		switch (strFileTeijiCommond + "_" + strTargetItem){
		case "TeijiSuccess_item_schoolcard":	// 学生証
			closeFooterMenu(new string[] { "File", string.Empty } );
			ctrAdvTalk("TeijiSuccess_item_schoolcard");
			break;
			
		case "TeijiSuccess_item_result":	// 調査結果画像
			closeFooterMenu(new string[] { "File", string.Empty } );
			ctrAdvTalk("TeijiSuccess_item_result");
			break;
			
		default:
			closeFooterMenu(new string[] { "File", string.Empty } );
			ctrAdvTalk("TeijiWrong");
			break;
		}
	}

	private void setTeijiItem2(string strTargetItem) {
		
	}
}
