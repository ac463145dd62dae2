using UnityEngine;

/************************************
 * 施錠5日 Master's room（i）
 ************************************/
public class Stg_7_27 : StageBase {
    /************************************
	 * 開始時処理
	 ***********************************/
    protected override void vir_Start() {
    }
}
