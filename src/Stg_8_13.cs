/*
 * Runs a day-seven stage on the station background. Entering bg_station shows the business man and
 * atori. The talk command CustomizeFunc00 hides the business man again, so it stays hidden until
 * the station is set up again.
 */
using UnityEngine;

/************************************
 * 施錠7日 Lobby
 ************************************/
public class Stg_8_13 : StageBase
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
            case "bg_station":
                setBgObj("bg_station_bussinessman", true);
                setBgObj("bg_station_atori", true);
                break;
        }
    }

    protected override void vir_NextTalk(string strText)
    {
        switch (strText)
        {
            case "CustomizeFunc00":
                setBgObj("bg_station_bussinessman", false);
                break;
                
        }
    }
}
