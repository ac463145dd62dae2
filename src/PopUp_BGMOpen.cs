/*
 * Confirmation pop-up for unlocking the music section. ViewDialog fills its labels from CSV text,
 * inserts the price and plays the open animation. Each button reports yes or no to the registered
 * bool callback and then destroys the pop-up.
 */
using UnityEngine;
using System;

public class PopUp_BGMOpen : PopUpManager
{
    private int Price;

    public PopUp_BGMOpen()
    {
    }

    #region // ----------------------- [ Dialog process ] -----------------------

    // -----------------------------------------------------------------------------
    // Method : ViewDialog()
    // Args :   mPrice
    // Return : void　(none)
    // -----------------------------------------------------------------------------
    public void ViewDialog(string mPrice)
    {
        // ClickFlg lets only the first button press act. Both handlers clear it before calling
        // back, so a double tap cannot report twice.
        ClickFlg = true;
        CsvData_Load();
        CsvData_SetLabel("PopUpBase/Label/confirm_Title", 0, "Popup_Title_BGM", 1);
        CsvData_SetLabel("PopUpBase/Label/confirm_Info", 0, "Popup_BGMInfo", 1);
        // Every %C in the text is replaced with the price string. A text of "Open for %C" with
        // price 300 reads "Open for 300".
        string str = CsvData_Get(0, "Popup_Contents_Open", 1, true).Replace("%C", mPrice);
        TextData_SetLabel("PopUpBase/Label/ContentsOpen", str);

        Play_OpenPopupAnimation();
    }

    // -----------------------------------------------------------------------------
    // Method : Btn_Buy_Coin()
    // Args :   Nothing
    // Return : void　(none)
    // -----------------------------------------------------------------------------
    private void Btn_Buy_Coin()
    {
        if (!ClickFlg) return;

        ClickFlg = false;
        AudioManager.instance._Play("button");
        //ºiNNbNóÌ
        if (Evcallbacks_Bool != null)
        {
            // True leads BuyCoinEvent to check and charge the coins; the callback runs before this
            // pop-up is destroyed.
            Evcallbacks_Bool(true);
        }
        DestroyPopup();
    }

    // -----------------------------------------------------------------------------
    // Btn_Close_Click()
    // Optidmnj
    // -----------------------------------------------------------------------------
    protected override void Btn_Close_Click()
    {
        if (!ClickFlg) return;

        ClickFlg = false;
        AudioManager.instance._Play("cancel");
        //ºiNNbNóÌ
        if (Evcallbacks_Bool != null)
        {
            // False passes through BuyCoinEvent to Vi_BuyCoin without any charge.
            Evcallbacks_Bool(false);
        }
        DestroyPopup();
    }

    #endregion

}
