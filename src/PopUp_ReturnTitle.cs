/*
 * Shows a confirmation popup for returning to the title screen. ViewDialog loads the CSV, sets the
 * title and info labels from columns 1 and 2 of the ReturnTitle row, clears the loaded data and
 * plays the open animation. Only Yes is overridden here: after the ClickFlg guard it plays the
 * button sound and reports true, without destroying the popup.
 */
using UnityEngine;

//========================================================================================
/// <summary>
/// class：PopUp_ReturnTitle
/// 概要　：タイトルへ戻る確認ポップアップ
/// </summary>
//========================================================================================
public class PopUp_ReturnTitle : PopUpManager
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

        CsvData_Load ();

        //CSVを利用したラベル格納メソッドの実行
        //=================================
        CsvData_SetLabel ("PopUpBase/Label/confirm_Title",
            0, //シート番号
            "ReturnTitle", //Listの行(sCSVAry[x, y])
            1); //Listの列(sCSVAry[x, y])

        CsvData_SetLabel ("PopUpBase/Label/confirm_Info",
            0, //シート番号
            "ReturnTitle", //Listの行(sCSVAry[x, y])
            2); //Listの列(sCSVAry[x, y])

            // This has to follow the CsvData_SetLabel calls, which read from the loaded data.
            CsvData_DictionaryClear ();


		//ポップアップのオープン・アニメーション処理
		//=================================
		Play_OpenPopupAnimation ();
	}

	#endregion

	#region Protected

	protected override void Btn_Yes_Click ()
	{
	    if (!ClickFlg)
	    {
	        return;
	    }

	    ClickFlg = false;

		AudioManager.instance._Play ("button");

		//コールバックを呼んで要求元に通知
		//=================================
		if (Evcallbacks_Bool != null) 
		{
			Evcallbacks_Bool(true);
		}
	}
	#endregion
}
