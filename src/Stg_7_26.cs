using UnityEngine;

/************************************
 * 施錠5日 Master's room（k）
 ************************************/
public class Stg_7_26 : StageBase {
    /************************************
	 * 開始時処理
	 ***********************************/
    protected override void vir_Start() {
    }

}
