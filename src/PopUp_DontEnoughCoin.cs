/*
 * Shows a not-enough-coins popup with a CSV title and an info line whose "%C" is replaced by the
 * given price. The shop button reports true and the close button reports false through
 * Evcallbacks_Bool, and then the popup is destroyed.
 */
using UnityEngine;


public class PopUp_DontEnoughCoin : PopUpManager
{
	public void ViewDialog(string mPrice) {
        CsvData_Load();

		CsvData_SetLabel	("PopUpBase/Label/confirm_Title",	0, "DontEnoughCoin",	1);

		string strCell	= CsvData_Get(0,	"DontEnoughCoin",	2);
		strCell	= strCell.Replace("%C", mPrice);
		TextData_SetLabel	("PopUpBase/Label/confirm_Info",	 strCell);

		Play_OpenPopupAnimation();
	}

	protected void Btn_Click_Shop() {
		if (!ClickFlg)	return;	//2度押し防止
		ClickFlg = false;
		AudioManager.instance._Play("button");

		// The callback is optional, and the popup is destroyed whether or not one is set.
		if(Evcallbacks_Bool != null) {
			Evcallbacks_Bool(true);
		}

		DestroyPopup();


	}

	//ポップアップを終了する
	protected override void Btn_Close_Click() {
		if (!ClickFlg)	return;	//2度押し防止
		ClickFlg = false;
		AudioManager.instance._Play("cancel");

		if(Evcallbacks_Bool != null) {
			Evcallbacks_Bool(false);
		}

		DestroyPopup();
	}

}
