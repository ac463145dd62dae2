/*
 * Shown when a special story sample read has ended. The shop button reports true and the close
 * button reports false through Evcallbacks_Bool, and both then destroy the popup. ClickFlg makes
 * only the first tap count.
 */
using UnityEngine;
using MyLib;

public class PopUp_SpecialStorySampleEnd : PopUpManager {

	public void ViewDialog()
	{
		//CSVファイル読み込み
		CsvData_Load();
		CsvData_SetLabel("PopUpBase/Label/confirm_Title", 0, "SpecialStoryTitle", 1);
		CsvData_SetLabel("PopUpBase/Label/confirm_Info", 0, "PopUp_SpecialStorySampleEnd", 1);

		//ポップアップ表示用演出
		Play_OpenPopupAnimation();
	}
	//--------------------------------------------------------------------
	protected void Btn_Shop_Click()
	{
		// Clearing ClickFlg before anything else stops a second tap from invoking the callback
		// twice.
		if(ClickFlg == false){
			return;
		}
		ClickFlg = false;

		AudioManager.instance._Play("button");

		if(Evcallbacks_Bool != null)
		{
			Evcallbacks_Bool.Invoke(true);
		}

		//破棄
		DestroyPopup();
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
