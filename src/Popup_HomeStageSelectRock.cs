/*
 * Tells the player that stage select is locked. Closing plays the cancel sound, reports false once
 * (guarded by ClickFlg) and destroys the popup.
 */
using UnityEngine;

public class Popup_HomeStageSelectRock : PopUpManager {

	public void ViewDialog()
	{
		//CSVファイル読み込み
		CsvData_Load();
		CsvData_SetLabel("PopUpBase/Label/confirm_Title", 0, "Popup_HomeStageSelectRock", 1);
		CsvData_SetLabel("PopUpBase/Label/confirm_Info", 0, "Popup_HomeStageSelectRock", 2);

		//ポップアップ表示用演出
		Play_OpenPopupAnimation();
	}
	//--------------------------------------------------------------------
	protected override void Btn_Close_Click()
	{
		if(ClickFlg == false){
			return;
		}
		ClickFlg = false;
		
		AudioManager.instance._Play("cancel");
		if(Evcallbacks_Bool != null)
		{
			Evcallbacks_Bool.Invoke(false);
		}
		
		//破棄
		DestroyPopup();
	}
}
