/*
 * Builds the coin purchase dialog for a still: EarlyClear types get profile-based text and a fixed
 * placeholder sprite, while other stills show their own thumbnail. Buying fires the bool callback
 * once and destroys the popup.
 */
using UnityEngine;

public class PopUp_StillOpen : PopUpManager 
{
	[SerializeField] private UISprite uisStillThumbnail;
	private int Price; // コインの値段

	public PopUp_StillOpen() {}

	// ダイアログの条件設定
	public void ViewDialog( string mThumbnailSpriteName, string mStillType, string mPrice ) 
	{
		ClickFlg = true;
		CsvData_Load();

		// For EarlyClear types, the type string is the row key in CSV table 1, and its profile
		// name replaces "%A".
		if (0 <= mStillType.IndexOf("EarlyClear")) {
			string	ProfileName = CsvData_Get(1, mStillType, 1);
			string	Popup_StillInfo = CsvData_Get(0, "Popup_StillInfo_EarlyClear", 1).Replace("%A", ProfileName);
			CsvData_SetLabel("PopUpBase/Label/confirm_Title", 0,	"Popup_Title_EarlyClear",		1 );
			TextData_SetLabel("PopUpBase/Label/confirm_Info",		Popup_StillInfo );
			uisStillThumbnail.spriteName = "button_gallary_still_earlystill_nostill";		// 固定早出し
		}
		else {
			CsvData_SetLabel("PopUpBase/Label/confirm_Title", 0,	"Popup_Title_Still",		1);
			CsvData_SetLabel("PopUpBase/Label/confirm_Info", 0,		"Popup_StillInfo",			1);
			uisStillThumbnail.spriteName = mThumbnailSpriteName;							// 静止画専用
		}

		string	Popup_Contents_Open = CsvData_Get(0, "Popup_Contents_Open", 1).Replace("%C", mPrice);
		TextData_SetLabel("PopUpBase/Label/ContentsOpen", Popup_Contents_Open);

		// ポップアップが開く
		Play_OpenPopupAnimation();
	}

	/// はいボタンをクリック
	private void Btn_Buy_Coin() {
		// ClickFlg is set in ViewDialog, so the callback fires at most once per dialog.
		if(!ClickFlg){ return; }
		ClickFlg = false;
		AudioManager.instance._Play("button");
		if(null != Evcallbacks_Bool){
			Evcallbacks_Bool(true);
		}
		DestroyPopup();
	}
}
