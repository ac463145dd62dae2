/**
// [STORY] [Stg_2_13] Stage_2-13 用スクリプト
**/

using UnityEngine;
using MyLib;

/// <summary>
/// [STORY] [Stg_2_13] Stage_2-13用スクリプト
/// </summary>
// ===========================================================================
// class Stg_2_13
//   Stage_2-13 用スクリプト

public class Stg_2_13 : StageBase {

    public Stg_2_13() { // constructor (コンストラクタ)
    }

    // 汎用関数内
    protected override void vir_Start() { // virtual-override
        setPowerGauge(); // パワーゲージの初期化
    }

    // オプション 【ExEnum参照】
    protected override void vir_setTeijiItem(string strTargetItem, int iQuestionNum) { // virtual-override
        switch (strFileTeijiCommond + "_" + strTargetItem){
        case "TeijiSuccess_item_borrowedletter":
            closeFooterMenu(new string[] { "File", "" });
            ctrAdvTalk("TeijiSuccess_item_borrowedletter");
            break;
        case "TeijiSuccess_item_notification":
            closeFooterMenu(new string[] { "File", "" });
            ctrAdvTalk("TeijiSuccess_item_notification");
            break;
        default:
            closeFooterMenu(new string[] { "File", "" });
            ctrAdvTalk("TeijiWrong");
            break;
        }
    } // void vir_setTeijiItem()

    protected override void vir_FinishSaveData() { // virtual-override
        PPManager.instance.SetInt("GamblerEnd", 0, true);
    }
} // class Stg_2_13
