/*
 * Sets up this stage's power gauge at start and shows bg_osoto1_picture2 whenever bg_osoto1 opens.
 * It judges items presented for two questions by joining strFileTeijiCommond, "_" and the item
 * name. For example, "TeijiSuccess" + "_" + "item_ironplate" gives the key that matches question
 * 1.
 */
using UnityEngine;

public class Stg_3_7 : StageBase {

    private bool bFirstQuestion;

    protected override void vir_Start()
    {
        setPowerGauge();
    }
    protected override void setObjOpteBg(string strTargetBg)
    {
        switch (strTargetBg)
        {
            case "bg_osoto1":
                goBackground.transform.Find("bg_osoto1_picture2").gameObject.SetActive(true);
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Question numbers other than 1 and 2 do nothing.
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
            default:
                break;
        }
    }

    /// <summary>
    /// Every branch closes the File footer menu before starting its talk.
    /// </summary>
    private void setTeijiItem1(string strTargetItem)
    {
        switch (strFileTeijiCommond + "_" + strTargetItem)
        {
            case "TeijiSuccess_item_ironplate":
                closeFooterMenu("File", string.Empty);
                ctrAdvTalk("TeijiSuccess_item_ironplate", -1);
                break;
            default:
                closeFooterMenu("File", string.Empty);
                ctrAdvTalk("TeijiWrong", -1);
                break;
        }
    }
    /// <summary>
    /// Question 2 takes either the fire hook or the fence, each with its own talk; anything else
    /// plays TeijiWrong2.
    /// </summary>
    private void setTeijiItem2(string strTargetItem)
    {
        switch (strFileTeijiCommond + "_" + strTargetItem)
        {
            case "TeijiSuccess_item_firehook":
                closeFooterMenu("File", string.Empty);
                ctrAdvTalk("TeijiSuccess_item_firehook", -1);
                break;
            case "TeijiSuccess_item_fence":
                closeFooterMenu("File", string.Empty);
                ctrAdvTalk("TeijiSuccess_item_fence", -1);
                break;
            default:
                closeFooterMenu("File", string.Empty);
                ctrAdvTalk("TeijiWrong2", -1);
                break;
        }
    }

}
