/*
 * Shows a shared yes/no popup whose content is filled by the EndFlg component under the popup
 * base, then plays the open animation. Each button handler runs only while ClickFlg is true and
 * clears it first, so a second tap is ignored. Yes reports true to the registered callback and
 * does not destroy the popup itself; No and Close report false and destroy it.
 */
using UnityEngine;
using MyLibCSV;

//共通のポップアップ

public class PopUp_EndFlg : PopUpManager {


	/// <summary>
	/// 処理の是非を聞く用のポップアップにメッセージを設定し、表示する
	/// 
	/// </summary>
	public void ViewDialog()
    {

        goPopUpBase.transform.Find("EndFlg").GetComponent<EndFlg>().EndFlgDataSet();

        Play_OpenPopupAnimation();

    }

    protected override void Btn_Yes_Click()
    {
        // クリックのチェック
        if (ClickFlg == false)
        {
            return;
        }
        // クリック不可設定
        ClickFlg = false;

        //SE再生
        AudioManager.instance._Play("button");

        // クリック完了後処理の呼び出し
        if (null != Evcallbacks_Bool)
        {
            Evcallbacks_Bool(true);
        }
    }

    override protected void Btn_No_Click()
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

		// クリック完了後処理の呼び出し
		if (null != Evcallbacks_Bool)
		{
			Evcallbacks_Bool(false);
		}

		// ポップアップを削除する
		DestroyPopup();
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

        // クリック完了後処理の呼び出し
        if (null != Evcallbacks_Bool)
        {
            Evcallbacks_Bool(false);
        }

        // ポップアップを削除する
        DestroyPopup();
    }


}
