/*
 * Judges items presented for three questions by joining strFileTeijiCommond, "_" and the item
 * name. Each question accepts the same two notebooks but starts its own talk for each one. Every
 * branch closes the File footer menu first.
 */
using UnityEngine;

public class Stg_4_10 : StageBase
{
    #region 引数
    #endregion

    #region メソッド


    /// <summary>
    /// Question numbers other than 1 to 3 do nothing.
    /// </summary>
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
            case 3:
                setTeijiItem3(strTargetItem);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Question 1 uses the talk names without a suffix; a wrong item plays TeijiWrong.
    /// </summary>
    private void setTeijiItem1(string strTargetItem)
    {
        switch (strFileTeijiCommond + "_" + strTargetItem)
        {
            case "TeijiSuccess_item_prettynotebook":
                closeFooterMenu("File", string.Empty);
                ctrAdvTalk("TeijiSuccess_item_prettynotebook", -1);
                break;
            case "TeijiSuccess_item_simplenotebook":
                closeFooterMenu("File", string.Empty);
                ctrAdvTalk("TeijiSuccess_item_simplenotebook", -1);
                break;
            default:
                closeFooterMenu("File", string.Empty);
                ctrAdvTalk("TeijiWrong", -1);
                break;
        }
    }
    /// <summary>
    /// Question 2 adds suffix "3" for the pretty notebook and "2" for the simple one; a wrong item
    /// plays TeijiWrong2.
    /// </summary>
    private void setTeijiItem2(string strTargetItem)
    {
        switch (strFileTeijiCommond + "_" + strTargetItem)
        {
            case "TeijiSuccess_item_prettynotebook":
                closeFooterMenu("File", string.Empty);
                ctrAdvTalk("TeijiSuccess_item_prettynotebook3", -1);
                break;
            case "TeijiSuccess_item_simplenotebook":
                closeFooterMenu("File", string.Empty);
                ctrAdvTalk("TeijiSuccess_item_simplenotebook2", -1);
                break;
            default:
                closeFooterMenu("File", string.Empty);
                ctrAdvTalk("TeijiWrong2", -1);
                break;
        }
    }
    /// <summary>
    /// Question 3 reverses question 2's suffixes: "2" for pretty and "3" for simple; a wrong item
    /// plays TeijiWrong3.
    /// </summary>
    private void setTeijiItem3(string strTargetItem)
    {
        switch (strFileTeijiCommond + "_" + strTargetItem)
        {
            case "TeijiSuccess_item_prettynotebook":
                closeFooterMenu("File", string.Empty);
                ctrAdvTalk("TeijiSuccess_item_prettynotebook2", -1);
                break;
            case "TeijiSuccess_item_simplenotebook":
                closeFooterMenu("File", string.Empty);
                ctrAdvTalk("TeijiSuccess_item_simplenotebook3", -1);
                break;
            default:
                closeFooterMenu("File", string.Empty);
                ctrAdvTalk("TeijiWrong3", -1);
                break;
        }
    }

    #endregion
}
