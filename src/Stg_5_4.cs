/*
 * Runs a stage of three views: bg_idol1 in the middle, bg_idol2 to its right and bg_idol3 to its
 * left, with puzzles spread across them. A color lock on bg_idol3_zmbox reveals item_recordboard,
 * a three-key piano sequence 5-1-2 reveals item_PinkPouch, and the record board and item_handle
 * are placed on bg_idol1_zmthikuonki. Progress lives in the bool fields, which vir_setBgZmOpt
 * reads to restore each close-up, so a zoom opened again shows its solved state. Once
 * bg_idol2_zmgakuhu and bg_idol1_costume have both been tapped and the pouch is held,
 * vir_EndTalkOption starts SA3 a single time.
 */
using UnityEngine;
using System.Collections;

public class Stg_5_4 : StageBase {

    /// <summary>
    /// bGakufuTap and bCostumeTap are two of the three conditions vir_EndTalkOption checks before
    /// starting SA3; the third is item_PinkPouch in listStrGetItem. bPutBothItem limits SA4 to one
    /// play.
    /// </summary>
    bool bGakufuTap = false;
    bool bCostumeTap = false;
    bool bPutBothItem = false;

    /// <summary>
    /// Placement flags for bg_idol1_zmthikuonki; vir_setBgZmOpt uses them to show the placed
    /// objects again each time that zoom is set up.
    /// </summary>
    bool bPutRecord = false;
    bool bPutHundle = false;

    /// <summary>
    /// bStoryGoFlg stops SA3 from starting twice; bColorGimmik records that the bg_idol3_zmbox lock
    /// was solved and is read by both the zoom setup and the tap handler.
    /// </summary>
    bool bStoryGoFlg = false;
    bool bColorGimmik = false;

    /// <summary>
    /// Piano progress: strPianoAns holds the accepted keys, iCounter counts them, and
    /// bPianoGimmikOK stays true once 5-1-2 has been entered.
    /// </summary>
    string strPianoAns;
    int iCounter = 0;
    bool bPianoGimmikOK = false;

    /// <summary>
    /// These names are compared against the current background name, with "(Clone)" stripped, to
    /// decide arrow navigation.
    /// </summary>
    string strViewChangeBgName1 = "bg_idol1";
    string strViewChangeBgName2 = "bg_idol2";
    string strViewChangeBgName3 = "bg_idol3";
    protected override void vir_Start ()
    {
        bMoveInPossible = true;
        SetupChangeViewBtn();
    }
    protected override void vir_setAudio() {

        // Registers the eight piano sounds, piano1 to piano8, each at volume 1.
        AudioManager.instance._SetData_SE ("piano1", 1f);
        AudioManager.instance._SetData_SE ("piano2", 1f);
        AudioManager.instance._SetData_SE ("piano3", 1f);
        AudioManager.instance._SetData_SE ("piano4", 1f);
        AudioManager.instance._SetData_SE ("piano5", 1f);
        AudioManager.instance._SetData_SE ("piano6", 1f);
        AudioManager.instance._SetData_SE ("piano7", 1f);
        AudioManager.instance._SetData_SE ("piano8", 1f);

    }
    protected override void setObjOpteBg(string strTargetBg)
    {
        // Each case enables the objects for one view as it is built; views not listed add nothing.
        switch (strTargetBg) {
        case "bg_idol1":
            setBgObj ("bg_idol1_costume", true);
            setBgObj ("bg_idol1_tirakari", true);
            setBgObj ("bg_idol1_zmthikuonki", true);
            setBackground ("item_discography");
            setBgObj ("bg_idol1_zmsidetable", true);
            break;
        case "bg_idol2":
            setBgObj ("bg_idol2_tirakari", true);
            setBgObj ("bg_idol2_zmpiano", true);
            setBgObj ("bg_idol2_zmgakuhu", true);
            break;
        case "bg_idol3":
            setBgObj ("bg_idol3_tirakari", true);
            setBgObj ("bg_idol3_zmbox", true);
            setBackground("item_handle");
            break;
        }
    }
    private void SetupChangeViewBtn(){
        // Both arrows under the search menu's allow node get click handlers that pass their
        // direction to changeViewObj. Assigning onClick replaces any earlier handler, so repeated
        // setup does not stack calls.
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
    protected override void vir_setBgObj(string strRightOrLeft){
        // The instantiated background's name ends in "(Clone)", which is removed so it matches the
        // plain view names. From bg_idol1, right goes to bg_idol2 and left to bg_idol3; bg_idol2
        // only goes left back to bg_idol1, and bg_idol3 only goes right back to it. Any other
        // direction from a side view does nothing.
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
        // Shows only the arrows that lead somewhere: on bg_idol2 the right arrow is hidden, on
        // bg_idol3 the left one, and on bg_idol1 both are shown again. A side view only hides one
        // arrow, so the return to bg_idol1 is what restores it.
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
    protected override bool chkSpecialAction(string strTargetName) {
        // Returns true for taps taken over here, including every tap on the unsolved piano; false
        // leaves the tap to the caller.
        switch (strTargetName) {
        case "bg_idol3_zmbox":
            // After the lock is solved, the first tap while bg_idol3_zmbox2 is still hidden opens
            // the box: Number is hidden, bg_idol3_zmbox2 is shown, and item_recordboard appears
            // unless it was already obtained. Later taps find bg_idol3_zmbox2 active and return
            // true with no change. Before the lock is solved the case breaks and returns false.
            if (bColorGimmik) {
                string strValue = goBgZm.transform.Find ("bg_idol3_zmbox2").gameObject.activeSelf ? "true" : "false";
                if (strValue == "true") {
                    return true;
                }
                    
                AudioManager.instance._Play("katan");
                goBgZm.transform.Find ("bg_idol3_zmbox/Number").gameObject.SetActive (false);
                goBgZm.transform.Find ("bg_idol3_zmbox2").gameObject.SetActive (true);
                if (!listStrGetItem.Contains ("item_recordboard")) {
                    goBgZm.transform.Find ("item_recordboard").gameObject.SetActive (true);
                }
                return true;
            }
            break;
        case "bg_idol2_zmpiano":
            // Until 5-1-2 has been played, every tap on the piano zoom returns true; afterwards it
            // falls through to false.
            if (!bPianoGimmikOK) {
                return true;
            } 
            break;
        case "bg_idol2_zmgakuhu":
            // Records the tap but returns false, so the flag is set without the tap being taken
            // over.
            bGakufuTap = true;
            return false;
        case "bg_idol1_costume":
            // Only the first tap plays SA2_bg_idol1_costume and sets bCostumeTap; later taps
            // return false.
            if (!bCostumeTap) {
                ctrAdvTalk ("SA2_bg_idol1_costume");
                bCostumeTap = true;
                return true;
            }
            return false;
        case "bg_idol1_zmthikuonki":
            
            // Item names carry "(Clone)" here, while listStrItem holds the bare names. Each
            // placement removes the item and then picks a line: SA4 plays once if this placement
            // completes the pair, otherwise the item's own line plays. Example: record first gives
            // SA2, then handle gives SA4.
            if (strSelectItemName == "item_recordboard(Clone)") {
                bPutRecord = true;
                goBgZm.transform.Find ("bg_idol1_zmthikuonki_recordboard").gameObject.SetActive (true);
                listStrItem.Remove ("item_recordboard");
                if (bPutRecord && bPutHundle && !bPutBothItem) {
                    ctrAdvTalk ("SA4_bg_idol1_zmthikuonki");
                    bPutBothItem = true;
                } else {
                    ctrAdvTalk ("SA2_bg_idol1_zmthikuonki");
                }

                return true;
            } else if (strSelectItemName == "item_handle(Clone)") {
                bPutHundle = true;
                listStrItem.Remove ("item_handle");
                goBgZm.transform.Find ("bg_idol1_zmthikuonki_handle").gameObject.SetActive (true);

                if (bPutRecord && bPutHundle && !bPutBothItem) {
                    ctrAdvTalk ("SA4_bg_idol1_zmthikuonki");
                    bPutBothItem = true;

                } else {
                    ctrAdvTalk ("SA3_bg_idol1_zmthikuonki");
                }
                return true;
            } else {
                
                // With no matching item selected, holding item_receipt always gives SE5. Otherwise
                // a half-filled device repeats the line for the one placed item, and an empty or
                // full one returns false.
                if (listStrGetItem.Contains ("item_receipt")){
                    ctrAdvTalk ("SE5_bg_idol1_zmthikuonki");
                    return true;
                }
                if (bPutHundle && !bPutRecord) {
                    ctrAdvTalk ("SA3_bg_idol1_zmthikuonki");
                    return true;
                } else if (!bPutHundle && bPutRecord) {
                    ctrAdvTalk ("SA2_bg_idol1_zmthikuonki");
                    return true;
                }
            }
            return false;
        } 
        return false;
    }
    protected override void vir_EndTalkOption(string strTargetCommand) {
        // Whichever of these three talks ends last starts SA3, once bGakufuTap, bCostumeTap and
        // item_PinkPouch all hold; setting bStoryGoFlg keeps it to one start.
        switch (strTargetCommand) {
        case "SA_bg_idol2_zmgakuhu":
        case "SA_bg_idol1_costume":
            if (bGakufuTap && bCostumeTap
                && listStrGetItem.Contains("item_PinkPouch") && !bStoryGoFlg) {
                bStoryGoFlg = true;
                bSearchMenuLock = true;
                ctrAdvTalk ("SA3");
            }
            break;
        case "SA2_bg_idol1_costume":
            if (bGakufuTap && bCostumeTap
                && listStrGetItem.Contains("item_PinkPouch") && !bStoryGoFlg) {
                bStoryGoFlg = true;
                bSearchMenuLock = true;
                ctrAdvTalk ("SA3");
            }
            // Runs after the SA3 check whether or not SA3 started.
            setStill ("");
            break;
        case "SA_item_PinkPouch":
            // Taking the pouch before both taps plays SE2 and returns without the SA3 check.
            if(!bGakufuTap || !bCostumeTap){
                bSearchMenuLock = true;
                ctrAdvTalk("SE2");
                return;
            }
            if (bGakufuTap && bCostumeTap
                && listStrGetItem.Contains("item_PinkPouch") && !bStoryGoFlg) {
                bStoryGoFlg = true;
                bSearchMenuLock = true;
                ctrAdvTalk ("SA3");
            }
            break;
        }
    }
    protected override void vir_setBgZmOpt(string strZoomName) {
        // Restores each close-up's state from the stored flags when the zoom is set up.
        switch (strZoomName) {
        case "bg_idol1_zmsidetable":
            goBgZm.transform.Find ("bg_idol1_zmsidetable_tirakari").gameObject.SetActive (true);
            break;
        case "bg_idol2_zmgakuhu":
            setBgZmObj ("bg_idol2_zmgakuhu_tirakari", true);
            break;
        case "bg_idol3_zmbox":
            BoxLockController objBoxControl = goBgZm.FindChild ("bg_idol3_zmbox").GetComponent<BoxLockController> ();
            // A solved box is opened at once. Otherwise the lock's success callback is set: it
            // calls TapNG, waits one second, plays the effect and the keyopen sound, sets
            // bColorGimmik, swaps Number for bg_idol3_zmbox2, shows item_recordboard, and ends
            // with TapOK.
            if (bColorGimmik) {
                objBoxControl.SetBoxIsOpen ();
            } else {
                objBoxControl.OnSuccessfull = delegate {

                    TapNG ();
                    Wait (1.0f, delegate {
                        setEffect ("f");
                        bColorGimmik = true;
                        AudioManager.instance._Play("keyopen");
                        goBgZm.transform.Find ("bg_idol3_zmbox/Number").gameObject.SetActive (false);
                        goBgZm.transform.Find ("bg_idol3_zmbox2").gameObject.SetActive (true);
                        goBgZm.transform.Find ("item_recordboard").gameObject.SetActive (true);
                        TapOK();
                
                    });

                };
            }
            break;
        case "bg_idol1_zmthikuonki":
            goBgZm.FindChild ("bg_idol1_zmthikuonki_tirakari").SetActive (true);
            if (bPutHundle) {
                goBgZm.transform.Find ("bg_idol1_zmthikuonki_handle").gameObject.SetActive (true);
            }
            if (bPutRecord) {
                goBgZm.transform.Find ("bg_idol1_zmthikuonki_recordboard").gameObject.SetActive (true);
            }
            break;
        case "bg_idol2_zmpiano":
            // Solved with the pouch not yet taken shows the open piano and the pouch; pouch
            // already taken shows only the open piano; unsolved leaves the zoom unchanged.
            if(!listStrGetItem.Contains("item_PinkPouch") && bPianoGimmikOK){
                goBgZm.transform.Find ("bg_idol2_zmpiano2").gameObject.SetActive (true);
                goBgZm.transform.Find ("item_PinkPouch").gameObject.SetActive (true);
            }else if(listStrGetItem.Contains("item_PinkPouch")){
                goBgZm.transform.Find ("bg_idol2_zmpiano2").gameObject.SetActive (true);
            }
                
            break;
        }
    }
    protected override void vir_NextTalk(string strNextCommand) {
        switch (strNextCommand) {
        case "CustomizeFunc00":
            // CustomizeFunc00 in a talk script puts item_receipt into the open zoom.
            goBgZm.transform.Find ("item_receipt").gameObject.SetActive (true);
            break;
        }
    }
    void setPianoGimmik(string strPianoNumber){
        // Accepts only the next expected key: 5 at step 0, 1 at step 1, 2 at step 2. Any other key
        // resets to empty and step 0, even a 5, so 5,5,1,2 fails: the second 5 resets, and 1 and 2
        // then reset as well. After 512 any further key also resets, since no step 3 exists. A
        // null strPianoAns concatenates as empty on the first key.
        if((iCounter == 0 && strPianoNumber == "5") || (iCounter == 1 && strPianoNumber == "1") || (iCounter == 2 && strPianoNumber == "2")){
            iCounter++;
            strPianoAns += strPianoNumber;
        }else{
            strPianoAns = "";
            iCounter = 0;
        }
        // The bPianoGimmikOK test keeps the unlock from running again once solved.
        if (strPianoAns == "512" && !bPianoGimmikOK) {
            StartCoroutine ("scPianoGimmikKaijyo");
        }
    }
    protected override void vir_ResetBgZmOpt(){
        // Clears a partial sequence so every attempt starts from the first key.
        strPianoAns = "";
        iCounter = 0;
    }
    IEnumerator scPianoGimmikKaijyo() {
        // Sets bPianoGimmikOK before the wait. After one second it reveals the open piano and the
        // pouch and starts SA_bg_idol2_zmpiano.
        TapNG();
        setEffect("f");
        bPianoGimmikOK = true;
        AudioManager.instance._Play("keyopen");
        yield return new WaitForSeconds (1.0f);
        goBgZm.transform.Find ("bg_idol2_zmpiano2").gameObject.SetActive (true);
        goBgZm.transform.Find ("item_PinkPouch").gameObject.SetActive (true);
        ctrAdvTalk("SA_bg_idol2_zmpiano");
    }

}
