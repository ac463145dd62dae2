/*
 * Shows a scene in which the wood box zoom is opened over the room. Showing bg_gambler1 places its
 * objects and opens the zoom with its close button hidden, and the talk command CustomizeFunc00
 * closes it again. bg_gambler3 only gets its three objects.
 */
using UnityEngine;

public class Stg_2_5 : StageBase
{
    // initilaize
    protected override void vir_Start()
    {
    }

    protected override void setObjOpteBg(string strTargetBg)
    {
        switch (strTargetBg)
        {
            case "bg_gambler1":
                setBgObj("bg_gambler1_woodbox2");
                setBgObj("bg_gambler1_winebottle");
                zmTel(true);
                break;
            case "bg_gambler3":
                setBgObj("bg_gambler3_racingpicture1");
                setBgObj("bg_gambler3_ashtray2");
                setBgObj("bg_gambler3_people");
                break;
            default:
                break;
        }
    }


    protected override void vir_MoveAutoTalkOpt(string strText)
    {
        switch (strText)
        {
            case "CustomizeFunc00":
                zmTel(false);
                break;
        }
    }

    void zmTel(bool bZm)
    {
        if (bZm)
        {
            // Loads the zoom into goBgZm through the ref argument and shows both wood box layers.
            // Hiding close leaves CustomizeFunc00 as the way to dismiss it.
            setMiddleObj("ZoomBg/bg_gambler1_zmwoodbox", ref goBgZm);
            GC_GameManager.goOverRay.SetActive(true);
            goBgZm.transform.Find("bg_gambler1_zmwoodbox3").gameObject.SetActive(true);
            goBgZm.transform.Find("bg_gambler1_zmwoodbox").gameObject.SetActive(true);
            goBgZm.transform.Find("close").gameObject.SetActive(false);
            // The overlay is raised to depth 60 and bZmBgSelect is set while the zoom is open.
            GC_GameManager.goOverRay.GetComponent<UISprite>().depth = 60;

            GC_GameManager.bZmBgSelect = true;
        }
        else
        {
            // Closing reverses each opening step and also runs vir_ResetBgZmOpt to reset the zoom
            // state.
            Destroy_goBgZm();
            GC_GameManager.goOverRay.SetActive(false);
            GC_GameManager.bZmBgSelect = false;
            vir_ResetBgZmOpt();
        }
    }
}
