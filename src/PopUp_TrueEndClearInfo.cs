/*
 * Fills the true-end clear popup's title and four info labels from the CSV text data, then plays
 * the open animation. Closing plays the cancel sound, reports false to the bool callback and
 * destroys the popup.
 */
using UnityEngine;

public class PopUp_TrueEndClearInfo : PopUpManager
{
	//----------------------------------
	public void ViewDialog()
	{
		CsvData_Load();
		
		CsvData_SetLabel("PopUpBase/Label/confirm_Title", 0,"Popup_Title"  , 1);
		CsvData_SetLabel("PopUpBase/Label_Info/confirm_Info1", 0, "Popup_Info_1" , 2);
		CsvData_SetLabel("PopUpBase/Label_Info/confirm_Info2", 0, "Popup_Info_2" , 2);
		CsvData_SetLabel("PopUpBase/Label_Info/confirm_Info3", 0, "Popup_Info_3" , 2);
		CsvData_SetLabel("PopUpBase/Label_Info/confirm_Info4", 0, "Popup_Info_4" , 2);
		
		Play_OpenPopupAnimation();
	}

	/// <summary>
	/// The false result sent here is what SM_LoadForGame.PoUpButtonEvent treats as the signal to
	/// run NextGameCheck again.
	/// </summary>
	override protected void Btn_Close_Click()
	{
		AudioManager.instance._Play("cancel");
		// Callback Event
		if (Evcallbacks_Bool != null) Evcallbacks_Bool(false);
		// PopUp Destroy
		DestroyPopup();
	}


}
