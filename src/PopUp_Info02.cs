/*
 * Works like the Info01 popup but uses the Gacha_Info02 row, and also copies strings from the
 * caller into extra labels.
 */
using UnityEngine;

public class PopUp_Info02 : PopUpManager
{
	public UILabel[] oArrayLabel;

	public void ShowDialog(string[] mArrayStr)
	{
		CsvData_Load ();
		CsvData_SetLabel("PopUpBase/Label/confirm_Title", 0, "Gacha_Info02", 1);
		CsvData_SetLabel("PopUpBase/Label/confirm_Info", 0, "Gacha_Info02", 2);
		Play_OpenPopupAnimation ();

		mArrayStr.EachWithIndex ((item, index) => {
			// Element 0 is skipped, so mArrayStr[i] goes into oArrayLabel[i-1]; for example, three
			// strings fill labels 0 and 1.
			if(index != 0)
				this.oArrayLabel[index - 1].text = item;
		});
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
