/*
 * Builds a coin purchase dialog for an early-clear profile from CSV text, and on purchase fires
 * the bool callback and destroys itself.
 */
using UnityEngine;

public class PopUp_ProfileOpen : PopUpManager 
{
	private int Price; // コインの値段

	public PopUp_ProfileOpen() {}

	/// ダイアログの条件設定
	public void ViewDialog( int mEarlyClearChapterNo, string mPrice )
	{
		// The custom format zero-pads the number: 3 gives "EarlyClearChapter03", the row key in
		// CSV table 1.
		string ChapterName = mEarlyClearChapterNo.ToString( "EarlyClearChapter00" );
		ClickFlg = true;
		CsvData_Load();
		string	ProfileName = CsvData_Get( 1, ChapterName, 1 );
		string	Popup_Info1 = CsvData_Get( 0, "Popup_ProfileInfo_EarlyClear", 1 ).Replace("%A", ProfileName);
		// The second info line is left empty once the Stage 8 true route has ended.
		string  Popup_Info2 = AppManager.instance.CheckEndFlg_Stage8_TrueRoute() ? string.Empty : CsvData_Get( 0, "Popup_ProfileInfo_EarlyClear2", 1 );
		CsvData_SetLabel( "PopUpBase/Label/confirm_Title", 0,	"Popup_Title_EarlyClear",		1 );
		TextData_SetLabel( "PopUpBase/Label/confirm_Info",		Popup_Info1 );
		TextData_SetLabel( "PopUpBase/Label/confirm_Info2",		Popup_Info2 );
		// "%C" in the template is replaced by the price string.
		string	Popup_Contents_Open = CsvData_Get( 0, "Popup_Contents_Open", 1 ).Replace("%C", mPrice);
		TextData_SetLabel( "PopUpBase/Label/ContentsOpen",			Popup_Contents_Open );

		// ポップアップが開く
		Play_OpenPopupAnimation();
	}

	/// はいボタンをクリック
	private void Btn_Buy_Coin()
	{
		if(!ClickFlg){ return; }
		ClickFlg = false;
		AudioManager.instance._Play("button");
		if(null != Evcallbacks_Bool){
			Evcallbacks_Bool(true);
		}
		DestroyPopup();
	}

}
