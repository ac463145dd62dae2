/*
 * Runs the dining stage: it sets up the power gauge at start and opens and closes a document zoom
 * view from two talk commands. CustomizeFunc00 opens the zoom with its close button hidden and the
 * overlay shown, and CustomizeFunc01 reverses all of that.
 */
using UnityEngine;

/************************************
 * 施錠5日 Dining
 ************************************/
public class Stg_7_21 : StageBase
{
    /************************************
	 * 開始時処理
	 ***********************************/
    protected override void vir_Start()
    {
        setPowerGauge();
    }

    /// <summary>
    /// Overridden empty, so no presented-item handling happens on this stage.
    /// </summary>
    protected override void vir_setTeijiItem(string strTargetItem, int iQuestionNum)
    {
    }

    protected override void vir_MoveAutoTalkOpt(string strText)
    {
        switch (strText)
        {
            case "CustomizeFunc00":	//書類の山を見る
                setMiddleObj("ZoomBg/bg_osotodark1_zmmado", ref goBgZm);
                // Hiding close leaves CustomizeFunc01 as the only path in this class that removes
                // the zoom.
                goBgZm.transform.Find("close").gameObject.SetActive(false);
                GC_GameManager.goOverRay.SetActive(true);
                GC_GameManager.goOverRay.GetComponent<UISprite>().depth = 60;
                GC_GameManager.bZmBgSelect = true;
                break;

            case "CustomizeFunc01":	//書類の山を見る
                Destroy_goBgZm();
                GC_GameManager.goOverRay.SetActive(false);
                GC_GameManager.bZmBgSelect = false;
                // Runs after the zoom is destroyed and the overlay flags are cleared.
                vir_ResetBgZmOpt();
                break;
        }
    }
}
