/*
 * Runs a three-view stage with the same bg_idol1-centred arrow navigation as Stg_5_4, plus a chain
 * of item puzzles. A ribbon lock on the trophy close-up yields item_cleansingoil, which combines
 * with item_cotton into item_cotton2. Using that on the dresser fades out the lipstick and sets
 * isCleasingMirror, and a second lock opens the bg_idol3 closet into its inner close-up. Three
 * array flags, set by the Talk1, SA_bg_idol2_gomi and SE_item_shihen talks, start SA3 once
 * CheckArrayFlag passes. The bool fields let each view and zoom redraw in its solved state.
 */
using UnityEngine;

public class Stg_5_7 : StageBase {

    /// <summary>
    /// 0 while the trophy ribbon is locked, 1 once it is opened with the oil still there, 2 after
    /// the oil is picked up; vir_setBgZmOpt redraws the trophy zoom from it.
    /// </summary>
    int iCleasingOilStatus = 0;
    /// <summary>
    /// Pickup and progress flags read by the Setup_bg_idol methods, so collected items stay gone
    /// and solved objects stay changed when a view is rebuilt.
    /// </summary>
    bool isCleasingMirror = false;
    bool isIdol3_zmclosetOpen = false;
    bool isCottonGotten = false;
    bool isRibbonnoteGotten = false;

    string strViewChangeBgName1 = "bg_idol1";
    string strViewChangeBgName2 = "bg_idol2";
    string strViewChangeBgName3 = "bg_idol3";
    protected override void vir_Start ()
    {
        bMoveInPossible = true;
        SetupChangeViewBtn ();
        // Reserves the three flags that CheckArrayFlag tests in vir_EndTalkOption.
        InitArrayFlag (3);
    }
    protected override void vir_setAudio() {
        AudioManager.instance._SetData_SE ("kyukyu", 1.0f);
        AudioManager.instance._SetData_SE ("keyopen",1.0f);
    }
    protected override void vir_EndTalkOption(string mCommand) {

        // Shared by the three flag-setting cases. When CheckArrayFlag returns true, SA3 is shown
        // with bTalkMenuOpen cleared and bSearchMenuLock set. Flag indexes: 0 for Talk1, 1 for
        // SA_bg_idol2_gomi, 2 for SE_item_shihen.
        System.Action action = () =>
        {
            if (CheckArrayFlag ()) {
                ShowTalk ("SA3");
                bTalkMenuOpen = false;
                bSearchMenuLock = true;
            }
        };
        switch (mCommand) {
            case "SA1":
                // SA1 passes character 02 and the current view to setStandCharaAllConfig.
                setStandCharaAllConfig ("02", strNowBg);
                bSearchMenuLock = true;
                break;
            case "Talk1":
                SetFlagAtIndex (0, true);
                action ();
                break;
            case "SA_bg_idol2_gomi":
                SetFlagAtIndex (1, true);
                action ();
                break;
            case "SE_item_shihen":
                // The open zoom is destroyed before the flag is set.
                Destroy_goBgZm ();
                SetFlagAtIndex (2, true);
                action ();
                break;
        }
    }
    protected override void vir_makeTalkMenu(string strTargetChara){
        // Character 02 is the only talk partner handled here; its menu, comment check and talk
        // selection go to the base helpers with fixed arguments.
        switch (strTargetChara) {
        case "02":
            splitTalkMenuText(33);
            break;
        }
    }
    protected override bool vir_chkComment(string strTargetChara){
        return vir_chkCommentAuto (strTargetChara, 4);
    }
    protected override void vir_SelectTalkMenu(string mNextCommond){
        vir_SelectTalkMenuAuto ("02", mNextCommond);   
    }
    protected override bool chkSpecialAction(string strTarget) {
        // Every dresser tap is taken over (true), as is any tap on bg_idol3_zmcloset_naka; other
        // targets return false.
        switch (strTarget) {

        case "bg_idol2_zmdresser":
            // Using item_cotton2 sets isCleasingMirror at once and hides the background dresser.
            // Taps are blocked while the lipstick fades to alpha 0 over one second. The finish
            // callback then hides it, spends cotton2, clears the selection, starts
            // SA2_bg_idol2_zmdresser and calls TapOK.
            if (strSelectItemName == "item_cotton2(Clone)") {
                isCleasingMirror = true;
                GameObject objIdol2_dresser = goBackground.transform.Find ("bg_idol2_dresser").gameObject;
                objIdol2_dresser.SetActive (false);
                TapNG ();
                GameObject objIdol2_zmdresser_lipstick = goBgZm.FindChild("bg_idol2_zmdresser_lipstick");
                AudioManager.instance._Play ("kyukyu");
                TweenAlpha.Begin(objIdol2_zmdresser_lipstick, 1.0f, 0.0f).AddOnFinished(delegate {
                    objIdol2_zmdresser_lipstick.SetActive(false);
                    listStrItem.Remove("item_cotton2");
                    strSelectItemName = "";
                    ctrAdvTalk("SA2_bg_idol2_zmdresser");
                    TapOK();
                });

                
            } else if (strSelectItemName == "item_cleansingoil(Clone)") {
                // The raw cleansing oil only gives a hint line and is not used up.
                ShowTalk ("SA2_bg_idol2_zmdresser2");
            } else {
                // With nothing usable selected, the SA line plays only until the mirror is clean;
                // afterwards the tap does nothing.
                if (!isCleasingMirror) {
                    ShowTalk ("SA_bg_idol2_zmdresser");
                }
            }
            return true;

        case "bg_idol3_zmcloset_naka":
            return true;

        }
        return false;
    }
    protected override void setObjOpteBg(string strTargetBg)
    {
        switch (strTargetBg) {
        case "bg_idol1":
            Setup_bg_idol1 ();
            break;
        case "bg_idol2":
            Setup_bg_idol2 ();
            break;
        case "bg_idol3":
            Setup_bg_idol3 ();
            break;
        }
    }
    protected override void vir_setBgZmOpt(string strZoomName) {
        switch (strZoomName) {
        case "bg_idol1_zmsidetable":
            goBgZm.FindChild ("bg_idol1_zmsidetable_tirakari").SetActive (true);
            break;
        case "bg_idol1_zmthikuonki":
            goBgZm.FindChild ("bg_idol1_zmthikuonki_tirakari").SetActive (true);
            break;
        case "bg_idol2_zmgakuhu":
            goBgZm.FindChild ("bg_idol2_zmgakuhu_tirakari").SetActive (true);
            break;
        case "bg_idol2_zmtrophy_ribbon":
            // Status 0 arms the lock. On success, taps are blocked and the status becomes 1 at
            // once; after one second the flash plays, the open ribbon replaces the lock and the
            // oil appears. Status 1 redraws that opened state, and status 2 redraws it without the
            // oil.
            switch (iCleasingOilStatus) {
            case 0:
                BoxLockController objBoxControl = goBgZm.FindChild ("bg_idol2_zmtrophy_ribbon").GetComponent<BoxLockController> ();
                objBoxControl.OnSuccessfull = delegate {
                    TapNG ();
                    iCleasingOilStatus = 1;
                    Wait (1.0f, delegate {
                        SetEffectFlash ();

                        goBgZm.FindChild ("bg_idol2_zmtrophy_ribbon2").SetActive (true);
                        objBoxControl.gameObject.SetActive (false);
                        goBgZm.FindChild ("item_cleansingoil").SetActive (true);
                        TapOK ();
                    });
                };
                break;
            case 1:
                goBgZm.FindChild ("bg_idol2_zmtrophy_ribbon2").SetActive (true);
                goBgZm.FindChild ("bg_idol2_zmtrophy_ribbon").SetActive (false);
                goBgZm.FindChild ("item_cleansingoil").SetActive (true);
                break;
            case 2:
                goBgZm.FindChild ("bg_idol2_zmtrophy_ribbon2").SetActive (true);
                goBgZm.FindChild ("bg_idol2_zmtrophy_ribbon").SetActive (false);
                break;
            }
            break;
        case "bg_idol2_zmdresser":
            // Keeps the lipstick hidden after the mirror has been cleaned.
            if (isCleasingMirror) {
                goBgZm.FindChild ("bg_idol2_zmdresser_lipstick").SetActive (false);
            }
            break;
        case "bg_idol3_zmcloset":
            // Each time this zoom opens, the closet lock gets a new success callback. It swaps the
            // zoom for bg_idol3_zmcloset_naka, hides the overlay, clears bZmBgSelect and the zoom
            // options, and shows SA2_bg_idol3_zmcloset. It then swaps the background objects and
            // sets isIdol3_zmclosetOpen so Setup_bg_idol3 draws the open closet later.
            BoxLockController objBoxControl1 = goBgZm.FindChild ("bg_idol3_zmcloset").GetComponent<BoxLockController> ();
            objBoxControl1.OnSuccessfull = delegate {
                TapNG ();
                SetEffectFlash ();
                Wait (1.0f, delegate {
                    Destroy_goBgZm ();
                    setBgZm ("bg_idol3_zmcloset_naka");
                    GC_GameManager.goOverRay.SetActive (false);
                    GC_GameManager.bZmBgSelect = false;
                    vir_ResetBgZmOpt ();
                    ShowTalk ("SA2_bg_idol3_zmcloset");
                    setBgObj ("bg_idol3_zmcloset", false);
                    setBgObj ("bg_idol3_zmcloset_naka", true);
                    isIdol3_zmclosetOpen = true;
                    TapOK ();
                });
            };
            break;
        }

    }
    /// <summary>
    /// Records pickups for the view setup and the trophy zoom, and always returns false.
    /// </summary>
    protected override bool vir_ctrlGetItem(string strTargetNam) {

        if (strTargetNam == "item_cotton") {
            isCottonGotten = true;
        }
        if (strTargetNam == "item_ribbonnote") {
            isRibbonnoteGotten = true;
        }
        if (strTargetNam == "item_cleansingoil") {
            iCleasingOilStatus = 2;
        }
        return false;
    }
    /// <summary>
    /// Merges oil and cotton in either order, pairing the item in the item view (read from its
    /// texture name) with the selected item, which carries "(Clone)". Example: viewing item_cotton
    /// with item_cleansingoil(Clone) selected matches, so both are removed and item_cotton2 is
    /// granted. Nothing happens during a talk or for any other pair.
    /// </summary>
    protected override void setItemGousei() {

        if (bTalkingFlg) {
            return;
        }
        bool bFlg = false;
        string strTargetItem = ((Texture)GC_GameManager.goItemBack.transform.Find ("Texture").gameObject.GetComponent<UITexture> ().mainTexture).name;
        if (strTargetItem == "item_cotton" && strSelectItemName == "item_cleansingoil(Clone)") {
            bFlg = true;
        } else if (strTargetItem == "item_cleansingoil" && strSelectItemName == "item_cotton(Clone)") {
            bFlg = true;
        }
        if (bFlg) {
            AudioManager.instance._Play("get");
            listStrItem.Remove("item_cleansingoil");
            listStrItem.Remove("item_cotton");
            bNonDeleteItemBgZm = true;
            ctrlGetItem ("item_cotton2");
            GC_GameManager.bItemSelect = false;
        }
    }
    private void Setup_bg_idol1(){
        setBgObj ("bg_idol1_costume", true);
        setBgObj ("bg_idol1_tirakari", true);
        setBgObj ("bg_idol1_zmthikuonki", true);
        // The ribbon note stays in the view until picked up.
        if(!isRibbonnoteGotten){
            setBgObj ("item_ribbonnote", true);
        }
        setBgObj ("bg_idol1_costume", true);
        setBgObj ("bg_idol1_zmsidetable", true);

    }
    private void Setup_bg_idol2(){
        setBgObj ("bg_idol2_zmtrophy", true);
        setBgObj ("bg_idol2_gomi", true);
        setBgObj ("bg_idol2_zmdresser", true);
        setBgObj ("bg_idol2_tirakari", true);
        setBgObj ("bg_idol2_zmgakuhu", true);
        // The dresser object is left out once the mirror is clean, matching the hide done in
        // chkSpecialAction.
        if(!isCleasingMirror){
            setBgObj ("bg_idol2_dresser", true);     
        }
    
    }
    private void Setup_bg_idol3(){
        setBgObj ("bg_idol3_dessert", true);
        setBgObj ("bg_idol3_tirakari", true);
        setBgObj ("bg_idol3_closetkey", true);

        // Cotton appears until picked up; the closet shows its inner object once opened and the
        // closed one before.
        if(!isCottonGotten){
            setBgObj ("item_cotton", true);
        }

        if (isIdol3_zmclosetOpen) {
            setBgObj("bg_idol3_zmcloset_naka", true);
        } else {
            setBgObj("bg_idol3_zmcloset", true);
        }
    }
    private void SetupChangeViewBtn(){
        GameObject ObjRightChange = (GameObject)GC_GameManager.goSearchMenu.transform.Find ("allow/right").gameObject;
        UIEventListener.Get (ObjRightChange).onClick =
            delegate(GameObject sender) {
                changeViewObj("right");
            };
        GameObject ObjLeftChange = (GameObject)GC_GameManager.goSearchMenu.transform.Find ("allow/left").gameObject;
        UIEventListener.Get (ObjLeftChange).onClick =
            delegate(GameObject sender) {
                changeViewObj("left");
            };
    }
    /// <summary>
    /// From bg_idol1, right goes to bg_idol2 and left to bg_idol3; each side view only leads back
    /// to bg_idol1.
    /// </summary>
    protected override void vir_setBgObj(string strRightOrLeft){
        string strSeTargetString = goBackground.name.Replace("(Clone)", string.Empty);
        if (strSeTargetString == strViewChangeBgName1) {
            if (strRightOrLeft == "right") {
                setBg (strViewChangeBgName2);
            } else if (strRightOrLeft == "left") {
                setBg (strViewChangeBgName3);
            }
        } else if (strSeTargetString == strViewChangeBgName2) {
            if (strRightOrLeft == "left") {
                setBg (strViewChangeBgName1);
            }
        } else if (strSeTargetString == strViewChangeBgName3) {
            if (strRightOrLeft == "right") {
                setBg (strViewChangeBgName1);
            } 
        }
    }
    protected override void vir_MoveViewAfter(){
        // Hides the arrow with no destination on a side view and shows both on bg_idol1.
        string strSeTargetString = goBackground.name.Replace("(Clone)", string.Empty);
        if (strSeTargetString == strViewChangeBgName2) {
            GC_GameManager.goSearchMenu.transform.Find ("allow/right").gameObject.SetActive (false);
        } else if (strSeTargetString == strViewChangeBgName3) {
            GC_GameManager.goSearchMenu.transform.Find ("allow/left").gameObject.SetActive (false);
        } else if (strSeTargetString == strViewChangeBgName1) {
            GC_GameManager.goSearchMenu.transform.Find ("allow/right").gameObject.SetActive (true);
            GC_GameManager.goSearchMenu.transform.Find ("allow/left").gameObject.SetActive (true);
        }
    }
}
