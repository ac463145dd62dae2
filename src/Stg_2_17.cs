/*
 * Does nothing at start and, on bg_gambler1, hides the background object and shows the sand object
 * in its place.
 */
using UnityEngine;

public class Stg_2_17 : StageBase
{
    ///--------
    /// メソッド
    ///--------
    /// <summary>
    /// Start
    /// </summary>
    override protected void vir_Start()
    {
       
    }

    override protected void setObjOpteBg(string strTargetBg)
    {
        switch (strTargetBg)
        {
            case ("bg_gambler1"):
                setBgObj("background", false);
                setBgObj("bg_gambler1_sand", true);
                break;
            default:
                break;
        }
    }
}
