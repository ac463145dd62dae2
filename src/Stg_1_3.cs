/**
// [STORY] [Stg_1_3] Stage_1-3 用スクリプト
**/

using UnityEngine;
using MyLib;

/// <summary>
/// [STORY] [Stg_1_3] Stage_1-3用スクリプト
/// </summary>
// ===========================================================================
// class Stg_1_3
//   Stage_1-3 用スクリプト

public class Stg_1_3 : StageBase {

    public Stg_1_3() { // constructor (コンストラクタ)
    }

    protected override void vir_Start() { // virtual-override
    }

} // class Stg_1_3
