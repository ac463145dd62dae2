/**
// [STORY] [Stg_2_0] Stage_2-0 用スクリプト
**/

using UnityEngine;
using MyLib;

/// <summary>
/// [STORY] [Stg_2_0] Stage_2-0用スクリプト
/// </summary>
// ===========================================================================
// class Stg_2_0
//   Stage_2-0 用スクリプト

public class Stg_2_0 : StageBase {

    /// <summary>
    /// Set by taps in chkSpecialAction; window, floor and door must all be true before SA2 plays.
    /// </summary>
    bool bTapLobbyWindow = false;
    bool bTapLobbyFloor = false;
    bool bTapLobbyDoor = false;
    bool bTapLobbyWall = false;

    /// <summary>
    /// Keeps SA2 to a single play.
    /// </summary>
    bool bGouryuTalk = false;

    public Stg_2_0() { // constructor (コンストラクタ)
    }

    protected override void vir_Start() { // virtual-override
        bMoveInPossible = true;
    }

    protected override void setObjOpteBg(string strTargetBg) { // virtual-override
        // Setting ObjOptionalBackGround (オプション背景の設定)
        switch (strTargetBg) {
        // Turns on the three lobby tap targets for bg_lobby.
        case "bg_lobby": // for Tutorial
            setBgObj("tap_bg_lobby_window", true);
            setBgObj("tap_bg_lobby_floor", true);
            setBgObj("tap_bg_lobby_door", true);
            break;
        default:
            break;
        }
    }
    protected override bool chkSpecialAction(string strTarget) { // virtual-override
        // タップテキスト 特殊テキスト 等
        switch (strTarget) {
        case "tap_bg_lobby_window":
            bTapLobbyWindow = true;
            break;
        case "tap_bg_lobby_floor":
            bTapLobbyFloor = true;
            break;
        case "tap_bg_lobby_door":
            bTapLobbyDoor = true;
            break;
        default:
            break;
        }
        // Returns false for every target; the method only records which lobby objects were tapped.
        return false;
    }

    protected override void vir_EndTalkOption(string strTarget) { // virtual-override
        // Runs at the end of any talk, whatever its command, so SA2 starts after the first talk
        // that ends once all three objects have been tapped.
        if (bTapLobbyWindow && bTapLobbyFloor && bTapLobbyDoor && !bGouryuTalk) {
            bSearchMenuLock = true;
            setFileBtnGrayOff();
            bGouryuTalk = true;
            ctrAdvTalk("SA2"); // 立ちキャラ交流会話
        }
    } // vir_EndTalkOption()



} // class Stg_2_0
