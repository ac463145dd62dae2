/*
 * Runs a bar stage whose start and background setup add nothing; entering bg_bar matches a case
 * that does no work.
 */
using UnityEngine;

/************************************
 * 施錠5日 バー（食卓③）
 ************************************/
public class Stg_7_31 : StageBase
{
    /************************************
	 * 開始時処理
	 ***********************************/
    protected override void vir_Start()
    {
    }

    protected override void setObjOpteBg(string strTargetBg)
    {
        switch (strTargetBg)
        {
            case "bg_bar":
                break;
        }
    }
}
