/*
 * Shows the paid shop's help popup. ViewDialog loads the CSV and plays the open animation without
 * setting any labels. Close, guarded by ClickFlg so only the first click counts, plays the cancel
 * sound, reports false through Evcallbacks_Bool and destroys the popup.
 */
using UnityEngine;

//========================================================================================
/// <summary>
/// class：PopUp_PaidShopHelper
/// 概要　：有料ショップのヘルプポップアップ
/// </summary>
//========================================================================================
public class PopUp_PaidShopHelper : PopUpManager
{
	#region Share

	//========================================================================================
	/// <summary>
	/// Functiion：ViewDialog()
	/// 概要　　　：外部からの呼び出し用メソッド
	/// </summary>
	//========================================================================================
	public void ViewDialog()
	{
		//CSVをロードしてDictionaryに保存
		//=================================
		CsvData_Load ();

		//ポップアップのオープン・アニメーション処理
		//=================================
		Play_OpenPopupAnimation ();
	}

	#endregion

	#region Protected

	protected override void Btn_Close_Click ()
	{
		if (!ClickFlg)
		{
		    return;
		}

		ClickFlg = false;

		AudioManager.instance._Play ("cancel");

		//コールバックを呼んで要求元に通知
		//=================================
		if (Evcallbacks_Bool != null) 
		{
			Evcallbacks_Bool(false);
		}

		//破棄処理
		//=================================
		DestroyPopup ();
	}

	#endregion
}
