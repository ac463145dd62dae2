/*
 * Confirmation popup for buying a chapter's read-back. ViewDialog stores the price, writes the
 * message into the info label, shows the info panel and opens the popup. Btn_Buy_Coin is guarded
 * by ClickFlg against double taps, reports true to the registered callback and destroys the popup,
 * so the purchase itself is left to that callback.
 */
using UnityEngine;

public class PopUp_ReadBack : PopUpManager {

    /// <summary>
    /// Index 0 is the info panel and index 1 the check panel; each init method shows one of them
    /// and hides the other.
    /// </summary>
    [SerializeField]
    private GameObject[] BaseList; //InfoBase：購入前処理CheckBase：購入確認前処理

    private int iReadBackOpenPrice; //購入のお値段

    /// <summary>
	/// 処理の是非を聞く用のポップアップにメッセージを設定し、表示する
	/// 
	/// </summary>
	/// <param name="mstData">メッセージ</param>
	/// <param name="mPrice">購入のお値段</param>
	public void ViewDialog(string mstData,string mPrice)
    {
        // int.Parse throws if mPrice is not a plain integer string, and that happens before any
        // label is set.
        iReadBackOpenPrice = int.Parse(mPrice);//購入のお値段
        TextData_SetLabel("PopUpBase/InfoBase/Label/Label_Yomikaesi_03", mstData);
        InfoBaseInit();
        Play_OpenPopupAnimation();

    }

    /// 概要）ポップアップ表示時の初期化処理
    /// 詳細）ポップアップ表示時の初期化処理
	void InfoBaseInit()
    {
        ClickFlg = true;

        BaseList[0].SetActive(true);
        BaseList[1].SetActive(false);
    }

    /// 概要）購入前の確認
    /// 詳細）購入前の確認
	void CheckBaceInit()
    {
        ClickFlg = true;

        BaseList[0].SetActive(false);
        BaseList[1].SetActive(true);
    }



    //購入処理
    void Btn_Buy_Coin()
    {
        //2重通過防止
        if (ClickFlg == false)
        {
            return;
        }

		//クリック不可設定
		ClickFlg = false;

		//SE再生
		AudioManager.instance._Play("button");

        //bool返却
        if (null != Evcallbacks_Bool)
        {
            Evcallbacks_Bool(true);
        }

        DestroyPopup();
        

    }
}
