/*
 * Runs the day-six bar stage. It sets four movable places, shows different objects per room, and
 * starts an auto talk on the first kitchen and first lobby visit. Whether item_message3 has been
 * obtained decides the piano image and the cake talk, and getting that item swaps the piano image
 * at once. Talk menu, comments and topic saving are delegated to the base helpers for character
 * 02.
 */
using System;
using UnityEngine;

/************************************
 * 施錠6日 Bar（バイオリン演奏者）
 ************************************/
public class Stg_7_9 : StageBase
{
    int mTapCount_kiriko;
    /// <summary>
    /// First-visit guards: each lets its room's auto talk, SA6 or SA7, start once.
    /// </summary>
    bool isGotoLobbyYet;
    bool isGotoKitchenYet;

    /************************************
	 * 開始時処理
	 ***********************************/
    protected override void vir_Start()
    {
        setMovePossible();
    }

    //動けるマスの設定
    void setMovePossible()
    {
        listStrMovePossiblePlace.Add("button_floor_bg_bar");        
        listStrMovePossiblePlace.Add("button_floor_bg_lobby");        
        listStrMovePossiblePlace.Add("button_floor_bg_kitchen");
        // Also adds the floor button of the current background, so the spot the player stands on
        // counts as movable.
        listStrMovePossiblePlace.Add("button_floor_" + strNowBg);        
    }

    protected override void setObjOpteBg(string strTargetBg)
    {
        switch (strTargetBg)
        {
            case "bg_bar":
                GameObject go = goBackground.FindChild("bg_bar_menou");
                go.SetActive(true);
                // Points menou's button at ctrlAction; the cake gets the same change in the
                // kitchen.
                go.GetComponent<BtnMng>().strFuncName = "ctrlAction";
                goBackground.FindChild("bg_bar_kiriko").SetActive(true);
                goBackground.FindChild("tap_bg_bar_piano").SetActive(true);

                // The piano shows open2 once item_message3 has been obtained, and open1 before
                // that.
                if (listStrGetItem.Contains("item_message3")) {
                    setBgObj("bg_bar_piano_open2", true);
                } else {
                    goBackground.FindChild("bg_bar_piano_open1").SetActive(true);
                }
                break;

            case "bg_kitchen":
                goBackground.FindChild("bg_kitchen_ruri").SetActive(true);
                GameObject goDin = goBackground.FindChild("item_cake");
                goDin.SetActive(true);
                goDin.GetComponent<BtnMng>().strFuncName = "ctrlAction";
                if (!isGotoKitchenYet) {
                    isGotoKitchenYet = true;
                    StartCoroutine(scMoveAndTalk("SA7"));
                }
                break;

            case "bg_lobby":
                setBgObj("tap_bg_lobby_window", true);
                setBgObj("tap_bg_lobby_floor", true);
                setBgObj("tap_bg_lobby_door", true);
                setBgObj("bg_lobby_zmmasterkey", true);
                if (!isGotoLobbyYet) {
                    isGotoLobbyYet = true;
                    StartCoroutine(scMoveAndTalk("SA6"));
                }
                break;
        }
    }

    /************************************
     * 特殊アクションにて呼ばれる会話分岐処理
     ***********************************/
    protected override bool chkSpecialAction(string strTarget)
    {
        switch (strTarget) {
            case "bg_bar_kiriko":
                switch (mTapCount_kiriko)
                {
                    case 0:
                        // Tap 0 plays SA4 and moves to 1. Every later tap plays SE5.
                        ctrAdvTalk("SA4_bg_bar_kiriko");
                        mTapCount_kiriko++;
                        break;

                    case 1:
                        ctrAdvTalk("SE5_bg_bar_kiriko");
                        break;
                }
                return true;

            case "item_cake":
                // Before item_message3 the cake gives the SE talk. After it, SA2 plays, and that
                // talk's ending hides the cake.
                if (!listStrGetItem.Contains("item_message3")) {
                    ctrAdvTalk("SE_tap_bg_kitchen_cake");
                } else {
                    ctrAdvTalk("SA2_tap_bg_kitchen_cake");
                }
                return true;

            case "tap_bg_bar_piano":
                // Once item_message3 is held, this returns true without starting a talk. Before
                // that it returns false, like any target not matched here.
                if (listStrGetItem.Contains("item_message3")) return true;
                return false;
                
        }
        return false;
    }

    /************************************
     * 会話終了
     ***********************************/
    protected override void vir_EndTalkOption(string mCommand)
    {
        switch (mCommand)
        {
            //会話終了
            case "SE1":
                // Ending SE1 puts character 02 on bg_dining and locks the search menu with its
                // lock button shown.
                setStandCharaAllConfig("02", "bg_dining");
                bSearchMenuLock = true;
                bSearchMenuLockBtnOn = true;
                break;

            case "SA2_tap_bg_kitchen_cake":
                GameObject go = goBackground.FindChild("item_cake");
                go.SetActive(false);
                break;
        }
    }

    /*********************************************
     * メニュー用リストを作る
     ********************************************/
    protected override void vir_makeTalkMenu(string strTargetChara)
    {
        splitTalkMenuText(19);
    }

    /*********************************************
     * コメント条件
     ********************************************/
    protected override bool vir_chkComment(string strTargetChara)
    {
        // Hands the comment check to the base helper with the value 2.
        return vir_chkCommentAuto(strTargetChara, 2);
    }

    /*********************************************
     * 選んだメニューを保存
     ********************************************/
    protected override void vir_SelectTalkMenu(string mNextCommond)
    {
        vir_SelectTalkMenuAuto("02", mNextCommond);
    }

    protected override bool vir_ctrlGetItem(string strTargetNam)
    {
        switch (strTargetNam)
        {
            case "item_message3":
                // Swaps the piano image while the player is in the room, matching what
                // setObjOpteBg would show on re-entry.
                setBgObj("bg_bar_piano_open1", false);
                setBgObj("bg_bar_piano_open2", true);
                break;
        }
        // Returns false for every item, including item_message3.
        return false;
    }
}
