/*
 * Runs the day-seven lobby stage. Only the lobby and the bar are movable places. Entering the bar
 * shows menou and ruri, and each of them answers taps with a first talk and then a fixed repeat
 * talk.
 */
using UnityEngine;

/************************************
 * 施錠7日 Lobby
 ************************************/
public class Stg_8_0 : StageBase
{
    int mTapCount_menou;
    int mTapCount_ruri;

    /************************************
	 * 開始時処理
	 ***********************************/
    protected override void vir_Start()
    {
        setMovePossible();
    }

    //動けるマスの設定
    void setMovePossible()
    {
        listStrMovePossiblePlace.Add("button_floor_bg_lobby");
        // Unlike the other stages, the current background's floor button is not added here.
        listStrMovePossiblePlace.Add("button_floor_bg_bar");
    }

    protected override void setObjOpteBg(string strTargetBg)
    {
        switch (strTargetBg)
        {
            case "bg_bar":
                goBackground.FindChild("bg_bar_menou").SetActive(true);
                goBackground.FindChild("bg_bar_ruri").SetActive(true);
                break;

            case "bg_lobby":
                setBgObj("tap_bg_lobby_door", true);
                break;
        }
    }

    /************************************
     * 特殊アクションにて呼ばれる会話分岐処理
     ***********************************/
    protected override bool chkSpecialAction(string strTarget)
    {
        switch (strTarget) {
            case "bg_bar_menou":
                // Tap 0 plays SA and moves the count to 1, where it stays, so later taps replay
                // SE2. Ruri follows the same pattern with SA2.
                switch (mTapCount_menou)
                {
                    case 0:
                        ctrAdvTalk("SA_bg_bar_menou");
                        mTapCount_menou++;
                        break;

                    case 1:
                        ctrAdvTalk("SE2_bg_bar_menou");
                        break;
                }
                return true;

            case "bg_bar_ruri":
                switch (mTapCount_ruri) {
                    case 0:
                        ctrAdvTalk("SA_bg_bar_ruri");
                        mTapCount_ruri++;
                        break;

                    case 1:
                        ctrAdvTalk("SA2_bg_bar_ruri");
                        break;
                }
                return true;
        }
        return false;
    }
}
