/*
 * Shows a popup whose title and info text come from CSV rows and plays its open animation; closing
 * plays the cancel sound and destroys the popup, with ClickFlg letting close run only once.
 */
using UnityEngine;


public class PopUp_BGMRock : PopUpManager
{
	//オリジナル変数============
	private int		Price;


	public void ViewDialog() {
		ClickFlg = true;

		CsvData_Load();

		CsvData_SetLabel("PopUpBase/Label/confirm_Title",	0, "Popup_Title_BGM",	1);
		CsvData_SetLabel("PopUpBase/Label/confirm_Info",	0, "Popup_BGMInfo_Rock",	1);

		Play_OpenPopupAnimation();
	}

	//ポップアップを終了する
	protected override void Btn_Close_Click() {
		if (!ClickFlg)	return;	//2度押し防止
		ClickFlg = false;
		AudioManager.instance._Play("cancel");
		DestroyPopup();
	}

}
