/**
// [STORY] [Stg_1_1] Stage_1-1 用スクリプト
**/

using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MyLib;



/// <summary>
/// [STORY] [Stg_1_1] Stage_1-1用スクリプト
/// </summary>
// ===========================================================================
// class Stg_1_1
//   Stage_1-1 用スクリプト

public class Stg_1_1 : StageBase {

    /// <summary>
    /// Still animation shown by scStill02_anime; it is destroyed and set back to null after the
    /// fade.
    /// </summary>
    GameObject goStillAnim = null;

    /// <summary>
    /// Counts finished view changes; vir_MoveViewAfter uses it to pick what happens on each move.
    /// </summary>
    int iMoveCounter = 0;
    /// <summary>
    /// Set by vir_tapFlg when the hotel or its door is tapped; both must be true before SA8 plays.
    /// </summary>
    bool bTapBgHotel = false;
    bool bTapBgHotelDoor = false;

    public Stg_1_1() { // constructor (コンストラクタ)
    }

    protected override void vir_Start() { // virtual-override
        bMoveInPossible = true;
        // Both arrow buttons call the same changeView, so either direction runs the same view
        // switch.
        SetupChangeViewBtn();
    }

    protected override void vir_setAudio() { // virtual-override
        AudioManager.instance._SetData_SE("hotel", 1f, false, false); }

    protected override void setObjOpteBg(string strTargetBg) { // virtual-override
        // Setting ObjOptionalBackGround (オプション背景の設定)
        switch (strTargetBg) {
        case "bg_horizon": // for fFlags
            setBgObj("tap_bg_horizon_sky", true);
            setBgObj("tap_bg_horizon_ground", true);
            break;
        default:
            break;
        }
    }

    protected override bool chkSpecialAction(string strTargetName) { // virtual-override
        // タップテキスト 特殊テキスト 等
        if (strTargetName == "tap_bg_horizon_ground") {
            if (!bTalkdTapGround) {
                bTalkdTapGround = true;
                return false;
            } else {
                ctrAdvTalk("SE2_tap_bg_horizon_ground");
                return true;
            }
        }
        if (strTargetName == "tap_bg_horizon_sky") {
            // Once scLookSignBoard has started, sky taps play SE7, ahead of the first-tap and
            // repeat cases.
            if (bScLookSignBoard) {
                ctrAdvTalk("SE7");
                return true;
            } else if (!bTalkdTapSky) {
                bTalkdTapSky = true;
                return false;
            } else {
                ctrAdvTalk("SE2_tap_bg_horizon_sky");
                return true;
            }
        }
        return false;
    } // bool chkSpecialAction()
    bool bScLookSignBoard = false;
    /// <summary>
    /// Started when talk SA6 ends: fades for 0.7 seconds, shows the signboard while the screen is
    /// covered, waits another 0.7 seconds, then opens the Search footer.
    /// </summary>
    IEnumerator scLookSignBoard() {
        bScLookSignBoard = true;
        goEffect = MyMethod.setInstantiate("Effect/FadeInOut0.7b");
        MyMethod.setParrent(ref goEffect, ref GC_GameManager.goBottomObj_Fade);
        yield return new WaitForSeconds(0.7f);
        goBackground.transform.Find("bg_horizon_signboard").gameObject.SetActive(true);
        yield return new WaitForSeconds(0.7f);
        openFooterMenu(new string[] { "Search", "" });
        ctrlFooterGray(false);
    }

    bool bTalkdTapGround = false;
    bool bTalkdTapSky    = false;

    protected override void vir_EndTalkOption(string strTargetCommand) { // virtual-override
        // 会話終了後のOption 【Chara.csv参照】
        switch (strTargetCommand) {
        case "SA6": // Tutorial.
            bSearchMenuLock = true;
            // StartCoroutine with a string finds the method by name, so renaming the coroutine
            // without changing this string stops it from running.
            StartCoroutine("scLookSignBoard");
            break;

        case "SE_tap_bg_hotel_door":
        case "SA_tap_bg_hotel_hotel":
            // Runs after either hotel talk ends, so the order of the two taps does not matter; SA8
            // plays once both flags are set.
            if (bTapBgHotel && bTapBgHotelDoor) {
                bSearchMenuLock = true;
                ctrAdvTalk("SA8");
            }
            break;

        case "SA_bg_horizon_signboard":
            bSearchMenuLock = true;
            AudioManager.instance._Play("hotel");
            StartCoroutine("scStill02_anime");
            break;

        case "CustomizeFunc00":
            break;
        }
    } // void vir_endtalkoption()
    /// <summary>
    /// From start: still animation for 11 seconds, a 1 second fade, then the still is destroyed and
    /// bg_hotel is set, and 1 second later the File footer closes and SA9 plays, 13 seconds in all.
    /// </summary>
    IEnumerator scStill02_anime() {
        goStillAnim = MyMethod.setInstantiate("Production/still02_anime");
        MyMethod.setParrent(ref goStillAnim, ref GC_GameManager.goBottomObj);
        yield return new WaitForSeconds(11.0f);
        goEffect = MyMethod.setInstantiate("Effect/FadeInOut1.0b");
        MyMethod.setParrent(ref goEffect, ref GC_GameManager.goMiddleObj_UI);
        yield return new WaitForSeconds(1.0f);
        Destroy(goStillAnim);
        goStillAnim = null;
        setObjBg("bg_hotel");
        yield return new WaitForSeconds(1.0f);
        closeFooterMenu(new string[] { "File", "" });
        bSearchMenuPush = true;
        ctrAdvTalk("SA9"); // バタン
    }

    protected override void vir_MoveViewAfter() { // virtual-override
        iMoveCounter++;
        // Moves 1 to 4 play SE2 to SE5, moves 5 and 6 play nothing, move 7 plays SA6, and from
        // move 8 on each move toggles the signboard through chkMoveAction.
        switch (iMoveCounter) {
        case 1:
            ctrAdvTalk("SE2");
            break;
        case 2:
            ctrAdvTalk("SE3");
            break;
        case 3:
            ctrAdvTalk("SE4");
            break;
        case 4:
            ctrAdvTalk("SE5");
            break;
        case 5: case 6:
            break;
        case 7:
            ctrAdvTalk("SA6");
            break;
        default:
            chkMoveAction();
            break;
        }
    }
    void chkMoveAction() {
        // Shows the signboard only when the current background is the bg_horizon instance and the
        // signboard is hidden; any other case hides it.
        if (goBackground.name == "bg_horizon(Clone)" && !goBackground.transform.Find("bg_horizon_signboard").gameObject.activeSelf) {
            goBackground.transform.Find("bg_horizon_signboard").gameObject.SetActive(true);
        } else {
            goBackground.transform.Find("bg_horizon_signboard").gameObject.SetActive(false);
        }
    }

    // **********
    // 汎用関数外

    protected override void vir_tapFlg(string strTarget) {
        switch (strTarget) {
        case "tap_bg_hotel_hotel":
            bTapBgHotel = true;
            break;
        case "tap_bg_hotel_door":
            bTapBgHotelDoor = true;
            break;
        default:
            break;
        }
    }

    void SetupChangeViewBtn() {
        UIEventListener.Get(GC_GameManager.goSearchMenu.transform.Find("allow/right").gameObject).onClick = (sender) => { changeView(); };
        UIEventListener.Get(GC_GameManager.goSearchMenu.transform.Find("allow/left").gameObject).onClick = (sender) => { changeView(); };
    }

    protected override void vir_MoveAutoTalkOpt(string strTargetCommand) { // virtual-override
        // auto_move後のOption
        switch (strTargetCommand) {
        case "CustomizeFunc00":
            // Hides the signboard after this auto move.
            goBackground.transform.Find("bg_horizon_signboard").gameObject.SetActive(false);
            break;
        }
    } // void vir_MoveAutoTalkOpt()

    // 【change_view】 self, New, 変更点
    protected override void changeView() { // virtual-override
        // 機能 : 画面変更
        if (vir_MoveViewBefore()) return;

        // bMoveViewBtn stays true until scChangeView1_1 ends, so taps during the one-second fade
        // are ignored.
        if (bMoveViewBtn) return;

        bMoveViewBtn = true;  // block button . . .
        AudioManager.instance._Play("idou");
        StartCoroutine("scChangeView1_1");
    }
    IEnumerator scChangeView1_1() {
        goEffect = MyMethod.setInstantiate("Effect/FadeInOut1.0b");
        MyMethod.setParrent(ref goEffect, ref GC_GameManager.goMiddleObj_UI);
        yield return new WaitForSeconds(1.0f); // wait effect. . .
        // The background is swapped only after the fade has covered the screen, and the move
        // counter advances after that.
        vir_setBgSprite();
        vir_MoveViewAfter();
        bMoveViewBtn = false; // unlock button
    } // scChangeView1_1()

    protected override void vir_FinishSaveData() { // virtual-override
        // Records '1' for still02 when the save finishes.
        AppManager.instance.SetStillData("still02", '1');
    }




} // class Stg_1_1
