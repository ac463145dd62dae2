/*
 * Runs the dining-table bar stage. Taps on menou and ruri step through numbered talks, and four
 * talk endings each set one slot of a four-flag array. Once CheckArrayFlag passes, the search menu
 * locks and SA4 starts. When SA4 ends, the code blocks taps, plays the still14 animation, and
 * starts SA5 when the animation finishes. On stage finish it saves still14 as seen.
 */
using System;
using UnityEngine;

/************************************
 * 施錠5日 バー（食卓）
 ************************************/
public class Stg_7_30 : StageBase
{
    /// <summary>
    /// Both counters start at 1 because the talk names are numbered from 1 and are built from these
    /// values.
    /// </summary>
    int mTapCount_menou = 1;
    int mTapCount_ruri = 1;
    bool isShowSA4;

    /************************************
	 * 開始時処理
	 ***********************************/
    protected override void vir_Start()
    {
    	bMoveInPossible = true;
        //列挙子ステータスの初期化
        InitArrayFlag(4);
    }

    //動けるマスの設定
    void setMovePossible()
    {
        listStrMovePossiblePlace.Add("button_floor_bg_kitchen");
        listStrMovePossiblePlace.Add("button_floor_bg_lobby");
    }

    //Bar(食卓)の設定
    void Setup_bg_bar()
    {
        goBackground.FindChild("bg_bar_shihainin").SetActive(true);
        goBackground.FindChild("bg_bar_menou").SetActive(true);
        goBackground.FindChild("bg_bar_ruri").SetActive(true);
        goBackground.FindChild("bg_bar_kiriko").SetActive(true);
    }

    protected override void setObjOpteBg(string strTargetBg)
    {
        switch (strTargetBg)
        {
            case "bg_bar":
                Setup_bg_bar();
                break;

            case "bg_lobby":
                setBgObj("tap_bg_lobby_window", true);
                setBgObj("tap_bg_lobby_floor", true);
                setBgObj("tap_bg_lobby_door", true);
                setBgObj("bg_lobby_zmmasterkey", true);
                break;
        }
    }

    /************************************
     * 特殊アクションにて呼ばれる会話分岐処理
     ***********************************/
    protected override bool chkSpecialAction(string strTarget)
    {
        switch (strTarget) {
            case "bg_bar_menou":
                // The count goes 1, 2, 3 and then holds, so the talks run SA1, SA2, SA3, then SA3
                // again and again.
                ctrAdvTalk("SA" + mTapCount_menou + "_bg_bar_menou");
                if (mTapCount_menou < 3) ++mTapCount_menou;
                return true;

            case "bg_bar_ruri":
                // The second tap uses the SE prefix. For example, with counts 1, 2, 3 the talks
                // are SA1_bg_bar_ruri, SE2_bg_bar_ruri and SA3_bg_bar_ruri.
                ctrAdvTalk((mTapCount_ruri == 2 ? "SE" : "SA") + mTapCount_ruri + "_bg_bar_ruri");
                if (mTapCount_ruri < 3) ++mTapCount_ruri;
                return true;
        }
        return false;
    }

    protected override void vir_EndTalkOption(string mCommand)
    {
        // Called after each flag is set, so SA4 starts on whichever of the four endings comes
        // last.
        Action chk = () => { if (CheckArrayFlag()) { bSearchMenuLock = true; isShowSA4 = true; ctrAdvTalk("SA4"); } };

        switch (mCommand)
        {
            case "SA1_bg_bar_menou":
                SetFlagAtIndex(0, true);
                chk();
                break;

            case "SA1_bg_bar_ruri":
                SetFlagAtIndex(1, true);
                chk();
                break;

            case "SA_bg_bar_shihainin":
                SetFlagAtIndex(2, true);
                chk();
                break;

            case "SE_bg_bar_kiriko":
                SetFlagAtIndex(3, true);
                chk();
                break;

            case "SA4":
                bSearchMenuLock = true;
            
            	// Taps stay blocked until the animation's OnFinish runs TapOK, and only then does
            	// SA5 start.
            	TapNG();
                GameObject goStill = NGUITools.AddChild(GC_GameManager.goMiddleObj, "Production/still14_anime");
                //終了時のアクション
                goStill.GetComponent<still14_anime>().OnFinish = () => 
                {
                    TapOK();
                    ctrAdvTalk("SA5");
                };
                break;
        }
    }

    protected override void vir_MoveAutoTalkOpt(string strNextCommand)
    {
        Debug.Log("--- 02 : " + strNextCommand + " ---");
        switch (strNextCommand)
        {
            case "CustomizeFunc00":	//ステージを炎上させる
                // Reached from the auto-talk command CustomizeFunc00 and shows background_hell.
                setBgObj("background_hell", true);
                break;
        }
    }

    protected override void vir_FinishSaveData()
    {
        //このステージを終了した事をセーブする
        AppManager.instance.SetStillData("still14" , '1');
    }
}
