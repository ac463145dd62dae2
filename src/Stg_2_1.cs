/**
// [STORY] [Stg_2_1] Stage_2-1 用スクリプト
**/

using UnityEngine;
using MyLib;
using System.Linq; // for _Where

/// <summary>
/// [STORY] [Stg_2_1] Stage_2-1用スクリプト
/// </summary>
// ===========================================================================
// class Stg_2_1
//   Stage_2-1 用スクリプト

public class Stg_2_1 : StageBase {

    public Stg_2_1() { // constructor (コンストラクタ)
    }

    // 汎用関数内
    protected override void vir_Start() { // virtual-override
        bMoveInPossible = true;
    }

    protected override void vir_EndTalkOption(string mCommand) { // virtual-override
        // 会話終了後のOption 【Chara.csv参照】
        switch (mCommand) {
        // After SA3 ends, character 03 is set up again on bg_lobby and the search menu is locked.
        case "SA3":
            setStandCharaAllConfig("03", "bg_lobby"); //04_2.再表示/刹那_に戻る
            bSearchMenuLock = true;
            break;

        case "Talk1":
        case "Talk2":
        case "Talk3":
            // The stage moves on once strSihaininTalkFlg holds exactly three '1' characters; then
            // Talk1 to Talk3 lead to SA4 and Talk4 to Talk6 lead to SA3, both hiding the comment
            // and closing the talk menu.
            string strGetFlg = strSihaininTalkFlg; // 文字列比較の簡易化
            if (strGetFlg.Where(c => c == '1').Count() == 3) {
                setFileBtnGrayOff();
                GC_GameManager.goComment.SetActive(false);
                ctrAdvTalk("SA4");
                bTalkMenuOpen = false;
                bSearchMenuLock = true;
            }
            break;
        case "Talk4":
        case "Talk5":
        case "Talk6":
            string strGetFlg2 = strSihaininTalkFlg; // 文字列比較の簡易化
            if (strGetFlg2.Where(c => c == '1').Count() == 3) {
                setFileBtnGrayOff();
                GC_GameManager.goComment.SetActive(false);
                ctrAdvTalk("SA3");
                bTalkMenuOpen = false;
                bSearchMenuLock = true;
            }
            break;
        };
    } // vir_EndTalkOption()

    protected override void vir_makeTalkMenu(string strTargetChara) { // virtual-override
        // splitTalkMenuText(選択肢の個数)
        splitTalkMenuText(3); // 現状 = 3個
    }
    protected override void vir_SelectTalkMenu(string mNextCommond) { // virtual-override
        if (mNextCommond == "Talk1") {
            // Each of Talk1 to Talk3 passes its own index to setStatusChage, and the result
            // replaces strSihaininTalkFlg, which the checks in vir_EndTalkOption and
            // vir_chkComment count.
            strSihaininTalkFlg = setStatusChage(strSihaininTalkFlg, 1);
        } else if (mNextCommond == "Talk2") {
            strSihaininTalkFlg = setStatusChage(strSihaininTalkFlg, 2);
        } else if (mNextCommond == "Talk3") {
            strSihaininTalkFlg = setStatusChage(strSihaininTalkFlg, 3);
        }
    } // vir_SelectTalkMenu()
    protected override bool vir_chkComment(string strTargetChara) { // virtual-override
        // チェック　コメント
        switch (strTargetChara) {
        case "03":
            string strGetFlg = strSihaininTalkFlg; // 文字列比較の簡易化
            // Character 03 gets true only when the flag string holds three '1' characters; every
            // other character gets false.
            if (strGetFlg.Where(c => c == '1').Count() == 3) return true;
            else return false;
        default:
            return false;
        }
    } // vir_chkComment()

} // class Stg_2_1
