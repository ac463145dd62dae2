/**
// [STORY] [Stg_1_5] Stage_1-5 用スクリプト
**/

using UnityEngine;
using MyLib;

/// <summary>
/// [STORY] [Stg_1_5] Stage_1-5用スクリプト
/// </summary>
// ===========================================================================
// class Stg_1_5
//   Stage_1-5 用スクリプト

public class Stg_1_5 : StageBase {

    public Stg_1_5() { // constructor (コンストラクタ)
    }

    protected override void vir_Start() { // virtual-override
    }

} // class Stg_1_5
