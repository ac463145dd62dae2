/*
 * Runs the horizon stage with the manager character. At start it shows that character, hides the
 * search menu's left and right arrows and allows moving in. Three taps step through three talks,
 * and the third one's ending stands the character up for the talk menu. Once both Talk1 and Talk2
 * are marked, the talk menu switches to a second text set.
 */
using System;
using UnityEngine;
using System.Linq;

/************************************
 * 施錠5日 植物（施錠管理人）
 ************************************/
public class Stg_7_4 : StageBase
{
    int mTapCount_shihainin;
    bool flag = false;

    /************************************
	 * 開始時処理
	 ***********************************/
    protected override void vir_Start()
    {
        Setup_bg_horizon();
    }

    void Setup_bg_horizon()
    {
        goBackground.FindChild("bg_horizon_shihainin").SetActive(true);
        // With both arrows hidden, the player cannot page this background left or right from the
        // search menu.
        GC_GameManager.goSearchMenu.transform.Find("allow/left").gameObject.SetActive(false);
        GC_GameManager.goSearchMenu.transform.Find("allow/right").gameObject.SetActive(false);
        bMoveInPossible = true;
    }

    /************************************
	 * 特殊アクションにて呼ばれる会話分岐処理
	 ***********************************/
    protected override bool chkSpecialAction(string strTarget)
    {
        switch (strTarget)
        {
            case "bg_horizon_shihainin":
                // The count goes 0, 1, 2 and then stays at 2, so every tap from the third on
                // replays SA3.
                switch (mTapCount_shihainin)
                {
                    case 0:
                        ctrAdvTalk("SA_bg_horizon_shihainin");
                        mTapCount_shihainin++;
                        break;

                    case 1:
                        ctrAdvTalk("SA2_bg_horizon_shihainin");
                        mTapCount_shihainin++;
                        break;

                    case 2:
                        ctrAdvTalk("SA3_bg_horizon_shihainin");
                        break;
                }
                return true;
        }
        return false;
    }

    protected override void vir_EndTalkOption(string mCommand)
    {
        switch (mCommand)
        {
            case "SA3_bg_horizon_shihainin":
                setStandCharaAllConfig("03", "bg_horizon");
                bSearchMenuLock = true;
                bSearchMenuLockBtnOn = true;
                break;

            case "Talk1":
            case "Talk2":
                // Needs two positions of strSihaininTalkFlg set to '1', which vir_SelectTalkMenu
                // marks before the talk ends.
                if (strSihaininTalkFlg.Where(c => c == '1').Count() == 2) flag = true;
                break;
        }
    }

    protected override void vir_makeTalkMenu(string strTargetChara)
    {
        if (flag) {
            // The list is cleared only when switching to text 18, so the text-17 entries do not
            // remain alongside the new ones.
            listTalkMenu.Clear();
            splitTalkMenuText(18);
        } else {
            splitTalkMenuText(17);
        }
    }

    protected override void vir_SelectTalkMenu(string mNextCommond)
    {
        if (mNextCommond == "Talk1") strSihaininTalkFlg = setStatusChage(strSihaininTalkFlg, 1);
        else if (mNextCommond == "Talk2") strSihaininTalkFlg = setStatusChage(strSihaininTalkFlg, 2);
    }

    protected override void vir_NextTalk(string strNextCommand)
    {
        switch (strNextCommand)
        {
            case "CustomizeFunc00":	//タル形花を見る
                // Fades the character to alpha 0 over 0.5 seconds.
                TweenAlpha.Begin(goBackground.FindChild("bg_horizon_shihainin"), 0.5f, 0, 0);
                break;
        }
    }
}
