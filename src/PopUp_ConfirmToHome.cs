/*
 * Shows a return-home confirmation with CSV-loaded labels and an open animation; each button
 * reports its choice through Evcallbacks_Bool.
 */
using UnityEngine;

public class PopUp_ConfirmToHome : PopUpManager
{

	void Start(){
		ViewDialog();
	}
	
	public void ViewDialog(){
		//コンテンツ記述
		CsvData_Load();
		CsvData_SetLabel("PopUpBase/Label/confirm_Title",0,"ComfirmHomeTitle",1);
		CsvData_SetLabel("PopUpBase/Label/confirm_Info",0,"ComfirmHome",1);
		//アニメーション設定
		Play_OpenPopupAnimation();
	}

	protected override void Btn_Yes_Click(){
		// ClickFlg blocks repeated presses; Yes does not call DestroyPopup, unlike No and Close.
		if(!ClickFlg)return;		//連打無効
		ClickFlg = false;
		AudioManager.instance._Play("button");
		if(Evcallbacks_Bool != null){Evcallbacks_Bool(true);}
	}
	
	protected override void Btn_No_Click(){
		if(!ClickFlg)return;		//連打無効
		ClickFlg = false;
		AudioManager.instance._Play("cancel");
		if(Evcallbacks_Bool != null){Evcallbacks_Bool(false);}
		DestroyPopup();
	}

	protected override void Btn_Close_Click(){
		if(!ClickFlg)return;		//連打無効
		ClickFlg = false;
		AudioManager.instance._Play("cancel");
		if(Evcallbacks_Bool != null){Evcallbacks_Bool(false);}
		DestroyPopup();
	}
}
