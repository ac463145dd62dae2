/*
 * Fills the title and body from columns 1 and 2 of the Gacha_Info01 row, opens the popup, and on
 * Yes plays a sound and reports true.
 */
using UnityEngine;

public class PopUp_Info01 : PopUpManager
{
	public void ShowDialog()
	{
		CsvData_Load ();
		CsvData_SetLabel("PopUpBase/Label/confirm_Title", 0, "Gacha_Info01", 1);
		CsvData_SetLabel("PopUpBase/Label/confirm_Info", 0, "Gacha_Info01", 2);
		Play_OpenPopupAnimation ();
	}

	protected override void Btn_Yes_Click ()
	{
		if (!ClickFlg)
			return;

		ClickFlg = false;
		AudioManager.instance._Play ("button");

		if (this.Evcallbacks_Bool != null) {
			this.Evcallbacks_Bool (true);
		}
	}
}
