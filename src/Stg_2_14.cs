/**
// [STORY] [Stg_2_14] Stage_2-14 用スクリプト
**/

using UnityEngine;
using MyLib;

/// <summary>
/// [STORY] [Stg_2_14] Stage_2-14用スクリプト
/// </summary>
// ===========================================================================
// class Stg_2_14
//   Stage_2-14 用スクリプト

public class Stg_2_14 : StageBase {

    public Stg_2_14() { // constructor (コンストラクタ)
    }

    // 汎用関数内
    protected override void vir_Start() { // virtual-override
        setPowerGauge(); // パワーゲージの初期化
    }

    // 汎用関数外
    protected override void setObjOpteBg(string strTargetBg) { // virtual-override
        // Setting ObjOptionalBackGround (オプション背景の設定)
        switch (strTargetBg) {
        case "bg_gambler1":
            setBgObj("bg_gambler1_winebottle", true);
            setBgObj("bg_gambler1_zmgamblerpic", true);
            setBgObj("bg_gambler1_woodbox2", true);
            break;
        default:
            break;
        }
    }
} // class Stg_2_14
