/**
// [STORY] [Stg_2_10] Stage_2-10 用スクリプト
**/

using UnityEngine;
using MyLib;

/// <summary>
/// [STORY] [Stg_2_10] Stage_2-10用スクリプト
/// </summary>
// ===========================================================================
// class Stg_2_10
//   Stage_2-10 用スクリプト

public class Stg_2_10 : StageBase {

    public Stg_2_10() { // constructor (コンストラクタ)
    }

    // 汎用関数内
    protected override void vir_Start() { // virtual-override
    }

    // 汎用関数外
    protected override void setObjOpteBg(string strTargetBg) { // virtual-override
        // Setting ObjOptionalBackGround (オプション背景の設定)
        switch (strTargetBg) {
        case "bg_gambler3":
            setBgObj("bg_gambler3_racingpicture1", true);
            break;
        default:
            break;
        }
    }
} // class Stg_2_10
