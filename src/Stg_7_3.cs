/*
 * Runs the lobby stage, where the talk menu with the manager character tracks four talk topics in
 * strSihaininTalkFlg. Each selected topic marks its position in that string before the talk ends.
 * When a talk ends, the code checks whether four positions are '1'; if so it hides the comment,
 * closes the talk menu, locks search and starts SA3. Finishing Talk3 switches the menu to a larger
 * text set.
 */
using System;
using UnityEngine;
using System.Linq;

/************************************
 * 施錠5日 Lobby
 ************************************/
public class Stg_7_3 : StageBase
{
    /************************************
	 * 開始時処理
	 ***********************************/
    protected override void vir_Start()
    {
    	bMoveInPossible = true;
    }

    protected override void vir_EndTalkOption(string mCommand)
    {
        switch (mCommand)
        {
            case "SA1":
                // Ending SA1 puts character 02 on bg_lobby and locks the search menu with its lock
                // button shown.
                setStandCharaAllConfig("02", "bg_lobby");
                bSearchMenuLock = true;
                bSearchMenuLockBtnOn = true;
                break;

            case "Talk1":
            case "Talk2":
            case "Talk3":
            case "Talk4":
                // Talk3 sets isTalk_3_Open, which makes vir_makeTalkMenu build from text 29
                // instead of text 8.
                if (mCommand == "Talk3") isTalk_3_Open = true;
                // vir_SelectTalkMenu has already marked the current topic. For example, ending the
                // fourth distinct topic brings the count of '1's to 4 and starts SA3.
                if (strSihaininTalkFlg.Where(c => c == '1').Count() == 4) {
                    GC_GameManager.goComment.SetActive(false);
                    ctrAdvTalk("SA3");
                    bTalkMenuOpen = false;
                    bSearchMenuLock = true;
                }
                break;
        }
    }

    /// <summary>
    /// False until a Talk3 ending is reached, and nothing here clears it again.
    /// </summary>
    bool isTalk_3_Open;
    /*********************************************
     * メニュー用リストを作る
     ********************************************/
    protected override void vir_makeTalkMenu(string strTargetChara)
    {
        if (isTalk_3_Open) splitTalkMenuText(29);
        else splitTalkMenuText(8);
    }

    /*********************************************
     * 選んだメニューを保存
     ********************************************/
    protected override void vir_SelectTalkMenu(string mNextCommond)
    {
        // Talk1 to Talk4 each mark position 1 to 4. Picking the same topic again marks the same
        // position, so repeats do not raise the count.
        if (mNextCommond == "Talk1")
            strSihaininTalkFlg = setStatusChage(strSihaininTalkFlg, 1);
        else if (mNextCommond == "Talk2")
            strSihaininTalkFlg = setStatusChage(strSihaininTalkFlg, 2);
        else if (mNextCommond == "Talk3")
            strSihaininTalkFlg = setStatusChage(strSihaininTalkFlg, 3);
        else if (mNextCommond == "Talk4")
            strSihaininTalkFlg = setStatusChage(strSihaininTalkFlg, 4);
    }

    /*********************************************
     * コメント条件
     ********************************************/
    protected override bool vir_chkComment(string strTargetChara)
    {
        switch (strTargetChara)
        {
            case "03":
                // Uses the same four-'1' condition as the SA3 trigger.
                if (strSihaininTalkFlg.Where(c => c == '1').Count() == 4) return true;
                return false;

            default:
                return false;
        }
    }
}
