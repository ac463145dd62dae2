/**
// [STORY] [Stg_0_0] Stage_0-0 用スクリプト
**/

using UnityEngine;

/// <summary>
/// [STORY] [Stg_0_0] Stage_0-0用スクリプト
/// </summary>
// ===========================================================================
// class Stg_0_0
//   Stage_0-0 用スクリプト

public class Stg_0_0 : StageBase {

    public Stg_0_0() { // constructor (コンストラクタ)
    }

    protected override void vir_Awake() { // virtual-override
        SceneLoadManager.Instance.LoadScene_Title(0.5f);
    }

}
