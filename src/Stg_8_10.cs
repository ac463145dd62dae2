/*
 * Runs the station stage. At start it shows the station objects, sets up four flags, and carries
 * one earlier item into listStrItem from saved values. Getting items hides their scene objects.
 * The SE talk for each of the four items sets one flag, and when all are set CheckFlag closes the
 * zoom and starts SA2. The ending of SA2 chooses the next stage from the saved item values and the
 * end flags, then loads the stage-clear scene.
 */
using System;
using UnityEngine;
using System.Linq;

/************************************
 * 施錠7日
 ************************************/
public class Stg_8_10 : StageBase
{
    int iItemStealTapCount;
    /// <summary>
    /// Set when item_steal is obtained, so reopening the poster zoom no longer shows the thief or
    /// its tap area.
    /// </summary>
    bool isItemStealGottan;

    /************************************
	 * 開始時処理
	 ***********************************/
    protected override void vir_Start()
    {
        SetupStation();
        //列挙子ステータスの初期化
        InitArrayFlag(4);
        AudioManager.instance._SetData_SE("kati", 1f);
        bMoveInPossible = true;
        // Adds at most one item. item_hellkey wins when both saved values are 1.
        if (PPManager.instance.GetInt("item_hellkey") == 1) listStrItem.Add("item_hellkey");
        else if (PPManager.instance.GetInt("item_kirikopuzzle") == 1) listStrItem.Add("item_kirikopuzzle");
    }

    void SetupStation()
    {
        setBgObj("bg_station_umbrella", true);
        setBgObj("bg_station_zmposter", true);
        setBgObj("bg_station_bussinessman", true);
        setBgObj("bg_station_atori", true);
        setBgObj("bg_station_sash", true);
        setBgObj("bg_station_key", true);
    }

    /************************************
     * 特殊アクションにて呼ばれる会話分岐処理
     ***********************************/
    protected override bool chkSpecialAction(string strTarget)
    {
        switch (strTarget) {
            case "tap_item_steal":
                var goThief = goBgZm.FindChild("item_steal");
                // If the zoom has no item_steal child, the tap is still reported as handled but
                // nothing happens.
                if (goThief == null) return true;
                TapNG();
                AudioManager.instance._Play("kati");
                iTween.ShakePosition(goThief, iTween.Hash("x", 0.008f, "time", 0.5f));
                // The count goes up only after the 0.5-second shake. Taps stay blocked in the
                // meantime, so each shake counts once.
                Wait(0.5f, () => 
                {
                    ++iItemStealTapCount;
                    // Only the fifth tap triggers, and only while item_steal is not yet obtained;
                    // the sixth and later taps start nothing.
                    if (iItemStealTapCount == 5 && !listStrGetItem.Contains("item_steal")) ctrAdvTalk("SA2_bg_station_zmposter");
                    TapOK();
                });
                return true;

            case "bg_station_zmposter":
                AudioManager.instance._Play("button");
                // Plays SA before item_steal is obtained and SA3 after; the second test is always
                // true when reached.
                if (!listStrGetItem.Contains("item_steal")) {
                    ctrAdvTalk("SA_bg_station_zmposter");                     
                } else if (listStrGetItem.Contains("item_steal")) {
                    ctrAdvTalk("SA3_bg_station_zmposter");
                }
                return true;
        }
        return false;
    }

    protected override bool vir_ctrlGetItem(string strTargetNam)
    {
        switch (strTargetNam)
        {
            case "item_umbrellawhite":
                setBgObj("bg_station_umbrella", false);
                break;

            case "item_steal":
                isItemStealGottan = true;
                break;

            case "item_sash":
                setBgObj("bg_station_sash", false);
                break;

            case "item_carkey":
                setBgObj("bg_station_key", false);
                break;
        }
        // Returns false for every item.
        return false;
    }

    protected override void vir_EndTalkOption(string mCommand)
    {
        switch (mCommand)
        {
            case "SA2":
                bSearchMenuLock = true;
                TapNG();
                AudioManager.instance._StopBGM(0.5f);
                //強盗の盗んだものを一つも取っていない場合か、鍵のみ手に入れている場合は次のステージへ移動
                if (PPManager.instance.GetInt("item_kirikopuzzle") == 0) {
                    NextStageData("8_11");
			    	SceneLoadManager.Instance.LoadScene_StageClear(0.5f);
                    break;
                }
                //サブリミナルの全ピースを手に入れ、且ついずれかの犯人の手がかりを手に入れていない場合は、バイオリン演奏者の部屋へ
                if (AppManager.instance.CheckEndFlg_Stage8_TrueRoute() && PPManager.instance.GetString("Playing.EndFlg") == "1111") {
                    // Needs the true-route check, an EndFlg of 1111, and either saved item, and it
                    // takes priority over 8_14 and 8_18.
                    if (PPManager.instance.GetInt("item_kirikopuzzle") == 1 || PPManager.instance.GetInt("item_hellkey") == 1) {
                        NextStageData("8_15");
			    		SceneLoadManager.Instance.LoadScene_StageClear(0.5f);
                        break;
                    }

                }
                
                //鍵ゲット
                if (PPManager.instance.GetInt("item_kirikopuzzle") == 1 && PPManager.instance.GetInt("item_hellkey") == 0) {
                    NextStageData("8_14");
			    	SceneLoadManager.Instance.LoadScene_StageClear(0.5f);
                    break;
                }
                
                //所長の部屋ゲット
                if (PPManager.instance.GetInt("item_hellkey") == 1) {
                    NextStageData("8_18");
			    	SceneLoadManager.Instance.LoadScene_StageClear(0.5f);
                    break;
                }
                break; 

            case "SE_item_carkey":
                // Flag slots: 0 is the car key, 1 is the stolen item, 2 is the sash and 3 is the
                // white umbrella.
                SetFlagAtIndex(0, true);
                CheckFlag();
                break;

            case "SE_item_steal":
                SetFlagAtIndex(1, true);
                CheckFlag();
                break;
            
            case "SE_item_umbrellawhite":
                SetFlagAtIndex(3, true);
                CheckFlag();
                break;

            case "SE_item_sash":
                SetFlagAtIndex(2, true);
                CheckFlag();
                break;
        }
    }

    void CheckFlag()
    {
        // Closes the menus, the overlay and the zoom as SA2 starts, so SA2 plays over the plain
        // station.
        if (CheckArrayFlag()) { 
            ShowTalk("SA2"); 
            bTalkMenuOpen = false; 
            bSearchMenuLock = true;
            GC_GameManager.goOverRay.SetActive(false);
            GC_GameManager.bZmBgSelect = false;
            Destroy_goBgZm();
        }
    }

    protected override void vir_setBgZmOpt(string strZoomName)
    {
        switch (strZoomName)
        {
            case "bg_station_zmposter":
                // Runs when the poster zoom opens and shows the thief's tap area and item until
                // item_steal is obtained.
                if (!isItemStealGottan) {
                    setBgZmObj("tap_item_steal", true);
                    setBgZmObj("item_steal", true);
                }
                break;
        }
    }

    protected override void vir_NextTalk(string strTargetCommand)
    {
        switch (strTargetCommand)
        {
            case "CustomizeFunc00":	//強盗が忘れていった私物を見る
                // Hides the thief and its tap area from the zoom when the talk reaches
                // CustomizeFunc00.
                setBgZmObj("tap_item_steal", false);
                setBgZmObj("item_steal", false);
                break;
        }
    }
}
