/*
 * Sets up a stage that calls setPowerGauge at start, shows three props on bg_gambler1, answers
 * items presented during the Teiji command and stores GamblerEnd when saving.
 */
using UnityEngine;

public class Stg_2_15 : StageBase
{
    ///--------
    /// メソッド
    ///--------
    /// <summary>
    /// Start
    /// </summary>
    override protected void vir_Start()
    {
        setPowerGauge();
    }

    override protected void setObjOpteBg(string strTargetBg)
    {
        switch (strTargetBg)
        {
            case ("bg_gambler1"):
                setBgObj("bg_gambler1_winebottle", true);
                setBgObj("bg_gambler1_zmgamblerpic", true);
                setBgObj("bg_gambler1_woodbox2", true);
                break;
            default:
                break;
        }
    }

    override protected void vir_setTeijiItem(string strTargetItem, int iQuestionNum)
    {
        // The lookup key joins the command and the item name, e.g. TeijiSuccess plus item_coral
        // gives TeijiSuccess_item_coral; every branch closes the footer's File menu before
        // starting its talk.
        switch (strFileTeijiCommond + "_" + strTargetItem)
        {
            case ("TeijiSuccess_item_coral"):
                closeFooterMenu(new string[] { "File", string.Empty });
                ctrAdvTalk("TeijiSuccess_item_coral");
                break;

            case ("TeijiSuccess_item_money"):
                closeFooterMenu(new string[] { "File", string.Empty });
                // Presenting item_money under TeijiSuccess plays the TeijiWrong_item_money talk,
                // and any pairing not listed plays TeijiWrong.
                ctrAdvTalk("TeijiWrong_item_money");
                break;

            default:
                closeFooterMenu(new string[] { "File", string.Empty });
                ctrAdvTalk("TeijiWrong");
                break;
        }
    }

    override protected void vir_FinishSaveData ()
    {
        // Stores 1 under GamblerEnd.
        PPManager.instance.SetInt ("GamblerEnd", 1);
    }
}
