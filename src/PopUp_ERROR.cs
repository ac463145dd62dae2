/*
 * Shows an error popup with the given code, logging it and reporting it to analytics before the
 * open animation; Yes sends true to the callback and keeps the popup, while Close sends false and
 * destroys it.
 */
using UnityEngine;

public class PopUp_ERROR :  PopUpManager
{
	public void ViewDialog(string mErrorCode)
	{
		 // 文字列のセット
        TextData_SetLabel ("PopUpBase/Label/confirm_Title","ERROR");
        TextData_SetLabel ("PopUpBase/Label/confirm_Info","ERROR:"+mErrorCode);
		Debug.Log (MyDebug.LogColor.Red("ERROR:"+mErrorCode));
		SetUnityAnalytics ("ERROR",mErrorCode,1);
        Play_OpenPopupAnimation ();
	}

	protected override void Btn_Yes_Click ()
	{
		// SEの再生
		AudioManager.instance._Play("button");
	
		if(Evcallbacks_Bool!=null)Evcallbacks_Bool(true);
	}

	protected override void Btn_Close_Click ()
	{
		// SEの再生
		AudioManager.instance._Play("cancel");
		
		// 親にデータを送信
		if(Evcallbacks_Bool!=null)Evcallbacks_Bool(false);

		DestroyPopup();
	}

}
