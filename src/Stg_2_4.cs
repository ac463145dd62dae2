/*
 * Runs a three-room search puzzle. bg_gambler1 sits in the middle, with bg_gambler2 to its right
 * and bg_gambler3 to its left, and the arrow buttons move between them. Items are used on zoomed
 * views in chkSpecialAction and turned into new items in setItemGousei. Three dial locks (colour,
 * hanafuda and bottle) open when their combinations are reached; they share five counter fields,
 * which vir_ResetBgZmOpt resets whenever a zoom closes. Progress is held in private booleans that
 * setObjOpteBg and vir_setBgZmOpt read to rebuild rooms and zooms as they were left.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Stg_2_4 : StageBase
{
    // initilaize
    protected override void vir_Start()
    {
        bMoveInPossible = true;
        // The arrow buttons are wired once at start; vir_MoveViewAfter then manages which of them
        // are visible.
        SetupChangeViewBtn();
        initStgBetweenItem();        
    }
    protected override void vir_setAudio()
    {
        // keyopen is played by each dial-lock coroutine, and matti when the match is turned into
        // match2 in setItemGousei.
        AudioManager.instance._SetData_SE("keyopen");
        AudioManager.instance._SetData_SE("matti");
    }

    private void initStgBetweenItem()
    {
        // Both gamble notes go in listStrNonGetItemSave. gamblenote1 is added to
        // listStrGetItemSave when it is tapped, and gamblenote2 when the colour dial opens.
        listStrNonGetItemSave.Add("item_gamblenote1");
        listStrNonGetItemSave.Add("item_gamblenote2");
    }

    protected override void setObjOpteBg(string strTargetBg)
    {
        switch (strTargetBg)
        {
            case "bg_gambler1":
                setBgObj("bg_gambler1_zmvent");
                setBgObj("bg_gambler1_zmashtray");
                setBgObj("bg_gambler1_zmwoodbox");
                setBgObj("bg_gambler1_winebottle");
                setBgObj("bg_gambler1_zmtemprate");
                setBgObj("bg_gambler1_zmsecretbox1");
                // bg_gambler1_huton only reappears on return once the hanafuda dial has been
                // solved.
                if (bFirstWoodBoxGimmik)
                {
                    setBgObj("bg_gambler1_huton");
                }
                break;
            case "bg_gambler2":
                setBackground("item_newspaper1");
                setBgObj("bg_gambler2_zmpoisonbook");                
                setBgObj("bg_gambler2_zmfishbowl");
                setBgObj("bg_gambler2_zmgeralumincase1");
                // The opened bg_gambler2_geralumincase stays shown on return once the thin key has
                // been used.
                if (bUseKey)
                {
                    setBgObj("bg_gambler2_geralumincase");
                }
                break;
            case "bg_gambler3":
                setBackground("item_gamblenote1");
                setBgObj("bg_gambler3_people");
                setBgObj("bg_gambler3_zmcigar");                
                setBgObj("bg_gambler3_zmramp");
                setBgObj("bg_gambler3_zmhorseracing");
                setBgObj("bg_gambler3_zmtoolput");
                setBgObj("bg_gambler3_people");
                break;
            default:
                break;
        }
    }

    private void SetupChangeViewBtn()
    {
        // Find is relative to the search menu, so the arrow objects must sit at allow/right and
        // allow/left under it. Each click passes its direction to changeViewObj.
        UIEventListener.Get(GC_GameManager.goSearchMenu.transform.Find("allow/right").gameObject).onClick = delegate (GameObject sender) { changeViewObj("right"); };
        UIEventListener.Get(GC_GameManager.goSearchMenu.transform.Find("allow/left").gameObject).onClick = delegate (GameObject sender) { changeViewObj("left"); };
    }

    protected override void vir_setBgObj(string strRightOrLeft)
    {
        // Unity appends (Clone) to instantiated objects, so the suffix is stripped before
        // comparing against background names.
        string strBgName = this.goBackground.name.Replace("(Clone)", string.Empty);
        // Moves are only defined to and from bg_gambler1: right goes from 1 to 2 and left from 1
        // to 3, while rooms 2 and 3 only lead back. Any other direction leaves the room unchanged.
        switch (strBgName)
        {
            case "bg_gambler1":
                if (strRightOrLeft == "right")
                    setBg("bg_gambler2");
                else if (strRightOrLeft == "left")
                    setBg("bg_gambler3");
                break;
            case "bg_gambler2":
                if (strRightOrLeft == "left")
                    setBg("bg_gambler1");
                break;
            case "bg_gambler3":
                if (strRightOrLeft == "right")
                    setBg("bg_gambler1");
                break;
            default:
                break;
        }
    }

    protected override void vir_MoveViewAfter()
    {
        string strBgName = this.goBackground.name.Replace("(Clone)", string.Empty);
        // Hides the arrow with no destination in each end room (right in bg_gambler2, left in
        // bg_gambler3) and shows both in bg_gambler1, matching the moves in vir_setBgObj.
        switch (strBgName)
        {
            case "bg_gambler2":
                GC_GameManager.goSearchMenu.transform.Find("allow/right").gameObject.SetActive(false);
                break;
            case "bg_gambler3":
                GC_GameManager.goSearchMenu.transform.Find("allow/left").gameObject.SetActive(false);
                break;
            case "bg_gambler1":
                GC_GameManager.goSearchMenu.transform.Find("allow/right").gameObject.SetActive(true);
                GC_GameManager.goSearchMenu.transform.Find("allow/left").gameObject.SetActive(true);
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Handles taps on zoomed targets, with or without a selected item, and returns true once it
    /// has started its own talk. Branches are checked in order, so a target's item-use branch must
    /// stay ahead of its plain-tap branch. Selected item names carry the (Clone) suffix of the
    /// instantiated item object.
    /// </summary>
    protected override bool chkSpecialAction(string strTarget)
    {
        if (strTarget == "bg_gambler2_zmfishbowl")
        {
            // The first fish bowl tap only sets the flag and returns false; every later tap plays
            // the SA2 talk.
            if (!bTapFirstFishBowl)
            {
                bTapFirstFishBowl = true;
                return false;
            }
            ctrAdvTalk("SA2_bg_gambler2_zmfishbowl");
            return true;
        }else if (strTarget == "bg_gambler1_zmvent" && strSelectItemName == "item_newspaper2(Clone)")
        {
            // Using newspaper2 on the vent sets bGetMatch, hides item_match in the zoom and
            // removes newspaper2 from the item list. After that, plain taps on the vent take the
            // next branch.
            bGetMatch = true;
            goBgZm.transform.Find("item_match").gameObject.SetActive(false);
            ctrAdvTalk("SE2_bg_gambler1_zmvent");
            listStrItem.Remove("item_newspaper2");
            return true;
        }
        else if (strTarget == "bg_gambler1_zmvent" && bGetMatch)
        {
            ctrAdvTalk("SE3_bg_gambler1_zmvent");
            return true;
        }
        else if (strTarget == "bg_gambler3_zmcigar" && strSelectItemName == "item_match2(Clone)")
        {
            // Lighting the cigar with match2 shows the lit cigar and the thin key in the zoom;
            // vir_setBgZmOpt restores both later from bCigerFire.
            bCigerFire = true;
            goBgZm.transform.Find("bg_gambler3_zmcigar1").gameObject.SetActive(true);
            goBgZm.transform.Find("item_thinkey").gameObject.SetActive(true);
            bCloseNonText = true;
            listStrItem.Remove("item_match2");
            strSelectItemName = string.Empty;
            ctrAdvTalk("SA2_bg_gambler3_zmcigar");
            return true;
        }
        else if (strTarget == "bg_gambler3_zmcigar" && bCigerFire)
        {
            ctrAdvTalk("SE3_bg_gambler3_zmcigar");
            return true;
        }
        else if (strTarget == "bg_gambler2_zmgeralumincase1" && strSelectItemName == "item_thinkey(Clone)")
        {
            // The thin key opens the case in both the room and the zoom. bUseKey makes
            // setObjOpteBg and vir_setBgZmOpt show it open again later.
            bUseKey = true;
            setEffect("f");
            AudioManager.instance._Play("kati");
            goBackground.transform.Find("bg_gambler2_geralumincase").gameObject.SetActive(true);
            goBgZm.transform.Find("bg_gambler2_zmgeralumincase2").gameObject.SetActive(true);
            this.bNonDeleteItemBgZm = true;
            listStrItem.Remove("item_thinkey");
            ctrAdvTalk("SA_bg_gambler2_zmgeralumincase2");
            return true;
        }
        else if (strTarget == "bg_gambler2_zmgeralumincase2" && listStrGetItem.Contains("item_temprate"))
        {
            ctrAdvTalk("SE_bg_gambler2_zmgeralumincase2");
            return true;
        }
        else if (strTarget == "bg_gambler2_zmgeralumincase2")
        {
            ctrAdvTalk("SE2_bg_gambler2_zmgeralumincase2");
            return true;
        }else if (strTarget == "bg_gambler1_zmtemprate" && strSelectItemName == "item_temprate(Clone)")
        {
            // Using item_temprate reveals the bottle dial under bg_gambler1_zmtemprate1 and
            // removes the item from both the list and the scene.
            bTemprateUse = true;
            goBgZm.transform.Find("bg_gambler1_zmtemprate1").gameObject.SetActive(true);
            listStrItem.Remove("item_temprate");
            Destroy(GameObject.Find("item_temprate(Clone)"));
            ctrAdvTalk("SA2_bg_bambler1_zmtemprate");
            return true;
        }
        else if (strTarget == "bg_gambler1_zmwoodbox2" && strSelectItemName == "item_boltcutter(Clone)")
        {
            // The bolt cutter reveals bg_gambler1_zmwoodbox3 in the current zoom.
            goBgZm.transform.Find("bg_gambler1_zmwoodbox3").gameObject.SetActive(true);
            listStrItem.Remove("item_boltcutter");
            Destroy(GameObject.Find("item_boltcutter(Clone)"));
            ctrAdvTalk("SA2_bg_gambler1_zmwoodbox2");
            return true;
        }else if (strTarget == "bg_gambler1_zmsecretbox1" && strSelectItemName == "item_thinkey(Clone)")
        {
            // Trying the thin key on the secret box only plays a talk and uses up nothing.
            ctrAdvTalk("SE2_bg_gambler1_zmsecretbox1");
            return true;
        }
        return false;
    }
    protected override void setItemGousei()
    {
        // Nothing is combined while a talk is running or an item is being obtained.
        if (this.bTalkingFlg)
        {
            return;
        }
        if (this.bCtrlGetItem)
        {
            return;
        }

        // Reads the name of the texture shown in the item panel, which is the item being viewed.
        // Each branch below acts only when no other item is selected.
        string strTargetName = GC_GameManager.goItemBack.transform.Find("Texture").gameObject.GetComponent<UITexture>().mainTexture.name.ToString();
    
        if(strTargetName == "item_gamblenote1" && strSelectItemName == string.Empty)
        {
            // Viewing gamblenote1 closes the current zoom and opens the colour dial.
            resetBgZm(string.Empty);
            setLockGimmik();
        }
        else if (strTargetName == "item_newspaper1" && strSelectItemName == string.Empty)
        {
            // newspaper1 is swapped for newspaper2 here, and match for match2 below; bCloseNonText
            // is set after each swap.
            AudioManager.instance._Play("get");
            listStrItem.Remove("item_newspaper1");
            resetBgZm(string.Empty);
            ctrlGetItem("item_newspaper2");
            bCloseNonText = true;
        }
        else if (strTargetName == "item_match" && strSelectItemName == string.Empty)
        {
            AudioManager.instance._Play("matti");
            listStrItem.Remove("item_match");
            resetBgZm(string.Empty);
            ctrlGetItem("item_match2");
            bCloseNonText = true;
        }
    }

    private void setLockGimmik()
    {
        destroyZmItem();
        // The colour dial zoom's parts are named 1–5 and take bg_gambler3_zmnotedial sprites in
        // setDaiyaruColor.
        setBgZm("bg_neko_zmcolordial");
    }

    protected override bool vir_ItemTapText(string strTargetName)
    {
        // Tapping gamblenote1 records it in listStrGetItemSave; both paths return false.
        if (strTargetName == "item_gamblenote1")
        {
            listStrGetItemSave.Add("item_gamblenote1");
            bCloseNonText = true;
            return false;
        }
        return false;
    }

    private void InitDaiyaruCounterHanafuda()
    {
        // Sets all five shared counters to 1, the starting position of the hanafuda dial.
        iDaiyaruCounterFive = 1;
        iDaiyaruCounterFour = 1;
        iDaiyaruCounterThree = 1;
        iDaiyaruCounterTwo = 1;
        iDaiyaruCounterOne = 1;
    }

    private void InitDaiyaruCounterColor()
    {
        // Sets all five counters to 1. With these start values the fifth part already matches its
        // target of 1.
        iDaiyaruCounterFive = 1;
        iDaiyaruCounterFour = 1;
        iDaiyaruCounterThree = 1;
        iDaiyaruCounterTwo = 1;
        iDaiyaruCounterOne = 1;
    }

    private void InitDaiyaruCounterBottle()
    {
        // Sets counters One–Four to 2, the lowest bottle position; Five is left as it was, since
        // the bottle dial has four parts.
        iDaiyaruCounterFour = 2;
        iDaiyaruCounterThree = 2;
        iDaiyaruCounterTwo = 2;
        iDaiyaruCounterOne = 2;
    }

    /// <summary>
    /// Turns one part of the colour dial. Only the first character of the argument picks the
    /// counter, so the argument must not be empty; a character outside 1–5 only plays the sound and
    /// rechecks the combination.
    /// </summary>
    public void setDaiyaruColor(string strArrArgs)
    {
        // The counters are shared with the other dials, so the first press reloads the colour
        // start values.
        if (!bFirstInitDaiyaru)
        {
            InitDaiyaruCounterColor();
            bFirstInitDaiyaru = true;
        }
        AudioManager.instance._Play("button");

        switch (strArrArgs[0].ToString())
        {
            case "5":
                // Each part cycles 1→2→3→4→5→1. A counter at 0 is lifted to 1 first, then the
                // increment wraps 6 back to 1; for example, 5 becomes 6 and then 1. The sprite
                // name takes the result as its suffix.
                if (iDaiyaruCounterFive == 0)
                {
                    iDaiyaruCounterFive = 1;
                }
                iDaiyaruCounterFive++;
                if (iDaiyaruCounterFive == 6)
                {
                    iDaiyaruCounterFive = 1;
                }
                goBgZm.transform.Find("5").GetComponent<UISprite>().spriteName = "bg_gambler3_zmnotedial" + iDaiyaruCounterFive.ToString();
                break;
            case "4":
                if (iDaiyaruCounterFour == 0)
                {
                    iDaiyaruCounterFour = 1;
                }
                iDaiyaruCounterFour++;
                if (iDaiyaruCounterFour == 6)
                {
                    iDaiyaruCounterFour = 1;
                }
                goBgZm.transform.Find("4").GetComponent<UISprite>().spriteName = "bg_gambler3_zmnotedial" + iDaiyaruCounterFour.ToString();
                break;
            case "3":
                if (iDaiyaruCounterThree == 0)
                {
                    iDaiyaruCounterThree = 1;
                }
                iDaiyaruCounterThree++;
                if (iDaiyaruCounterThree == 6)
                {
                    iDaiyaruCounterThree = 1;
                }
                goBgZm.transform.Find("3").GetComponent<UISprite>().spriteName = "bg_gambler3_zmnotedial" + iDaiyaruCounterThree.ToString();
                break;
            case "2":
                if (iDaiyaruCounterTwo == 0)
                {
                    iDaiyaruCounterTwo = 1;
                }
                iDaiyaruCounterTwo++;
                if (iDaiyaruCounterTwo == 6)
                {
                    iDaiyaruCounterTwo = 1;
                }
                goBgZm.transform.Find("2").GetComponent<UISprite>().spriteName = "bg_gambler3_zmnotedial" + iDaiyaruCounterTwo.ToString();
                break;
            case "1":
                if (iDaiyaruCounterOne == 0)
                {
                    iDaiyaruCounterOne = 1;
                }
                iDaiyaruCounterOne++;
                if (iDaiyaruCounterOne == 6)
                {
                    iDaiyaruCounterOne = 1;
                }
                goBgZm.transform.Find("1").GetComponent<UISprite>().spriteName = "bg_gambler3_zmnotedial" + iDaiyaruCounterOne.ToString();
                break;
        }

        // The target is One=5, Two=4, Three=3, Four=2, Five=1. From the start values that takes 4,
        // 3, 2, 1 and 0 presses on parts 1–5. The check runs after every press, so the lock opens
        // on whichever press completes it.
        if (iDaiyaruCounterOne == 5 && iDaiyaruCounterTwo == 4 && iDaiyaruCounterThree == 3 && iDaiyaruCounterFour == 2 && iDaiyaruCounterFive == 1)
        {
            // StartCoroutine with a string looks the method up by name, so renaming
            // scDaiyaruLockOpen breaks this call without a compile error.
            StartCoroutine("scDaiyaruLockOpen");
        }
    }

    private void closeDaiyaruColor()
    {
        // Clearing the flag makes the next colour press reload the start values.
        bFirstInitDaiyaru = false;
        InitDaiyaruCounterColor();
    }

    IEnumerator scDaiyaruLockOpen()
    {
        // Taps are turned off for the one-second wait and turned back on at the end.
        TapNG();
        AudioManager.instance._Play("keyopen");
        setEffect("f");
        yield return new WaitForSeconds(1);
        resetBgZm("SoundOn");
        // Swaps gamblenote1 for gamblenote2 and records gamblenote2 in the save list.
        listStrItem.Remove("item_gamblenote1");
        ctrlGetItem("item_gamblenote2");
        listStrGetItemSave.Add("item_gamblenote2");
        TapOK();
    }

    protected override void vir_EndTalkOption(string strCommand)
    {
    }

    /// <summary>
    /// Runs when a zoom opens and restores its contents from the progress flags and the
    /// obtained-item list.
    /// </summary>
    protected override void vir_setBgZmOpt(string strZoomName)
    {
        if (strZoomName == "bg_gambler1_zmvent")
        {
            // The match shows in the vent only until newspaper2 has been used there or either
            // match item has been obtained.
            if(!bGetMatch && !listStrGetItem.Contains("item_match") && !listStrGetItem.Contains("item_match2"))
            {
                goBgZm.transform.Find("item_match").gameObject.SetActive(true);
            }
        }else if (strZoomName == "bg_gambler3_zmcigar")
        {
            if (bCigerFire)
            {
                goBgZm.transform.Find("bg_gambler3_zmcigar1").gameObject.SetActive(true);
                // The thin key stays hidden once it is in the obtained list.
                goBgZm.transform.Find("item_thinkey").gameObject.SetActive(!listStrGetItem.Contains("item_thinkey"));
            }
        }else if(strZoomName == "bg_gambler2_zmgeralumincase1")
        {
            if (bUseKey)
            {
                goBgZm.transform.Find("bg_gambler2_zmgeralumincase2").gameObject.SetActive(true);
            }
        }else if(strZoomName == "bg_gambler1_zmwoodbox")
        {
            // bFirstWoodBoxGimmik is checked first, so while it is set the bg_gambler1_zmwoodbox3
            // branch is not reached.
            if (bFirstWoodBoxGimmik)
            {
                goBgZm.transform.Find("bg_gambler1_zmwoodbox2").gameObject.SetActive(true);
            }else if (bSecondWoodBoxGimmik)
            {
                goBgZm.transform.Find("bg_gambler1_zmwoodbox2").gameObject.SetActive(false);
                goBgZm.transform.Find("bg_gambler1_zmwoodbox3").gameObject.SetActive(true);
            }
        }else if(strZoomName == "bg_gambler1_zmtemprate")
        {
            if (bTemprateUse)
            {
                goBgZm.transform.Find("bg_gambler1_zmtemprate1").gameObject.SetActive(true);
                // Once the bolt cutter has been obtained, the colliders on the temprate zoom and
                // all four bottle dial parts are disabled, so the solved dial can no longer be
                // turned.
                if(listStrGetItem.Contains("item_boltcutter"))
                {
                    goBgZm.transform.Find("bg_gambler1_zmtemprate").gameObject.GetComponent<BoxCollider>().enabled = false;
                    goBgZm.transform.Find("bg_gambler1_zmtemprate1/1").gameObject.GetComponent<BoxCollider>().enabled = false;
                    goBgZm.transform.Find("bg_gambler1_zmtemprate1/2").gameObject.GetComponent<BoxCollider>().enabled = false;
                    goBgZm.transform.Find("bg_gambler1_zmtemprate1/3").gameObject.GetComponent<BoxCollider>().enabled = false;
                    goBgZm.transform.Find("bg_gambler1_zmtemprate1/4").gameObject.GetComponent<BoxCollider>().enabled = false;
                }
            }
        }
    }

    /// <summary>
    /// Turns one of three hanafuda dial parts with the same 1–5 cycle as the colour dial, using
    /// bg_gambler1_zmwoodboxdial sprites. Counters Four and Five are reset but never read here.
    /// </summary>
    public void setDaiyaruHanafuda(string strArrArgs)
    {
        if (!bFirstInitDaiyaruHanafuda)
        {
            InitDaiyaruCounterHanafuda();
            bFirstInitDaiyaruHanafuda = true;
        }
        AudioManager.instance._Play("button");

        switch (strArrArgs[0].ToString())
        {
            case "3":
                if (iDaiyaruCounterThree == 0)
                {
                    iDaiyaruCounterThree = 1;
                }
                iDaiyaruCounterThree++;
                if (iDaiyaruCounterThree == 6)
                {
                    iDaiyaruCounterThree = 1;
                }
                goBgZm.transform.Find("3").GetComponent<UISprite>().spriteName = "bg_gambler1_zmwoodboxdial" + iDaiyaruCounterThree.ToString();
                break;
            case "2":
                if (iDaiyaruCounterTwo == 0)
                {
                    iDaiyaruCounterTwo = 1;
                }
                iDaiyaruCounterTwo++;
                if (iDaiyaruCounterTwo == 6)
                {
                    iDaiyaruCounterTwo = 1;
                }
                goBgZm.transform.Find("2").GetComponent<UISprite>().spriteName = "bg_gambler1_zmwoodboxdial" + iDaiyaruCounterTwo.ToString();
                break;
            case "1":
                if (iDaiyaruCounterOne == 0)
                {
                    iDaiyaruCounterOne = 1;
                }
                iDaiyaruCounterOne++;
                if (iDaiyaruCounterOne == 6)
                {
                    iDaiyaruCounterOne = 1;
                }
                goBgZm.transform.Find("1").GetComponent<UISprite>().spriteName = "bg_gambler1_zmwoodboxdial" + iDaiyaruCounterOne.ToString();
                break;
        }

        // The target is One=3, Two=1, Three=2. From all 1s that takes 2 presses on part 1 and 1 on
        // part 3; part 2 already matches, or needs 5 presses to come round to 1 again.
        if (iDaiyaruCounterOne == 3 && iDaiyaruCounterTwo == 1 && iDaiyaruCounterThree == 2)
        {
            StartCoroutine("scDaiyaruLockOpenHanafuda");
        }
    }
    private void closeDaiyaruHanafuda()
    {
        bFirstInitDaiyaruHanafuda = false;
        InitDaiyaruCounterHanafuda();
    }

    IEnumerator scDaiyaruLockOpenHanafuda()
    {
        TapNG();
        AudioManager.instance._Play("keyopen");
        setEffect("f");
        yield return new WaitForSeconds(1);
        // The zoom is closed and reopened as bg_gambler1_zmwoodbox with its open part shown, and
        // bg_gambler1_huton appears in the room. bFirstWoodBoxGimmik makes both reappear on later
        // visits.
        resetBgZm(string.Empty);
        setBgZm("bg_gambler1_zmwoodbox");
        goBgZm.transform.Find("bg_gambler1_zmwoodbox2").gameObject.SetActive(true);
        goBackground.transform.Find("bg_gambler1_huton").gameObject.SetActive(true);
        bFirstWoodBoxGimmik = true;
        TapOK();
    }

    /// <summary>
    /// Bottle dial on the temprate zoom. Its four parts cycle 2→3→4→5→6→2, and a counter at 0 is
    /// lifted to 2 first; for example, 6 becomes 7 and wraps to 2.
    /// </summary>
    public void setDaiyaruBottle(string strArrArgs)
    {
        if (!bFirstInitDaiyaruBottle)
        {
            InitDaiyaruCounterBottle();
            bFirstInitDaiyaruBottle = true;
        }
        AudioManager.instance._Play("button");

        switch (strArrArgs[0].ToString())
        {
            case "4":
                if (iDaiyaruCounterFour == 0)
                {
                    iDaiyaruCounterFour = 2;
                }
                iDaiyaruCounterFour++;
                if (iDaiyaruCounterFour == 7)
                {
                    iDaiyaruCounterFour = 2;
                }
                goBgZm.transform.Find("bg_gambler1_zmtemprate1/4").GetComponent<UISprite>().spriteName = "bg_gambler1_zmtemprate" + iDaiyaruCounterFour.ToString();
                break;
            case "3":
                if (iDaiyaruCounterThree == 0)
                {
                    iDaiyaruCounterThree = 2;
                }
                iDaiyaruCounterThree++;
                if (iDaiyaruCounterThree == 7)
                {
                    iDaiyaruCounterThree = 2;
                }
                goBgZm.transform.Find("bg_gambler1_zmtemprate1/3").GetComponent<UISprite>().spriteName = "bg_gambler1_zmtemprate" + iDaiyaruCounterThree.ToString();
                break;
            case "2":
                if (iDaiyaruCounterTwo == 0)
                {
                    iDaiyaruCounterTwo = 2;
                }
                iDaiyaruCounterTwo++;
                if (iDaiyaruCounterTwo == 7)
                {
                    iDaiyaruCounterTwo = 2;
                }
                goBgZm.transform.Find("bg_gambler1_zmtemprate1/2").GetComponent<UISprite>().spriteName = "bg_gambler1_zmtemprate" + iDaiyaruCounterTwo.ToString();
                break;
            case "1":
                if (iDaiyaruCounterOne == 0)
                {
                    iDaiyaruCounterOne = 2;
                }
                iDaiyaruCounterOne++;
                if (iDaiyaruCounterOne == 7)
                {
                    iDaiyaruCounterOne = 2;
                }
                goBgZm.transform.Find("bg_gambler1_zmtemprate1/1").GetComponent<UISprite>().spriteName = "bg_gambler1_zmtemprate" + iDaiyaruCounterOne.ToString();
                break;
        }

        // The target is One=5, Two=4, Three=2, Four=3. From the 2s that takes 3, 2, 0 and 1
        // presses.
        if (iDaiyaruCounterOne == 5 && iDaiyaruCounterTwo == 4 && iDaiyaruCounterThree == 2 && iDaiyaruCounterFour == 3)
        {
            StartCoroutine("scDaiyaruLockOpenBottle");
        }
    }
    private void closeDaiyaruBottle()
    {
        bFirstInitDaiyaru = false;
        InitDaiyaruCounterBottle();
    }

    IEnumerator scDaiyaruLockOpenBottle()
    {
        TapNG();
        AudioManager.instance._Play("keyopen");
        setEffect("f");
        yield return new WaitForSeconds(1);
        // Closes the zoom and gives item_boltcutter, whose presence vir_setBgZmOpt then uses to
        // lock the bottle dial.
        resetBgZm("SoundOn");
        ctrlGetItem("item_boltcutter");
        TapOK();
    }

    protected override void vir_ResetBgZmOpt()
    {
        // All three closers run on every zoom reset because the counters are shared. The bottle
        // closer runs last, so One–Four end at 2 and Five ends at 1.
        closeDaiyaruColor();
        closeDaiyaruHanafuda();
        closeDaiyaruBottle();
    }

    protected override bool vir_ctrlGetItem(string strTargetNam)
    {
        // Sets a per-item flag when one of these items is obtained, and always returns false.
        switch (strTargetNam)
        {
            case "item_match":
                this.bCloseNonText = true;
                break;
            case "item_newspaper1":
                this.bItemGetSinbunsi = true;
                break;
            case "item_temprate":
                this.bNonDeleteItemBgZm = true;
                break;
        }
        return false;
    }

    /// <summary>
    /// Set by vir_ctrlGetItem when newspaper1 is obtained.
    /// </summary>
    bool bItemGetSinbunsi;
    bool bTapFirstFishBowl;
    bool bCigerFire;
    bool bGetMatch;
    bool bUseKey;
    GameObject goGimmikObj;
    /// <summary>
    /// First-press flags for the colour, hanafuda and bottle dials, checked before each press
    /// decides whether to reload start values.
    /// </summary>
    bool bFirstInitDaiyaru;
    bool bFirstInitDaiyaruHanafuda;
    bool bFirstInitDaiyaruBottle;
    bool bTemprateUse;
    /// <summary>
    /// Set when the hanafuda dial opens; read to show bg_gambler1_huton and bg_gambler1_zmwoodbox2
    /// on return.
    /// </summary>
    bool bFirstWoodBoxGimmik;
    bool bSecondWoodBoxGimmik;
}
