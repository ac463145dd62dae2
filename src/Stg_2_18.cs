/*
 * Shows bg_gambler1 with the sand object in place of the background object, and lets auto-talk
 * commands swap them back and forth.
 */
using UnityEngine;

public class Stg_2_18 : StageBase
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

    /// <summary>
    /// diary
    /// </summary>
    protected override void vir_MoveAutoTalkOpt(string strNextCommand)
    {
        // CustomizeFunc00 restores the background object and hides the sand, CustomizeFunc01
        // reverses that, and any other command changes nothing.
        switch(strNextCommand)
        {
            case("CustomizeFunc00"):
                setBgObj("background", true);
                setBgObj("bg_gambler1_sand", false);
                break;

            case ("CustomizeFunc01"):
                setBgObj("background", false);
                setBgObj("bg_gambler1_sand", true);
                break;
        }
    }
}
