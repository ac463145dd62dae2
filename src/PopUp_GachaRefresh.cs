/// <summary>
/// Shows the refresh confirmation with a title and message from the "Gacha_Refresh" CSV row. A Yes
/// tap is handled once: it plays the button sound, passes true to the bool callback and closes the
/// popup.
/// </summary>
public class PopUp_GachaRefresh : PopUpManager
{
	public void ShowDialog ()
	{
		CsvData_Load ();

		// タイトル設定
		CsvData_SetLabel ("PopUpBase/Label/confirm_Title", 0, "Gacha_Refresh", 1);

		// 文言設定
		CsvData_SetLabel ("PopUpBase/Label/confirm_Info", 0, "Gacha_Refresh", 2);

		Play_OpenPopupAnimation ();
	}

	protected override void Btn_Yes_Click ()
	{
		if (ClickFlg == false) {
			return;
		}
		ClickFlg = false;

		AudioManager.instance._Play ("button");

		if (Evcallbacks_Bool != null) {
			Evcallbacks_Bool (true);
		}

		DestroyPopup ();
	}
}
