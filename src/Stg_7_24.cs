using UnityEngine;

/************************************
 * 施錠5日 Master's room（h）
 ************************************/
public class Stg_7_24 : StageBase
{
    /************************************
	 * 開始時処理
	 ***********************************/
    protected override void vir_Start()
    {
    }
}
