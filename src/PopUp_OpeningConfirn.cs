/*
 * Asks for confirmation before the opening plays, and reports Yes through the bool callback.
 */
using UnityEngine;

public class PopUp_OpeningConfirn : PopUpManager 
{
	public PopUp_OpeningConfirn() {}

	/// ダイアログの条件設定
	public void ViewDialog() 
	{
		CsvData_Load();
		CsvData_SetLabel("PopUpBase/Label/confirm_Title", 0, "Popup_Still_Opening_Confirn", 1);
		CsvData_SetLabel("PopUpBase/Label/confirm_Info", 0, "Popup_Still_Opening_Confirn", 2);

		// ポップアップが開く
		Play_OpenPopupAnimation();
	}

	/// はいボタンをクリック
	override protected void  Btn_Yes_Click() { 
		// ClickFlg lets only the first press through, ignoring repeated taps.
		if(!ClickFlg){ return; }
		ClickFlg = false;
		AudioManager.instance._Play("button");
		if(null != Evcallbacks_Bool){
			Evcallbacks_Bool(true);
		}
	}
}
