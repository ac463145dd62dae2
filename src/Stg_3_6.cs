/*
 * Runs a stage with three outdoor views and puzzles that depend on each other. bg_osoto1 is the
 * middle view, and the arrow buttons lead from it to bg_osoto2 on the right or bg_osoto3 on the
 * left. Progress is kept in bool flags and the nine-character strStoneGimikAns. Each time a view
 * or zoom is built, setObjOpteBg and vir_setBgZmOpt read that state and show the matching objects.
 * The story moves forward through chkSpecialAction and the end-of-talk hooks: the dial gives the
 * umbrella, the umbrella and bird food lead to the bird event, and the stone box and iron plate
 * give the items that start SA7.
 */
using UnityEngine;
using System.Collections;
using MyLib; //MyMethodを扱うあたり
using System;
using System.Linq;
using System.Collections.Generic;

public class Stg_3_6 : StageBase
{

#region 引数
    /// <summary>
    /// Built by rainSEset when an osoto view is set up, and passed to MyMethod.setDestroyObj on
    /// bg_dining; rainSEset rebuilds it only while this reference tests false.
    /// </summary>
    private GameObject goRainSE;        // 雨音再生用
    /// <summary>
    /// Makes SE4 play only once, whichever talk ends last in vir_EndTalkOption.
    /// </summary>
    private bool bBataBataBird;             // 鳥がバタバタゲッチュ済みか
    /// <summary>
    /// The first plain tap on the window only sets this flag, and chkSpecialAction then returns
    /// false; later plain taps open the window and play SA2.
    /// </summary>
    private bool bFirstTapWindow;
    /// <summary>
    /// Set when the black umbrella is used on the window. It lowers the rain volume, brings back
    /// the umbrella and open-window sprites on bg_osoto2, and is half of the bird-event condition.
    /// </summary>
    private bool bUmbrellaUsed;
    /// <summary>
    /// One character per stone-box slot, index i standing for child (i+1): '0' empty, '1' dog, '2'
    /// cat, '3' bird, as set by chkStoneKaid. For example, "230000010" puts the cat in slot 1, the
    /// bird in slot 2 and the dog in slot 8.
    /// </summary>
    public string strStoneGimikAns = "000000000";
    /// <summary>
    /// Set when the bird food is placed in the cage; the cage zoom then shows food, and also the
    /// bird if bUmbrellaUsed is set.
    /// </summary>
    private bool bPutBirdFood;

    /// <summary>
    /// Set inside the dial's success callback after its one-second wait, so it stays false during
    /// the effect.
    /// </summary>
    private bool bDaiyaruGimmik;
    /// <summary>
    /// Set by the iron-plate dial callback; the iron-plate zoom then shows the opened plate and
    /// item_womanpic.
    /// </summary>
    private bool bYukaGimmik;

    /// <summary>
    /// Makes SA4 play only on the first visit to the cage once the bird is there.
    /// </summary>
    private bool bFirstBirdWatch;
    
    private string strTargetNumTmp;
    /// <summary>
    /// Set at the start of scStoneGimik. ctrlStoneGimik then stops accepting stones, and the stone
    /// box shows as open.
    /// </summary>
    private bool bStoneGimik;

    /// <summary>
    /// The middle view; both arrows lead away from it.
    /// </summary>
    private string strViewChangeBgName1 = "bg_osoto1";
    /// <summary>
    /// The view reached with the right arrow from view 1; only the left arrow leads back.
    /// </summary>
    private string strViewChangeBgName2 = "bg_osoto2";
    /// <summary>
    /// The view reached with the left arrow from view 1; only the right arrow leads back.
    /// </summary>
    private string strViewChangeBgName3 = "bg_osoto3";

#endregion

#region メソッド


    /// <summary>
    /// Sets up the arrow handlers once when the stage starts.
    /// </summary>
    protected override void vir_Start()
    {
        //メニュー右左のパネルボタンに機能追記
        SetupChangeViewBtn();

        bMoveInPossible = true;
    }

    /// <summary>
    /// Registers the sound effects this stage plays, all at volume 1.0 with the same false flag.
    /// </summary>
    protected override void vir_setAudio()
    {
        // まとめて設置
        // effectは，音量を下げても響かないような音だけにしましょう
        AudioManager.instance._SetData_SE("basya", 1.0f, false);
        AudioManager.instance._SetData_SE("kati", 1.0f, false);
        AudioManager.instance._SetData_SE("keyopen", 1.0f, false);
        AudioManager.instance._SetData_SE("katan", 1.0f, false);
        AudioManager.instance._SetData_SE("doorclose", 1.0f, false);
        AudioManager.instance._SetData_SE("tana", 1.0f, false);
    }

    /// <summary>
    /// Runs each time a background is shown, so every object that depends on progress is set again
    /// here from the flags and the picked-up item list.
    /// </summary>
    protected override void setObjOpteBg(string strTargetBg)
    {
        switch (strTargetBg)
        {
            case "bg_osoto1":
                rainSEset();

                // The stones show in the view only until they are picked up.
                if (!listStrGetItem.Contains("item_dogstone")) setBgObj("item_dogstone", true);
                if (!listStrGetItem.Contains("item_catstone")) setBgObj("item_catstone", true);
                setBgObj("bg_osoto1_zmdial", true);
                setBgObj("bg_osoto1_picture2", true); // 出入禁止看板


                break;
            case "bg_osoto2":
                rainSEset();

                // bg_osoto2 swaps the base background for background2.
                setBgObj("background", false);
                setBgObj("background2", true);
                setBgObj("tap_bg_osoto2_window", true);
                setBgObj("bg_osoto2_zmbirdcage", true);

                setBgObj("bg_osoto2_zmstaindglass", true);
                setBgObj("bg_osoto2_window_fance", true);

                // Once the umbrella has been used, the view is rebuilt in its umbrella state. The
                // fence collider is enabled again unless strGetItemName contains item_fence.
                if (bUmbrellaUsed)
                {
                    if (!strGetItemName.Contains("item_fence")) goBackground.transform.Find("bg_osoto2_window_fance").gameObject.GetComponent<BoxCollider>().enabled = true;
                    goBackground.transform.Find("bg_osoto2_windowumbrella").gameObject.SetActive(true);
                    goBackground.FindChild("bg_osoto2_window_open").SetActive(true);
                }
                break;
            case "bg_osoto3":
                rainSEset();

                setBgObj("bg_osoto3_zmglassshelf", true);
                setBgObj("bg_osoto3_zmstonebox", true);
                setBgObj("bg_osoto3_zmironplate", true);
                break;
            case "bg_dining":
                // Leaving the outdoor views for the dining room removes the rain sound; rainSEset
                // builds it again on return.
                MyMethod.setDestroyObj(this.goRainSE);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Creates the rain sound only if none exists, then lowers it to 0.6 when the umbrella has been
    /// used, so a rebuilt sound is quieter too.
    /// </summary>
    private void rainSEset()
    {
        if (!goRainSE)
        {
            MyMethod.setObj("Production/RainSE", "Top", ref goRainSE);
        }
        if (bUmbrellaUsed && goRainSE)
        {
            goRainSE.GetComponent<AudioSource>().volume = 0.6f;
        }
    }

    //左右のパネルをタッチした時の動作を登録
    private void SetupChangeViewBtn()
    {
        // Assigning to onClick replaces any earlier handler on these arrows. The direction strings
        // "right" and "left" are the ones vir_setBgObj compares.
        UIEventListener.Get(GC_GameManager.goSearchMenu.transform.Find("allow/right").gameObject).onClick
            = delegate(GameObject sender) { changeViewObj("right"); };

        UIEventListener.Get(GC_GameManager.goSearchMenu.transform.Find("allow/left").gameObject).onClick
            = delegate(GameObject sender) { changeViewObj("left"); };
    }

    /// <summary>
    /// Unity adds "(Clone)" to instantiated names, so it is removed before comparing. Moves: 1 goes
    /// right to 2 and left to 3, 2 goes left to 1, 3 goes right to 1; any other pair does nothing.
    /// </summary>
    protected override void vir_setBgObj(string strRightOrLeft)
    {
        string strBgName = this.goBackground.name.Replace("(Clone)", string.Empty);

        if (strBgName == strViewChangeBgName1)
        {
            if (strRightOrLeft == "right")
            {
                setBg(strViewChangeBgName2);
            }
            else if (strRightOrLeft == "left")
            {
                setBg(strViewChangeBgName3);
            }
        }
        else if (strBgName == strViewChangeBgName2)
        {
            if (strRightOrLeft == "left")
            {
                setBg(strViewChangeBgName1);
            }
        }
        else if (strBgName == strViewChangeBgName3)
        {
            if (strRightOrLeft == "right")
            {
                setBg(strViewChangeBgName1);
            }
        }
    }

    /// <summary>
    /// Hides the arrow that leads nowhere: right on view 2, left on view 3, and both are shown
    /// again on view 1. Other backgrounds leave the arrows as they are.
    /// </summary>
    protected override void vir_MoveViewAfter()
    {
        string strBgName = this.goBackground.name.Replace("(Clone)", string.Empty);
        if (strBgName == strViewChangeBgName2)
        {
            GC_GameManager.goSearchMenu.transform.Find("allow/right").gameObject.SetActive(false);
        }
        else if (strBgName == strViewChangeBgName3)
        {
            GC_GameManager.goSearchMenu.transform.Find("allow/left").gameObject.SetActive(false);
        }
        else if (strBgName == strViewChangeBgName1)
        {
            GC_GameManager.goSearchMenu.transform.Find("allow/right").gameObject.SetActive(true);
            GC_GameManager.goSearchMenu.transform.Find("allow/left").gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// Opens the window while SA2 is shown, and closes it again if the talk calls CustomizeFunc00.
    /// </summary>
    protected override void vir_NextTalk(string strNextCommand)
    {
        switch (strNextCommand)
        {
            case "SA2_tap_bg_osoto2_window":
                setBgObj("bg_osoto2_window_open", true);
                break;
            case "CustomizeFunc00":
                setBgObj("bg_osoto2_window_open", false);
                break;
            default:
                break;
        }
    }

    protected override void vir_EndTalkOption(string mCommand)
    {
        switch (mCommand)
        {
            case "SA2_tap_bg_osoto2_window":
                // The window opened for SA2 closes when the talk ends; only the umbrella branch
                // leaves it open.
                setBgObj("bg_osoto2_window_open", false);
                break;
            case "SA3_tap_bg_osoto2_window":
            // The bird event needs both the food and the umbrella, in either order, and fires at
            // the end of whichever talk finishes second. For example, food first ends SE2 with no
            // umbrella, so nothing happens; the later SA3 then starts SE4.
            case "SE2_bg_osoto2_zmbirdcage":
                if (bPutBirdFood && bUmbrellaUsed && !bBataBataBird)
                {
                    bSearchMenuLock = true;
                    ctrAdvTalk("SE4", -1);
                    bBataBataBird = true;
                }
                break;
            // This talk is started by the iron-plate dial callback after the plate opens, so the
            // zoom is rebuilt here to show the opened state.
            case "SE2_bg_osoto3_zmplate_gimmick":
                StartCoroutine("scOpenIronPlate");
                break;
            case "SA_item_womanpic":
            case "SA_item_result":
                // SA7 starts only when all four items are held; the same check also follows
                // SE_item_fence below.
                if (listStrGetItem.Contains("item_womanpic")
                    && listStrGetItem.Contains("item_fence")
                    && listStrGetItem.Contains("item_result")
                    && listStrGetItem.Contains("item_schoolcard"))
                {
                    bSearchMenuLock = true;
                    ctrAdvTalk("SA7", -1);
                }
                break;
            case "SE_item_fence":
                if (listStrGetItem.Contains("item_womanpic")
                    && listStrGetItem.Contains("item_fence")
                    && listStrGetItem.Contains("item_result")
                    && listStrGetItem.Contains("item_schoolcard"))
                {
                    bSearchMenuLock = true;
                    ctrAdvTalk("SA7", -1);
                }
                else if (bPutBirdFood && bUmbrellaUsed && !bBataBataBird)
                {
                    bSearchMenuLock = true;
                    ctrAdvTalk("SE4", -1);
                    bBataBataBird = true;
                }
                break;
            case "SA1":
                bSearchMenuLock = true;
                // After SA1, menus stay locked while stand character "06" is set for bg_osoto1.
                setStandCharaAllConfig("06", "bg_osoto1");
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// After half a second, closes and reopens the iron-plate zoom; bYukaGimmik is already true by
    /// then, so vir_setBgZmOpt shows the opened plate.
    /// </summary>
    private IEnumerator scOpenIronPlate()
    {
        yield return new WaitForSeconds(0.5f);

        resetBgZm();
        setBgZm("bg_osoto3_zmironplate");
    }
    /// <summary>
    /// Returns true when this stage handled the tap itself, and false to let the base class handle
    /// it. Some cases, such as the glass shelf and the second iron plate, return true only to take
    /// the tap without doing anything.
    /// </summary>
    protected override bool chkSpecialAction(string strTargetName)
    {
        switch (strTargetName)
        {
            case "bg_osoto3_zmglassshelf":
                return true;
            case "bg_osoto2_window_fance":
                ctrAdvTalk("SA6", -1);
                return true;
            case "bg_osoto3_zmironplate":
                // Without item_ironplate the tap only plays a talk that closes without text; with
                // the item the plate zoom opens.
                if (!listStrGetItem.Contains("item_ironplate"))
                {
                    bCloseNonText = true;
                    ctrAdvTalk("SA_bg_osoto3_zmironplate1", -1);
                }
                else
                {
                    resetBgZm();
                    setBgZm("bg_osoto3_zmironplate");
                }
                return true;
            case "bg_osoto3_zmironplate1":
                resetBgZm();
                // The first plate sprite leads to the plate's dial zoom.
                setBgZm("bg_osoto3_zmironplatedial");
                return true;
            case "bg_osoto3_zmironplate2":
                return true;
            case "bg_osoto3_zmstonebox":
                // Once the stone puzzle is solved, tapping shows the open box again and any reward
                // not yet picked up. The tap is taken either way.
                if (bStoneGimik)
                {
                    AudioManager.instance._Play("tana");
                    goBgZm.transform.Find("bg_osoto3_zmstonebox_open").gameObject.SetActive(true);
                    if (!listStrGetItem.Contains("item_result")) goBgZm.transform.Find("item_result").gameObject.SetActive(true);
                    if (!listStrGetItem.Contains("item_schoolcard")) goBgZm.transform.Find("item_schoolcard").gameObject.SetActive(true);

                }
                return true;
            case "tap_bg_osoto2_window":
                // The fence check comes first, so once item_fence is held the window only plays
                // SE_item_fence, even with the umbrella selected.
                if (listStrGetItem.Contains("item_fence"))
                {
                    ctrAdvTalk("SE_item_fence", -1);
                    return true;
                }
                else if (strSelectItemName == "item_umbrellablack(Clone)")
                {
                    goBackground.FindChild("bg_osoto2_window_open").SetActive(true);
                    goBackground.FindChild("bg_osoto2_windowumbrella").SetActive(true);
                    bUmbrellaUsed = true;
                    // Enabling the fence collider makes the fence tappable, which leads to SA6.
                    goBackground.FindChild("bg_osoto2_window_fance").gameObject.GetComponent<BoxCollider>().enabled = true;


                    ctrAdvTalk("SA3_tap_bg_osoto2_window", -1);

                    if (goRainSE)
                    {
                        goRainSE.GetComponent<AudioSource>().volume = 0.6f;
                    }

                    useItemAfterDestroy();
                    return true;
                }
                else if (!bFirstTapWindow)
                {
                    bFirstTapWindow = true;
                }
                else
                {
                    setBgObj("bg_osoto2_window_open", true);
                    ctrAdvTalk("SA2_tap_bg_osoto2_window", -1);
                    return true;
                }
                break;
            case "bg_osoto1_zmdial":
                // If the dial is already solved, the closet is shown instead of the dial, and the
                // umbrella is shown if it has not been picked up.
                if (bDaiyaruGimmik)
                {
                    this.goBgZm.FindChild("bg_osoto1_zmcloset").SetActive(true);
                    this.goBgZm.FindChild("bg_osoto1_zmdial").SetActive(false);
                    if (!listStrGetItem.Contains("item_umbrellablack"))
                    {
                        this.goBgZm.FindChild("item_umbrellablack").SetActive(true);
                    }
                }
                return true;
            case "bg_osoto2_zmbirdcage":
                if (strSelectItemName == "item_birdfood(Clone)")
                {
                    bPutBirdFood = true;
                    goBgZm.transform.Find("bg_osoto2_zmbirdcage_food").gameObject.SetActive(true);

                    // The food is removed from listStrItem, not from listStrGetItem.
                    listStrItem.Remove("item_birdfood");

                    ctrAdvTalk("SE2_bg_osoto2_zmbirdcage", -1);
                    return true;
                }
                // Tapping the cage with no bird food selected falls through to the base handling.
                break;
            default:
                break;
        }
        return false;
    }
    /// <summary>
    /// Sets up a zoom each time it opens, from the current flags.
    /// </summary>
    protected override void vir_setBgZmOpt(string strZoomName)
    {
        switch (strZoomName)
        {
            //透明なガラス棚
            case "bg_osoto3_zmglassshelf":
                // The glass shelf case shows the unlocked sprite and hides the lock and bottle,
                // with no flag checked.
                setBgZmObj("bg_osoto3_zmglassshelf_lock", false);
                setBgZmObj("item_bottle", false);
                setBgZmObj("bg_osoto3_zmglassshelf_unlock", true);
                if (!listStrGetItem.Contains("item_bowlfood")) setBgZmObj("item_bowlfood", true);
                if (!listStrGetItem.Contains("item_birdstone")) setBgZmObj("item_birdstone", true);
                break;
            case "bg_osoto3_zmstonebox":
                // When solved, the box sprite is moved to depth 62, and the colliders of the three
                // stones in the solution slots are turned off so they cannot be taken back.
                if (bStoneGimik)
                {
                    goBgZm.transform.Find("bg_osoto3_zmstonebox").gameObject.GetComponent<UISprite>().depth = 62;
                    goBgZm.transform.Find("1/item_catstone").gameObject.GetComponent<BoxCollider>().enabled = false;
                    goBgZm.transform.Find("2/item_birdstone").gameObject.GetComponent<BoxCollider>().enabled = false;
                    goBgZm.transform.Find("8/item_dogstone").gameObject.GetComponent<BoxCollider>().enabled = false;
                }

                // Rebuilds each slot from strStoneGimikAns. For "230000010": i=0 is '2', giving
                // "1/img" and "1/item_catstone"; i=1 is '3', giving "2/item_birdstone"; i=7 is
                // '1', giving "8/item_dogstone".
                for (int i = 0; i < strStoneGimikAns.Length; i++)
                {
                    string strTargetNum = strStoneGimikAns.Substring(i, 1);

                    if (strTargetNum == "0")
                    {
                        continue;
                    }
                    else if (strTargetNum == "1")
                    {
                        goBgZm.transform.Find((i + 1).ToString() + "/img").gameObject.SetActive(true);
                        goBgZm.transform.Find((i + 1).ToString() + "/item_dogstone").gameObject.SetActive(true);
                    }
                    else if (strTargetNum == "2")
                    {
                        goBgZm.transform.Find((i + 1).ToString() + "/img").gameObject.SetActive(true);
                        goBgZm.transform.Find((i + 1).ToString() + "/item_catstone").gameObject.SetActive(true);
                    }
                    else if (strTargetNum == "3")
                    {
                        goBgZm.transform.Find((i + 1).ToString() + "/img").gameObject.SetActive(true);
                        goBgZm.transform.Find((i + 1).ToString() + "/item_birdstone").gameObject.SetActive(true);
                    }
                }
                break;
            case "bg_osoto1_zmdial":
                BoxLockController targetLock = goBgZm.FindChild("bg_osoto1_zmdial").GetComponent<BoxLockController>();

                if (bDaiyaruGimmik)
                {
                    // A solved dial is shown open at once; otherwise the success callback is
                    // attached.
                    targetLock.SetBoxIsOpen();
                }
                else
                {
                    // Taps are blocked with TapNG during the effect and sound. After one second
                    // the flag is set, the closet and umbrella replace the dial, and taps come
                    // back with TapOK.
                    targetLock.OnSuccessfull = delegate
                    {
                        TapNG();

                        setEffect("f");
                        AudioManager.instance._Play("keyopen");

                        Wait(1f, delegate ()
                        {

                            bDaiyaruGimmik = true;
                            this.goBgZm.FindChild("bg_osoto1_zmcloset").SetActive(true);
                            this.goBgZm.FindChild("item_umbrellablack").SetActive(true);
                            this.goBgZm.FindChild("bg_osoto1_zmdial").SetActive(false);
                            TapOK();
                        });
                    };
                }
                break;
            case "bg_osoto2_zmbirdcage":
                // With food only, the cage shows food. With food and umbrella it also shows the
                // bird, the paper if not picked up, and SA4 on the first visit.
                if (bPutBirdFood)
                {
                    if (bUmbrellaUsed)
                    {

                        goBgZm.FindChild("bg_osoto2_zmbirdcage_bird1").SetActive(true);
                        goBgZm.FindChild("bg_osoto2_zmbirdcage_food").SetActive(true);
                        if (!listStrGetItem.Contains("item_paper")) goBgZm.FindChild("item_paper").SetActive(true);

                        if (!bFirstBirdWatch)
                        {
                            ctrAdvTalk("SA4_bg_osoto2_zmbirdcage", -1);
                            bFirstBirdWatch = true;
                        }
                    }
                    else
                    {
                        goBgZm.FindChild("bg_osoto2_zmbirdcage_food").SetActive(true);
                    }
                }
                break;
            case "bg_osoto3_zmironplate":
                // After the plate dial is solved, the plate shows its second sprite and
                // item_womanpic until it is picked up.
                if (bYukaGimmik)
                {
                    if (!listStrGetItem.Contains("item_womanpic")) goBgZm.FindChild("item_womanpic").SetActive(true);
                    goBgZm.FindChild("bg_osoto3_zmironplate1").SetActive(false);
                    goBgZm.FindChild("bg_osoto3_zmironplate2").SetActive(true);
                }
                break;
            case "bg_osoto3_zmironplate1":
                // Opening the first plate sprite before it is solved goes straight to the dial
                // zoom.
                if (!bYukaGimmik)
                {
                    setBgZm("bg_osoto3_zmironplatedial");
                }
                break;
            case "bg_osoto3_zmironplatedial":
                BoxLockController targetLock2 = goBgZm.FindChild("bg_osoto3_zmironplatedial").GetComponent<BoxLockController>();

                // The callback is set each time this zoom opens. The talk starts before
                // bYukaGimmik is set, but both happen in the same callback, so the flag is true
                // when the talk ends and scOpenIronPlate runs.
                targetLock2.OnSuccessfull = delegate
                {
                    TapNG();

                    setEffect("f");
                    AudioManager.instance._Play("keyopen");

                    Wait(1f, delegate ()
                    {
                        ctrAdvTalk("SE2_bg_osoto3_zmplate_gimmick", -1);

                        bYukaGimmik = true;
                        TapOK();
                    });
                };
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Runs when the item panel is used. It does nothing during a talk or during the get step that
    /// follows a combine.
    /// </summary>
    protected override void setItemGousei()
    {
        if (bTalkingFlg) { return; }    //話しているか
        if (bCtrlGetItem) { return; }   //結合後入手処理

        // The item shown is found from the texture name in the item-get panel.
        string strItemGetBgName = this.GC_GameManager.goItemBack.transform.Find("Texture").GetComponent<UITexture>().mainTexture.name;

        if (strItemGetBgName == "item_gamblenote1" && strSelectItemName == string.Empty)
        {
            resetBgZm();
        }
        else if (strItemGetBgName == "item_bowlfood" && strSelectItemName == string.Empty)
        {
            AudioManager.instance._Play("get");
            listStrItem.Remove("item_bowlfood");
            resetBgZm();
            ctrlGetItem("item_birdfood");
            bCloseNonText = true;
        }
    }

    /// <summary>
    /// Places the selected stone in slot strTargetNum, from "1" to "9". Nothing happens without one
    /// of the three stone items selected, or after the puzzle is solved.
    /// </summary>
    private void ctrlStoneGimik(string strTargetNum)
    {
        if (strSelectItemName == string.Empty || strSelectItemName == null)
        {
            return;
        }
        else
        {
            if (strSelectItemName != "item_dogstone(Clone)"
                && strSelectItemName != "item_catstone(Clone)"
                && strSelectItemName != "item_birdstone(Clone)")
            {
                return;
            }
        }

        // int.Parse throws FormatException on a string that is not a number.
        int iTargetNum = int.Parse(strTargetNum);


        if (bStoneGimik)
        {
            return;
        }

        AudioManager.instance._Play("kati");
        goBgZm.transform.Find(strTargetNum + "/img").gameObject.SetActive(true);
        goBgZm.transform.Find(strTargetNum + "/" + strSelectItemName.Replace("(Clone)", string.Empty)).gameObject.SetActive(true);
        // Writes the stone's code at this slot, removes the item, and then checks whether the
        // pattern is complete.
        this.strStoneGimikAns = setStatusChage(strStoneGimikAns, iTargetNum, chkStoneKaid(strSelectItemName.Replace("(Clone)", string.Empty)));
        useItemAfterDestroy();
        chkNineCaseGimik();
    }

    /// <summary>
    /// strTargetNum is {slot number, stone item name}. Substring needs the 0-based index, slot-1,
    /// while setStatusChage gets the slot number, as in ctrlStoneGimik.
    /// </summary>
    private void getStoneGimik(string[] strTargetNum)
    {
        // An empty slot ('0') does nothing. Otherwise the stone is hidden, the slot is reset to
        // '0', and the item is given back without closing the zoom.
        if (strStoneGimikAns.Substring(int.Parse(strTargetNum[0]) - 1, 1) != "0")
        {
            goBgZm.transform.Find(strTargetNum[0] + "/img").gameObject.SetActive(false);
            goBgZm.transform.Find(strTargetNum[0] + "/" + strTargetNum[1]).gameObject.SetActive(false);
            strStoneGimikAns = setStatusChage(strStoneGimikAns, int.Parse(strTargetNum[0]), "0");
            bCloseNonText = true;
            bNonDeleteItemBgZm = true;
            ctrlGetItem(strTargetNum[1]);
        }
    }

    /// <summary>
    /// Maps a stone name to its slot code; any other name gives "0", the empty code.
    /// </summary>
    private string chkStoneKaid(string strTarget)
    {
        switch (strTarget)
        {
            case "item_dogstone":
                return "1";
            case "item_catstone":
                return "2";
            case "item_birdstone":
                return "3";
            default:
                return "0";
        }
    }

    private void chkNineCaseGimik()
    {
        // Only this exact layout opens the box: cat in slot 1, bird in slot 2, dog in slot 8, all
        // other slots empty.
        if (strStoneGimikAns == "230000010")
        {
            StartCoroutine("scStoneGimik");
        }
    }

    private IEnumerator scStoneGimik()
    {
        TapNG();

        // The flag is set before the wait, so ctrlStoneGimik refuses stones during the one-second
        // effect.
        bStoneGimik = true;
        setEffect("f");
        AudioManager.instance._Play("keyopen");
        yield return new WaitForSeconds(1f);
        goBgZm.transform.Find("bg_osoto3_zmstonebox_open").gameObject.SetActive(true);
        goBgZm.transform.Find("item_result").gameObject.SetActive(true);
        goBgZm.transform.Find("item_schoolcard").gameObject.SetActive(true);
        AudioManager.instance._Play("tana");

        TapOK();
    }

    protected override void vir_makeTalkMenu(string strTargetChara) // 選択肢のGoSpriteを生成するときにカスタマイズする。
    {
        splitTalkMenuText(56);

    }

    protected override void vir_SelectTalkMenu(string mNextCommond) // 選択肢を選んだときにカスタマイズする。
    {
        if (mNextCommond == "Talk1")
        {
            // Picking Talk1 marks position 1 in strOsotoTalkFlg.
            strOsotoTalkFlg = setStatusChage(strOsotoTalkFlg, 1);

        }
    }
    protected override bool vir_chkComment(string strTargetChara)
    {
        switch (strTargetChara)
        {
            case "06":
                // For character "06", returns true only when exactly one '1' is in
                // strOsotoTalkFlg, for example after Talk1 alone; every other character gives
                // false.
                if (strOsotoTalkFlg.Where(c => c == '1').Count() == 1)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            default:
                return false;
        }
    }

    #endregion
}
