/*
 * Shows the hint popup for special story 7 by filling its title and body labels from CSV rows and
 * playing the open animation. Closing it plays the cancel sound, reports false to any registered
 * callback and destroys the popup.
 */
using UnityEngine;

///<summary>
/// スペシャルストーリー7のヒントポップアップの処理
/// 概要）スペシャルストーリー7のヒントポップアップの処理
/// 詳細）スペシャルストーリー7のヒントポップアップの処理
///</summary>


public class Hint_SpecialStory7Ctrl : PopUpManager
{
    public void ViewDialog()
    {
        CsvData_Load();
        // Both labels read column 1 of their CSV rows, so the data must be loaded first.
        CsvData_SetLabel("PopUpBase/Label/confirm_Title", 0, "Hint_SpecialStory7Index",1);
        CsvData_SetLabel("PopUpBase/Label/confirm_Info", 0, "Hint_SpecialStory7Main", 1);
        CsvData_DictionaryClear();
        Play_OpenPopupAnimation();
    }

	override protected void Btn_Close_Click()
	{
		// クリックのチェック
		if (ClickFlg == false)
		{
			return;
		}
		// クリック不可設定
		ClickFlg = false;

		//SE再生
		AudioManager.instance._Play("cancel");

		// ポップアップを抜けたらやりたい処理
		if (null != Evcallbacks_Bool)
		{
			Evcallbacks_Bool(false);
		}

		// ポップアップを削除する
		DestroyPopup();
	}

}
