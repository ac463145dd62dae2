/*
 * Shows a return-home confirmation whose three labels come from indices 1 to 3 of the
 * "Popup_HomeReturn" entry. Yes plays a sound, fires the parameterless callback once and destroys
 * the popup.
 */
using UnityEngine;

public class Popup_HomeReturn : PopUpManager
{
	//----------------------------------
	public void ViewDialog()
	{
		CsvData_Load();

		CsvData_SetLabel("PopUpBase/Label/confirm_Title"	, 0, "Popup_HomeReturn", 1);
		CsvData_SetLabel("PopUpBase/Label/confirm_Info"	 , 0, "Popup_HomeReturn", 2);
		CsvData_SetLabel("PopUpBase/Label/confirm_Info2" , 0, "Popup_HomeReturn", 3);
		
		CsvData_DictionaryClear();
		Play_OpenPopupAnimation();
	}

	//----------------------------------
	override protected void Btn_Yes_Click()
	{
		// ClickFlg is cleared on the first tap, so repeated taps cannot fire the callback or
		// destroy twice.
		if(!ClickFlg)return;
		ClickFlg=false;

		AudioManager.instance._Play("button");
		// Callback Event
		if (Evcallbacks != null) Evcallbacks();
		// PopUp Destroy
		DestroyPopup();
	}


}
