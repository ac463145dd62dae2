/**
// [STORY] [Stg_1_2] Stage_1-2 用スクリプト
**/

using UnityEngine;
using MyLib;

/// <summary>
/// [STORY] [Stg_1_2] Stage_1-2用スクリプト
/// </summary>
// ===========================================================================
// class Stg_1_2
//   Stage_1-2 用スクリプト

public class Stg_1_2 : StageBase {

    public Stg_1_2() { // constructor (コンストラクタ)
    }

    protected override void vir_Start() { // virtual-override
    }

} // class Stg_1_2
