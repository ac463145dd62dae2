/*
 * Runs the bar stage with kiriko. The talk menu is built only on bg_bar, and each of Talk1 to
 * Talk3 marks one position of strKirikoTalkFlg. After each talk ends, vir_chkComment("07") checks
 * for three marked positions; when they are all there, the search menu locks and SA3 starts.
 * Ending SA1 puts character 07 on the bar.
 */
using System;
using UnityEngine;
using System.Linq;

/************************************
 * 施錠5日 Bar（桐子）
 ************************************/
public class Stg_7_6 : StageBase
{
    /************************************
	 * 開始時処理
	 ***********************************/
    protected override void vir_Start()
    {
    	bMoveInPossible = true;
    }

    /*********************************************
     * メニュー用リストを作る
     ********************************************/
    protected override void vir_makeTalkMenu(string strTargetChara)
    {
        // Any other background adds no entries here.
        if (strNowBg == "bg_bar")
            splitTalkMenuText(23);
    }

    /*********************************************
     * 選んだメニューを保存
     ********************************************/
    protected override void vir_SelectTalkMenu(string mNextCommond)
    {
        if (mNextCommond == "Talk1") strKirikoTalkFlg = setStatusChage(strKirikoTalkFlg, 1);
        else if (mNextCommond == "Talk2") strKirikoTalkFlg = setStatusChage(strKirikoTalkFlg, 2);
        else if (mNextCommond == "Talk3") strKirikoTalkFlg = setStatusChage(strKirikoTalkFlg, 3);
    }

    /*********************************************
     * コメント条件
     ********************************************/
    protected override bool vir_chkComment(string strTargetChara)
    {
        switch (strTargetChara)
        {
            case "07":
                // Needs three '1's, one for each of Talk1 to Talk3; repeating a topic marks the
                // same position again.
                if (strKirikoTalkFlg.Where(c => c == '1').Count() == 3) return true;
                return false;

            default:
                return false;
        }
    }

    protected override void vir_EndTalkOption(string strCommand)
    {
        switch (strCommand)
        {
            case "Talk1":
            case "Talk2":
            case "Talk3":
                // Reuses the comment condition, so SA3 starts on the ending of the third distinct
                // topic.
                if (vir_chkComment("07")) {
                    bSearchMenuLock = true;
                    ctrAdvTalk("SA3");
                }
                break;

            case "SA1":
                bSearchMenuLock = true;
                setStandCharaAllConfig("07", "bg_bar");
                break;
        }
    }
}
