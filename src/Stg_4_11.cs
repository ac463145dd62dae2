/*
 * Sets up the power gauge at start and judges items presented for two questions. Question 1
 * accepts only the theater script; question 2 answers every item as wrong.
 */
using UnityEngine;
using MyLib;

public class Stg_4_11 : StageBase {

    private bool bFirstPretty;
    private bool bFirstSimple;
    protected override void vir_Start()
    {
        setPowerGauge();
    }

    protected override void vir_setTeijiItem(string strTargetItem, int iQuestionNum)
    {
        switch (iQuestionNum)
        {
            case 1:
                setTeijiItem1(strTargetItem);
                break;
            case 2:
                setTeijiItem2(strTargetItem);
                break;
            default:
                break;
        }
    }

    private void setTeijiItem1(string strTargetItem)
    {
        switch (strFileTeijiCommond + "_" + strTargetItem)
        {
            // Along with the success talk, this sets bFirstPretty.
            case "TeijiSuccess_item_theaterscript":
                bFirstPretty = true;
                closeFooterMenu("File", string.Empty);
                ctrAdvTalk("TeijiSuccess_item_theaterscript", -1);
                break;
            default:
                closeFooterMenu("File", string.Empty);
                ctrAdvTalk("TeijiWrong", -1);
                break;
        }
    }
    /// <summary>
    /// Whatever item is presented, this closes the File footer menu and plays TeijiWrong.
    /// </summary>
    private void setTeijiItem2(string strTargetItem)
    {
        string strChkText = strFileTeijiCommond + "_" + strTargetItem;
        closeFooterMenu("File", string.Empty);
        ctrAdvTalk("TeijiWrong", -1);
    }

}
