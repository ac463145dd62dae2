/*
 * Shows a confirmation popup for clearing the cache. ViewDialog fills the title and two info
 * labels from columns 1 to 3 of the PopUp_CacheClear row before the open animation. Yes invokes
 * the parameterless Evcallbacks and then destroys the popup, while No destroys it without any
 * callback. Neither handler checks ClickFlg.
 */
using UnityEngine;

//========================================================================================
/// <summary>
/// class：PopUp_CacheClear
/// 概要　：キャッシュクリア確認ポップアップ
/// </summary>
//========================================================================================
public class PopUp_CacheClear : PopUpManager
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

		//CSVを利用したラベル格納メソッドの実行
		//=================================
		CsvData_SetLabel ("PopUpBase/Label/confirm_Title",
                          0, //シート番号
                          "PopUp_CacheClear", //Listの行(sCSVAry[x, y])
                          1); //Listの列(sCSVAry[x, y])

        CsvData_SetLabel ("PopUpBase/Label/confirm_Info",
                          0, //シート番号
                          "PopUp_CacheClear", //Listの行(sCSVAry[x, y])
                          2); //Listの列(sCSVAry[x, y])

        CsvData_SetLabel ("PopUpBase/Label/confirm_Info2",
                          0, //シート番号
                          "PopUp_CacheClear", //Listの行(sCSVAry[x, y])
                          3); //Listの列(sCSVAry[x, y])

		//ポップアップのオープン・アニメーション処理
		//=================================
		Play_OpenPopupAnimation ();
	}

	#endregion

	#region Protected

	/// <summary>
	/// The receiver is notified before DestroyPopup is called.
	/// </summary>
	protected override void Btn_Yes_Click ()
	{
		AudioManager.instance._Play ("button");

		//コールバックを呼んで要求元に通知
		//=================================
		if (Evcallbacks != null) 
		{
			Evcallbacks();
		}

		//破棄処理
		//=================================
		DestroyPopup ();
	}

	protected override void Btn_No_Click ()
	{
		AudioManager.instance._Play ("cancel");



		//破棄処理
		//=================================
		DestroyPopup ();
	}

	#endregion
}
