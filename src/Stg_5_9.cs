/*
 * Runs a floor stage whose views are reached through floor buttons and whose story moves through
 * first-visit talks and iRuriState. The kitchen's first visit plays SA2, whose end moves
 * iRuriState from 0 to 1. A Talk1 or Talk2 ending while CheckTalkMenuAllOpened is true raises it
 * to 2, and SE_item_menu sets 3. Dining and lobby each play their talk once. Talk4 and
 * SA_bg_bar_kiriko2 each set one flag, and SA10 starts when both are set. A 300-coin reward is
 * guarded by the PPManager bool Stage_5_9_CoinGet.
 */
using UnityEngine;

public class Stg_5_9 : StageBase {
    protected override void vir_Start() {
        setMovePossible ();
    }

    void setMovePossible(){
        // The four floor buttons plus the button for the current view become available.
        listStrMovePossiblePlace.Add("button_floor_bg_dining");
        listStrMovePossiblePlace.Add("button_floor_bg_lobby");
        listStrMovePossiblePlace.Add("button_floor_bg_bar");
        listStrMovePossiblePlace.Add("button_floor_bg_kitchen");
        listStrMovePossiblePlace.Add ("button_floor_" + strNowBg);
    }

    protected override void setObjOpteBg(string strTargetBg) {
        switch (strTargetBg) {
        case "bg_kitchen":
            // At 0 the opening SA2 has not finished, so the kitchen plays it; from 1 on, character
            // 05 is placed in the kitchen.
            switch (iRuriState) {
            case 0:
                StartCoroutine (scMoveAndTalk("SA2"));
                break;
            default:
                setStandCharaAllConfig ("05", strNowBg);
                break;
            }
            break;
        case "bg_dining":
            // The flag is set as the coroutine starts, so SA4 plays on the first dining visit
            // only.
            if(!isDinningGoto){
                StartCoroutine (scMoveAndTalk("SA4"));
                isDinningGoto = true;
            }
                
            break;
        case "bg_lobby":
            setBgObj("tap_bg_lobby_window", true);
            setBgObj("tap_bg_lobby_floor", true);
            setBgObj("tap_bg_lobby_door", true);
            if(!isLobbyGoto){
                StartCoroutine (scMoveAndTalk("SA5"));
                isLobbyGoto = true;
            }else{
                setStandCharaAllConfig ("03", strNowBg);
            }

            break;
        case "bg_bar":
            goBackground.FindChild ("bg_bar_menou").SetActive (true);
            goBackground.FindChild ("bg_bar_kiriko2").SetActive (true);
            break;
        }
    }


    int iRuriState = 0;
    bool isDinningGoto = false;
    bool isLobbyGoto = false;

    protected override void vir_makeTalkMenu(string strTargetChara) {
        switch (strTargetChara) {
        case "03":
            splitTalkMenuText (32);
            break;
        case "05":
            // Character 05's menu changes only while iRuriState is exactly 2; at 0, 1 and 3 it
            // uses the default.
            switch (iRuriState) {
            case 2:
                splitTalkMenuText (31);
                break;
            default:
                splitTalkMenuText (30);

                break;
            }
            break;
        }
    }
    protected override bool vir_chkComment(string strTargetChara) {
        if (strTargetChara == "03") {
            return vir_chkCommentAuto (strTargetChara, 1);
        }
        return vir_chkCommentAuto (strTargetChara, 3);
    }
    protected override void vir_SelectTalkMenu(string mNextCommond) {
        // Talk4 is the one command routed to character 03; all others go to 05.
        if (mNextCommond == "Talk4") {
            vir_SelectTalkMenuAuto ("03", mNextCommond);
        } else {
            vir_SelectTalkMenuAuto ("05", mNextCommond);
        }
    }
    bool flag01 = false;
    bool flag02 = false;
    protected override void vir_EndTalkOption(string mCommand) {

        // Runs after Talk4 and SA_bg_bar_kiriko2, so SA10 starts on whichever of the two ends
        // second, and again if either ends after both flags are set.
        System.Action action = () =>
        {
            if(flag01 && flag02){
            bSearchMenuLock = true;
                ShowTalk("SA10");
            }
        };
            switch (mCommand) {
            case "SA2":
                setStandCharaAllConfig ("05", strNowBg);
                bSearchMenuLock = true;
                iRuriState = 1;
                break;

            case "Talk1":
            case "Talk2":
                if (CheckTalkMenuAllOpened () && iRuriState == 1) {
                    iRuriState = 2;
                }
                break;
            case "SE_item_menu":
                iRuriState = 3;
                break;
            case "Talk4":
                if(!flag01){
                    flag01 = true;
                }
                action();
                break;
            case "SA_bg_bar_kiriko2":
                if(!flag02){
                    flag02 = true;
                }
                action();
                break;
            case "SA5":
                    bSearchMenuLock = true;
                setStandCharaAllConfig ("03", strNowBg);
                break;
            case "SA7":
                    // SA7 adds 300 coins and records Stage_5_9_CoinGet.
                    AppManager.instance.GC_CoinManager.CoinUpdate(300);
                    PPManager.instance.SetBool("Stage_5_9_CoinGet",true);
                break;
            case "TeijiTansaku-chara_03_shihainin-item_menu":
                // Presenting item_menu to character 03 plays SA7 only while Stage_5_9_CoinGet is
                // false, so the coins come once; item_menu leaves the search bar either way.
                if(!PPManager.instance.GetBool("Stage_5_9_CoinGet")) {
                    bSearchMenuLock = true;
                    ctrAdvTalk("SA7");
                }
                RemoveItemInSearchBar("item_menu");
                break;
            }
    }

}
