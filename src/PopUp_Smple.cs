/*
 * Tries out the PopUpManager helpers on a sample popup. ViewDialog sets the title and info from
 * the confirm_Title and confirm_Info_03 rows, then TextData_SetLabel overwrites the title with
 * fixed text, so the CSV title never shows. The buttons pass a ClickFlg guard: Yes reports true
 * and leaves the popup open, while No and Close report false and destroy it.
 */
using UnityEngine;

//========================================================================================
/// <summary>
/// class：PopUp_Smple
/// 概要　：ポップアップ簡易化プログラムの確認
/// </summary>
//========================================================================================
public class PopUp_Smple : PopUpManager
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
			"confirm_Title", //Listの行(sCSVAry[x, y])
			1); //Listの列(sCSVAry[x, y])

        // The fixed-text title set below must stay after the CSV title set, since whichever runs
        // last decides the label.
        CsvData_SetLabel ("PopUpBase/Label/confirm_Info",
                          0, //シート番号
			"confirm_Info_03", //Listの行(sCSVAry[x, y])
			1); //Listの列(sCSVAry[x, y])

        //ラベルのテキスト値を直接指定してタイトル文言を変更してみる
        //=================================
        TextData_SetLabel ("PopUpBase/Label/confirm_Title",
                                      "HogeHoge");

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

	    // Cleared before the callback so repeated taps on any button are ignored; Yes does not
	    // destroy the popup.
	    ClickFlg = false;

		AudioManager.instance._Play ("button");

		//コールバックを呼んで要求元に通知
		//=================================
		if (Evcallbacks_Bool != null) 
		{
			Evcallbacks_Bool(true);
		}
	}

	protected override void Btn_No_Click ()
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
		DestroyPopup();
	}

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
