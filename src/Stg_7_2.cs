/*
 * Runs the bar stage of this day. On entering bg_bar it shows the characters, and it answers taps
 * on menou and kiriko with a first talk and then a repeat talk. On the first visit to the kitchen
 * or the lobby it starts an automatic talk. Two talk endings, SA5_bg_bar_kiriko and SA8, each set
 * one flag, and SA9 starts once both have been set. The ending of SA6_bg_bar_kiriko removes kiriko
 * from the bar for the rest of the stage.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/************************************
 * 施錠5日 Bar（息子がまとめたプリン）
 ************************************/
public class Stg_7_2 : StageBase
{
    /// <summary>
    /// Tap 0 plays SA3 and moves the count to 1. The count then stays at 1, so every later tap
    /// replays SA4.
    /// </summary>
    int mTapCount_menou;
    int mTapCount_kiriko;
    /// <summary>
    /// First-visit guards: each one lets its room's auto talk start once, however often the player
    /// re-enters the room.
    /// </summary>
    bool isGotoKitchen;
    bool isGotoLobby;
    /// <summary>
    /// flag01 is set when SA5_bg_bar_kiriko ends and flag02 when SA8 ends. SA9 needs both flags, in
    /// either order.
    /// </summary>
    bool flag01 = false;
    bool flag02 = false;
    /// <summary>
    /// Cleared when SA6_bg_bar_kiriko ends, so later bar setups leave kiriko hidden.
    /// </summary>
    bool isShowKiriko = true;

    /************************************
	 * 開始時処理
	 ***********************************/
    protected override void vir_Start()
    {
        //動けるマスの設定
        setMovePossible();
    }

    //Bar(ruri)の設定
    void Setup_bg_bar()
    {
        goBackground.FindChild("bg_bar_oosoto").SetActive(true);
        goBackground.FindChild("bg_bar_menou").SetActive(true);
        if (isShowKiriko) goBackground.FindChild("bg_bar_kiriko").SetActive(true);
    }

    //動けるマスの設定
    void setMovePossible()
    {
        listStrMovePossiblePlace.Add("button_floor_bg_kitchen");
        listStrMovePossiblePlace.Add("button_floor_bg_lobby");
        // Also adds the floor button of the current background, so the spot the player stands on
        // counts as a movable place.
        listStrMovePossiblePlace.Add("button_floor_" + strNowBg);
    }

    /*********************************************
     * 特殊アクションにて呼ばれる会話分岐処理
     ********************************************/
    protected override bool chkSpecialAction(string strTarget)
    {
        switch (strTarget)
        {
            case "bg_bar_menou":
                AudioManager.instance._Play("button");
                switch (mTapCount_menou)
                {
                    case 0:
                        ctrAdvTalk("SA3_bg_bar_menou");
                        mTapCount_menou++;
                        break;
                    case 1:
                        ctrAdvTalk("SA4_bg_bar_menou");
                        break;
                }
                return true;

            case "bg_bar_kiriko":
                AudioManager.instance._Play("button");
                switch (mTapCount_kiriko)
                {
                    case 0:
                        ctrAdvTalk("SA5_bg_bar_kiriko");
                        mTapCount_kiriko++;
                        break;
                    case 1:
                        ctrAdvTalk("SA6_bg_bar_kiriko");
                        break;
                }
                return true;

            case "bg_kitchen_ruri":	//会話終了以外このアクションはない
                return false;
        }

        return false;
    }

    protected override void setObjOpteBg(string strTargetBg)
    {
        switch (strTargetBg)
        {
            case "bg_bar":
                Setup_bg_bar();
                break;

            case "bg_kitchen":
                goBackground.FindChild("bg_kitchen_ruri").SetActive(true);
                if (!isGotoKitchen) {
                    isGotoKitchen = true;
                    bSearchMenuPush = true;
                    // Starts SA8, whose ending sets flag02 in vir_EndTalkOption.
                    StartCoroutine(scMoveAndTalk("SA8"));
                }
                break;

            case "bg_lobby":
                setBgObj("tap_bg_lobby_door", true);
                if (!isGotoLobby) {
                    isGotoLobby = true;
                    bSearchMenuPush = true;
                    StartCoroutine(scMoveAndTalk("SA7"));
                }
                break;
        }
    }

    /************************************
     * 会話終了
     ***********************************/
    protected override void vir_EndTalkOption(string mCommand)
    {
        // Called after each flag is set. For example, if SA8 ends first, only flag02 is true and
        // nothing happens. When SA5 ends later, flag01 makes both flags true, the search menu
        // locks and SA9 starts.
        Action chk = () => { if (flag01 && flag02) { bSearchMenuLock = true; ctrAdvTalk("SA9"); } };

        switch (mCommand)
        {
            case "SA5_bg_bar_kiriko":
                flag01 = true;
                chk();
                break;

            case "SA6_bg_bar_kiriko":
                // Hides kiriko at once as well as clearing isShowKiriko, because Setup_bg_bar only
                // runs again on the next entry to the bar.
                goBackground.FindChild("bg_bar_kiriko").SetActive(false);
                isShowKiriko = false;
                break;

            case "SA8":
                flag02 = true;
                chk();
                break;
        }
    }

    protected override void vir_NextTalk(string strTargetCommand)
    {
        switch (strTargetCommand)
        {
            case "CustomizeFunc00":		//リトルアイテム【シフト表】を拾う
                // Removes item_shifttable from listStrItem once this talk command is reached.
                listStrItem.Remove("item_shifttable");
                break;
        }
    }
}
