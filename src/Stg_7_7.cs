/*
 * Shows and removes the lobby board zoom, bg_lobby_zmmasterkey, from two talk commands.
 * CustomizeFunc00 opens it with the overlay at depth 60 and its close button hidden.
 * CustomizeFunc01 destroys the zoom and clears the overlay and the zoom-select flag.
 */
using UnityEngine;

/************************************
 * 施錠5日 ロビー（所長の部屋の鍵）
 ************************************/
public class Stg_7_7 : StageBase
{
    /************************************
	 * 開始時処理
	 ***********************************/
    protected override void vir_Start()
    {
    }

    protected override void vir_NextTalk(string strText)
    {
        switch (strText)
        {
            case "CustomizeFunc00":	//掲示板を見る
                setMiddleObj("ZoomBg/bg_lobby_zmmasterkey", ref goBgZm);
                GC_GameManager.goOverRay.SetActive(true);
                GC_GameManager.goOverRay.GetComponent<UISprite>().depth = 60;
                GC_GameManager.bZmBgSelect = true;
                // With close hidden, the zoom is removed only through CustomizeFunc01.
                goBgZm.transform.Find("close").gameObject.SetActive(false);
                break;

            case "CustomizeFunc01":	//掲示板を見る
                MyLib.MyMethod.setDestroyObj(goBgZm);
                GC_GameManager.goOverRay.SetActive(false);
                GC_GameManager.bZmBgSelect = false;
                break;
        }
    }
}
