/*
 * Runs the dining stage with the moving clock. Entering bg_dining shows the clock zoom target.
 * CustomizeFunc00 reveals the opened clock and item_message2 inside the current zoom view.
 */
using UnityEngine;

/************************************
 * 施錠5日 食堂（動く時計）
 ************************************/
public class Stg_7_8 : StageBase
{
    /************************************
	 * 開始時処理
	 ***********************************/
    protected override void vir_Start()
    {
    	bMoveInPossible = true;
    }

    protected override void setObjOpteBg(string strTargetBg)
    {
        switch (strTargetBg)
        {
            case "bg_dining":
                goBackground.FindChild("bg_dining_zmwallclock").SetActive(true);
                break;
        }
    }

    protected override void vir_NextTalk(string strNextCommand)
    {
        switch (strNextCommand)
        {
            case "CustomizeFunc00":	//[アイテム]メッセージを拾う
                // Needs goBgZm to be the clock zoom, since both children are looked up under it.
                goBgZm.transform.Find("bg_dining_zmwallclock_open").gameObject.SetActive(true);

                goBgZm.transform.Find("item_message2").gameObject.SetActive(true);
                break;
        }
    }
}
