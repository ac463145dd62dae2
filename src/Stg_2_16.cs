/*
 * Runs a three-screen stage around bg_gambler1, whose arrow buttons lead right to bg_gambler2 and
 * left to bg_gambler3, and drives lock puzzles in zoomed views: a five-card dial with suit marks,
 * a seven-step lucky-cat pose sequence and a five-color dial on the gamble note. Flags such as
 * bPutSand, bStandStart and bOpenHorseracingback are set by talks, commands or solved puzzles and
 * read back by setObjOpteBg and vir_setBgZmOpt so screens redraw in their changed state. The
 * puzzles chain together: the cat sequence gives item_driver, the card dial sets bDaiyaruLockOpen,
 * and using the driver on the tool box only succeeds once that lock is open. Each zoom reset runs
 * vir_ResetBgZmOpt, which rewinds every dial and the cat sequence.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class Stg_2_16 : StageBase
{
    /// <summary>
    /// 立ち絵を表示した？
    /// </summary>
    bool bStandStart = false;

    /// <summary>
    /// 砂置いた？
    /// </summary>
    bool bPutSand = false;

    /// <summary>
    /// ボールペン芯合成？
    /// </summary>
    bool bBallPenSinGousei = false;

    /// <summary>
    /// 競馬場オープン？
    /// </summary>
    bool bOpenHorseracingback = false;

    /// <summary>
    /// ダイヤるの初期化？
    /// </summary>
    bool bFirstInitDaiyaru = false;

    /// <summary>
    /// ダイヤるのカウンター
    /// </summary>
    int iDaiyaruCounterFiveMark;
    /// <summary>
    /// With the field above, the five mark counters hold the suit shown on dials a to e and cycle 1
    /// to 4; they stay 0 until setDaiyaruMark first runs InitDaiyaruCounterMark, and the card lock
    /// opens only when all five read 2.
    /// </summary>
    int iDaiyaruCounterFourMark;
    int iDaiyaruCounterThreeMark;
    int iDaiyaruCounterTwoMark;
    int iDaiyaruCounterOneMark;

    /// <summary>
    /// ダイヤるのマークの初期化？
    /// </summary>
    bool bFirstInitDaiyaruMark = false;

    /// <summary>
    /// ダイヤるのロックオーン？
    /// </summary>
    bool bDaiyaruLockOpen = false;

    /// <summary>
    /// 招き猫の選択回数
    /// </summary>
    int iCounter = 0;

    /// <summary>
    /// 招き猫のロックオーン
    /// </summary>
    bool bDaiyaruManekiLockOpen = false;

    /// <summary>
    /// ギミック
    /// </summary>
    GameObject goGimmikObj;

    /// <summary>
    /// 招き猫のギミック
    /// </summary>
    string strManekiNekoGimmik = "0000000";

    /// <summary>
    /// 前回選択したタグ
    /// </summary>
    string strBeforeSelect = "tap_bg_gambler3_zmluckycatcenter";

    ///--------
    /// メソッド
    ///--------
    /// <summary>
    /// Start
    /// </summary>
    override protected void vir_Start()
    {
        //ビュー移動
        bMoveInPossible = true;
        //ボタンセットアップ
        SetupChangeViewBtn();
        //アイテム取得
        setStgBetweenItem();
    }

    /// <summary>
    /// アイテム取得
    /// </summary>
    private void setStgBetweenItem()
    {
        // A saved item_gamblenote2 takes precedence over item_gamblenote1, so only one of the two
        // notes is added; if neither saved value is 1, nothing is added.
        if (PPManager.instance.GetInt("item_gamblenote2", 0) == 1)
        {
            listStrItem.Add("item_gamblenote2");
        }
        else if (PPManager.instance.GetInt("item_gamblenote1", 0) == 1)
        {
            listStrItem.Add("item_gamblenote1");
        }
    }


    /// <summary>
    /// 背景ごとのオブジェクト表示
    /// </summary>
    /// <param name="strTargetBg">Background</param>
    override protected void setObjOpteBg(string strTargetBg)
    {
        switch (strTargetBg)
        {
            case ("bg_gambler1"):

                // Sand put down by the gareki command must be redrawn on every rebuild of this
                // screen, and it replaces the wine bottle.
                if (bPutSand)
                {
                    goBackground.transform.Find("bg_gambler1_sand").gameObject.SetActive(true);
                    setBgObj("bg_gambler1_winebottle", false);
                }
                else
                {
                    setBgObj("bg_gambler1_winebottle", true);
                }

                // The standing character shown after talk SA1 is placed again each time this
                // screen is built.
                if (bStandStart)
                {
                    setStandCharaAllConfig("02", "bg_gambler1");
                }

                // The item_notification object is shown on every visit to bg_gambler1.
                goBackground.transform.Find("item_notification").gameObject.SetActive(true);
                break;

            case ("bg_gambler2"):
                // The side screens switch on their tappable objects on each visit.
                goBackground.transform.Find("bg_gambler2_geralumincase").gameObject.SetActive(true);
                break;

            case ("bg_gambler3"):
                goBackground.transform.Find("bg_gambler3_zmabacus").gameObject.SetActive(true);
                goBackground.transform.Find("bg_gambler3_zmtoolput").gameObject.SetActive(true);
                goBackground.transform.Find("bg_gambler3_zmhorseracingback").gameObject.SetActive(true);
                goBackground.transform.Find("bg_gambler3_zmluckycat").gameObject.SetActive(true);

                // setBackground is called with the note's name only while the saved value for
                // item_gamblenote1 is still 0.
                if(PPManager.instance.GetInt("item_gamblenote1", 0) == 0)
                {
                    setBackground("item_gamblenote1");
                }

                break;

            default:
                break;
        }
    }

    /// <summary>
    /// 効果音の設定
    /// </summary>
    override protected void vir_setAudio()
    {
        // Registers the keyopen effect that each of the three lock coroutines plays.
        AudioManager.instance._SetData_SE("keyopen", 1f, false, false);
    }

    /// <summary>
    /// ボタンのセットアップ
    /// </summary>
    private void SetupChangeViewBtn()
    {
        //右側
        UIEventListener.Get(GC_GameManager.goSearchMenu.transform.Find("allow/right").gameObject).onClick = delegate (GameObject sender)
        {
            changeViewObj("right");
        };

        //左側
        UIEventListener.Get(GC_GameManager.goSearchMenu.transform.Find("allow/left").gameObject).onClick = delegate (GameObject sender)
        {
            changeViewObj("left");
        };
    }

    override protected void vir_setBgObj(string strRightOrLeft)
    {
        // Instantiated Unity objects carry a (Clone) suffix, so it is stripped before matching.
        // bg_gambler1 sits in the middle with bg_gambler2 to its right and bg_gambler3 to its
        // left; each side screen leads only back to bg_gambler1, and any other direction does
        // nothing.
        switch (goBackground.name.Replace("(Clone)",string.Empty))
        {
            case ("bg_gambler1"):
                if (strRightOrLeft == "right") { setBg("bg_gambler2"); }
                else if (strRightOrLeft == "left") { setBg("bg_gambler3"); }
                break;

            case ("bg_gambler2"):
                if(strRightOrLeft == "left") { setBg("bg_gambler1"); }
                break;

            case ("bg_gambler3"):
                if(strRightOrLeft == "right") { setBg("bg_gambler1"); }
                break;

            default:
                break;

        }
    }

    /// <summary>
    /// ViewMoved
    /// </summary>
    override protected void vir_MoveViewAfter()
    {

        // Hides the arrow that would lead off the map, since bg_gambler2 has no right neighbour
        // and bg_gambler3 no left one; bg_gambler1 turns both arrows back on after returning from
        // either side.
        switch (goBackground.name.Replace("(Clone)", string.Empty))
        {
            case ("bg_gambler2"):
                GC_GameManager.goSearchMenu.transform.Find("allow/right").gameObject.SetActive(false);
                break;

            case ("bg_gambler3"):
                GC_GameManager.goSearchMenu.transform.Find("allow/left").gameObject.SetActive(false);
                break;

            case ("bg_gambler1"):
                GC_GameManager.goSearchMenu.transform.Find("allow/right").gameObject.SetActive(true);
                GC_GameManager.goSearchMenu.transform.Find("allow/left").gameObject.SetActive(true);
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// CtrlData
    /// </summary>
    /// <param name="strCommand">Command</param>
    override protected void vir_ChangeData(string strCommand)
    {
        switch (strCommand)
        {
            case ("gareki"):

                // Same change that setObjOpteBg redraws; setting bPutSand is what makes it persist
                // when the screen is rebuilt later.
                goBackground.transform.Find("bg_gambler1_sand").gameObject.SetActive(true);
                setBgObj("bg_gambler1_winebottle", false);
                bPutSand = true;
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// ギミック
    /// </summary>
    /// <param name="strTarget">Object's name</param>
    override protected bool chkSpecialAction(string strTarget)
    {
        switch (strTarget)
        {
            // The three cat pose objects return true with no further action here.
            case "bg_gambler3_zmluckycatup":
            case "bg_gambler3_zmluckycatdown":
            case "bg_gambler3_zmluckycatcenter":
                return true;


            case "bg_gambler3_zmtoolput":
                // The tool box responds only once the card lock is open: with item_driver selected
                // it plays SA3, with anything else SE2; while still locked it falls through to
                // return false. Selected item names carry the (Clone) suffix, so they are compared
                // with it.
                if (strSelectItemName == "item_driver(Clone)" && bDaiyaruLockOpen)
                {
                    ctrAdvTalk("SA3_bg_gambler3_zmtoolsput1");
                    return true;
                }
                else if (bDaiyaruLockOpen)
                {
                    ctrAdvTalk("SE2_bg_gambler3_zmtoolsput1");
                    return true;
                }
                break;

            case "bg_gambler3_zmhorseracingback":
                // Using item_ballpencore reveals the opened horse-racing layer and sets
                // bOpenHorseracingback, which vir_setBgZmOpt, vir_makeTalkMenu and vir_chkComment
                // read later; any other tap only sets bBallPenSinGousei and returns false.
                if (strSelectItemName == "item_ballpencore(Clone)")
                {
                    goBgZm.transform.Find("bg_gambler3_zmhorseracingback1").gameObject.SetActive(true);
                    ctrAdvTalk("SA2_bg_gambler3_zmhorseracingback");
                    bOpenHorseracingback = true;
                    return true;
                }
                else
                {
                    bBallPenSinGousei = true;
                    return false;
                }

            case "bg_gambler3_zmtoolputDaiyaru":
                // The dial object inside the tool box zoom opens the card-dial zoom.
                setBgZm("bg_gambler3_zmtoolputdail");
                return true;

            default:
                break;
        }

        return false;
    }

    /// <summary>
    /// 道具の組み合わせ
    /// </summary>
    override protected void setItemGousei()
    {
        // Combining is ignored while a talk is running or an item is being received.
        if (bTalkingFlg) { return; }
        if (bCtrlGetItem) { return; }

        // The texture name on the item back panel identifies which item is being examined.
        string strTempTexName = GC_GameManager.goItemBack.transform.Find("Texture").gameObject.GetComponent<UITexture>().mainTexture.name.ToString();

        // Examining item_ballpen with nothing else selected yields item_ballpencore; the
        // listStrGetItem check stops it from being given a second time.
        if(strTempTexName == "item_ballpen" && strSelectItemName == string.Empty
            && !listStrGetItem.Contains("item_ballpencore"))
        {
            //組み合わせた結果
            resetBgZm(string.Empty);

            //結果をだす
            ctrlGetItem("item_ballpencore");

            //コメントいらない
            bCloseNonText = true;
            return;
        }
        else if (strTempTexName == "item_gamblenote1" && strSelectItemName == string.Empty)
        {
            // Examining item_gamblenote1 alone opens the color dial zoom through setLockGimmik.
            resetBgZm(string.Empty);
            setLockGimmik();
            return;
        }
    }

    /// <summary>
    /// vir_setBgZmOpt
    /// </summary>
    /// <param name="strZoomName">Object's Name</param>
    override protected void vir_setBgZmOpt(string strZoomName)
    {
        // Restores what earlier actions unlocked whenever one of these zooms is set up.
        if(strZoomName == "bg_gambler3_zmhorseracingback")
        {
            //競馬場を解除するので
            if(bOpenHorseracingback)
            {
                goBgZm.transform.Find("bg_gambler3_zmhorseracingback1").gameObject.SetActive(true);
            }
        }
        else if(strZoomName == "bg_gambler3_zmtoolput")
        {
            // The dial object is switched on each time the tool box zoom is shown.
            goBgZm.transform.Find("bg_gambler3_zmtoolputDaiyaru").gameObject.SetActive(true);
        }
        else if(strZoomName == "bg_gambler3_zmtoolputdail" && bDaiyaruLockOpen)
        {
            // Once the card lock is open, the dial is shown frozen at its solution instead of
            // being usable.
            setGimmikAfter();
            return;
        }
    }

    /// <summary>
    /// ギミックをなしにするだけ
    /// </summary>
    private void setGimmikAfter()
    {
        // Sets marks a to e to sprite _2 and cards 1 to 5 to 10, 11, 12, 13 and 1, the same
        // combination setDaiyaruCard and setDaiyaruMark test for, and disables every BoxCollider
        // so no dial can be turned again.
        goBgZm.transform.Find("a").GetComponent<UISprite>().spriteName = "bg_gambler3_zmtrumpgimmick_2";
        goBgZm.transform.Find("a").GetComponent<BoxCollider>().enabled = false;

        goBgZm.transform.Find("b").GetComponent<UISprite>().spriteName = "bg_gambler3_zmtrumpgimmick_2";
        goBgZm.transform.Find("b").GetComponent<BoxCollider>().enabled = false;

        goBgZm.transform.Find("c").GetComponent<UISprite>().spriteName = "bg_gambler3_zmtrumpgimmick_2";
        goBgZm.transform.Find("c").GetComponent<BoxCollider>().enabled = false;

        goBgZm.transform.Find("d").GetComponent<UISprite>().spriteName = "bg_gambler3_zmtrumpgimmick_2";
        goBgZm.transform.Find("d").GetComponent<BoxCollider>().enabled = false;

        goBgZm.transform.Find("e").GetComponent<UISprite>().spriteName = "bg_gambler3_zmtrumpgimmick_2";
        goBgZm.transform.Find("e").GetComponent<BoxCollider>().enabled = false;

        goBgZm.transform.Find("1").GetComponent<UISprite>().spriteName = "bg_gambler3_zmtrumpgimmick10";
        goBgZm.transform.Find("1").GetComponent<BoxCollider>().enabled = false;

        goBgZm.transform.Find("2").GetComponent<UISprite>().spriteName = "bg_gambler3_zmtrumpgimmick11";
        goBgZm.transform.Find("2").GetComponent<BoxCollider>().enabled = false;

        goBgZm.transform.Find("3").GetComponent<UISprite>().spriteName = "bg_gambler3_zmtrumpgimmick12";
        goBgZm.transform.Find("3").GetComponent<BoxCollider>().enabled = false;

        goBgZm.transform.Find("4").GetComponent<UISprite>().spriteName = "bg_gambler3_zmtrumpgimmick13";
        goBgZm.transform.Find("4").GetComponent<BoxCollider>().enabled = false;

        goBgZm.transform.Find("5").GetComponent<UISprite>().spriteName = "bg_gambler3_zmtrumpgimmick1";

        goBgZm.transform.Find("5").GetComponent<BoxCollider>().enabled = false;

    }

    /// <summary>
    /// ダイヤル鍵：トランプ
    /// </summary>
    /// <param name="strArrArgs">Meta Argument</param>
    public void setDaiyaruCard(string strArrArgs)
    {
        // bFirstInitDaiyaru and the five counters are shared with setDaiyaruColor, so whichever
        // dial is touched first runs the init; vir_ResetBgZmOpt sets the counters back to 1 on
        // every zoom reset regardless of the flag.
        if(!bFirstInitDaiyaru)
        {
            InitDaiyaruCounterCard();
            bFirstInitDaiyaru = true;
        }

        AudioManager.instance._Play("button");

        // Only the first character of the argument is used, naming card dial 1 to 5, so the
        // argument must be non-empty; any other character changes no counter but still reaches the
        // unlock test.
        switch(strArrArgs[0].ToString())
        {
            case ("5"):
                // Each card counter cycles through 1 to 13: a 0 is lifted to 1, then it is
                // incremented and 14 wraps to 1. Example: 13 becomes 14 and then 1; from the
                // initial 1 the first press shows 2.
                if (iDaiyaruCounterFive == 0)
                {
                    iDaiyaruCounterFive = 1;
                }

                iDaiyaruCounterFive++;

                if (iDaiyaruCounterFive == 14)
                {
                    iDaiyaruCounterFive = 1;
                }

                // The sprite name is the prefix with the counter appended, e.g.
                // bg_gambler3_zmtrumpgimmick10.
                goBgZm.transform.Find("5").GetComponent<UISprite>().spriteName = "bg_gambler3_zmtrumpgimmick" + iDaiyaruCounterFive.ToString();
                break;

            case ("4"):
                if (iDaiyaruCounterFour == 0)
                {
                    iDaiyaruCounterFour = 1;
                }

                iDaiyaruCounterFour++;

                if (iDaiyaruCounterFour == 14)
                {
                    iDaiyaruCounterFour = 1;
                }

                goBgZm.transform.Find("4").GetComponent<UISprite>().spriteName = "bg_gambler3_zmtrumpgimmick" + iDaiyaruCounterFour.ToString();
                break;

            case ("3"):
                if (iDaiyaruCounterThree == 0)
                {
                    iDaiyaruCounterThree = 1;
                }

                iDaiyaruCounterThree++;

                if (iDaiyaruCounterThree == 14)
                {
                    iDaiyaruCounterThree = 1;
                }

                goBgZm.transform.Find("3").GetComponent<UISprite>().spriteName = "bg_gambler3_zmtrumpgimmick" + iDaiyaruCounterThree.ToString();
                break;

            case ("2"):
                if (iDaiyaruCounterTwo == 0)
                {
                    iDaiyaruCounterTwo = 1;
                }

                iDaiyaruCounterTwo++;

                if (iDaiyaruCounterTwo == 14)
                {
                    iDaiyaruCounterTwo = 1;
                }

                goBgZm.transform.Find("2").GetComponent<UISprite>().spriteName = "bg_gambler3_zmtrumpgimmick" + iDaiyaruCounterTwo.ToString();
                break;

            case ("1"):
                if (iDaiyaruCounterOne == 0)
                {
                    iDaiyaruCounterOne = 1;
                }

                iDaiyaruCounterOne++;

                if (iDaiyaruCounterOne == 14)
                {
                    iDaiyaruCounterOne = 1;
                }

                goBgZm.transform.Find("1").GetComponent<UISprite>().spriteName = "bg_gambler3_zmtrumpgimmick" + iDaiyaruCounterOne.ToString();
                break;
        }

        // The lock opens only when all five marks read 2 and cards 1 to 5 read 10, 11, 12, 13 and
        // 1; the same test also runs after mark presses, since either kind of dial may be the last
        // one set.
        if (iDaiyaruCounterOneMark == 2 && iDaiyaruCounterTwoMark == 2 && iDaiyaruCounterThreeMark == 2
                && iDaiyaruCounterFourMark == 2 && iDaiyaruCounterFiveMark == 2
                && iDaiyaruCounterOne == 10 && iDaiyaruCounterTwo == 11 && iDaiyaruCounterThree == 12
                && iDaiyaruCounterFour == 13 && iDaiyaruCounterFive == 1)
        {
            StartCoroutine("scDaiyaruLockOpen");
        }
    }

    /// <summary>
    /// DaiyaruCardInit
    /// </summary>
    private void InitDaiyaruCounterCard()
    {
        iDaiyaruCounterFive = 1;
        iDaiyaruCounterFour = 1;
        iDaiyaruCounterThree = 1;
        iDaiyaruCounterTwo = 1;
        iDaiyaruCounterOne = 1;
    }

    /// <summary>
    /// DaiyaruMarkInit
    /// </summary>
    private void InitDaiyaruCounterMark()
    {
        // Marks start at 1 here; before this runs they are 0, which can never meet the unlock
        // test.
        iDaiyaruCounterFiveMark = 1;
        iDaiyaruCounterFourMark = 1;
        iDaiyaruCounterThreeMark = 1;
        iDaiyaruCounterTwoMark = 1;
        iDaiyaruCounterOneMark = 1;
    }

    /// <summary>
    /// ダイヤル鍵のシートマーク
    /// </summary>
    /// <param name="strArrArgs">Meta Argument</param>
    public void setDaiyaruMark(string strArrArgs)
    {
        if (!bFirstInitDaiyaruMark)
        {
            InitDaiyaruCounterMark();
            bFirstInitDaiyaruMark = true;
        }

        AudioManager.instance._Play("button");

        // The first character picks mark dial a to e, stored in the One to Five mark counters in
        // that order.
        switch (strArrArgs[0].ToString())
        {
            case ("e"):
                // Marks cycle 1 to 4: 4 becomes 5 and wraps to 1, giving sprite suffixes _1 to _4.
                if (iDaiyaruCounterFiveMark == 0)
                {
                    iDaiyaruCounterFiveMark = 1;
                }

                iDaiyaruCounterFiveMark++;

                if (iDaiyaruCounterFiveMark == 5)
                {
                    iDaiyaruCounterFiveMark = 1;
                }

                goBgZm.transform.Find("e").GetComponent<UISprite>().spriteName = "bg_gambler3_zmtrumpgimmick_" + iDaiyaruCounterFiveMark.ToString();
                break;

            case ("d"):
                if (iDaiyaruCounterFourMark == 0)
                {
                    iDaiyaruCounterFourMark = 1;
                }

                iDaiyaruCounterFourMark++;

                if (iDaiyaruCounterFourMark == 5)
                {
                    iDaiyaruCounterFourMark = 1;
                }

                goBgZm.transform.Find("d").GetComponent<UISprite>().spriteName = "bg_gambler3_zmtrumpgimmick_" + iDaiyaruCounterFourMark.ToString();
                break;

            case ("c"):
                if (iDaiyaruCounterThreeMark == 0)
                {
                    iDaiyaruCounterThreeMark = 1;
                }

                iDaiyaruCounterThreeMark++;

                if (iDaiyaruCounterThreeMark == 5)
                {
                    iDaiyaruCounterThreeMark = 1;
                }

                goBgZm.transform.Find("c").GetComponent<UISprite>().spriteName = "bg_gambler3_zmtrumpgimmick_" + iDaiyaruCounterThreeMark.ToString();
                break;

            case ("b"):
                if (iDaiyaruCounterTwoMark == 0)
                {
                    iDaiyaruCounterTwoMark = 1;
                }

                iDaiyaruCounterTwoMark++;

                if (iDaiyaruCounterTwoMark == 5)
                {
                    iDaiyaruCounterTwoMark = 1;
                }

                goBgZm.transform.Find("b").GetComponent<UISprite>().spriteName = "bg_gambler3_zmtrumpgimmick_" + iDaiyaruCounterTwoMark.ToString();
                break;

            case ("a"):
                if (iDaiyaruCounterOneMark == 0)
                {
                    iDaiyaruCounterOneMark = 1;
                }

                iDaiyaruCounterOneMark++;

                if (iDaiyaruCounterOneMark == 5)
                {
                    iDaiyaruCounterOneMark = 1;
                }

                goBgZm.transform.Find("a").GetComponent<UISprite>().spriteName = "bg_gambler3_zmtrumpgimmick_" + iDaiyaruCounterOneMark.ToString();
                break;
        }

        if (iDaiyaruCounterOneMark == 2 && iDaiyaruCounterTwoMark == 2 && iDaiyaruCounterThreeMark == 2
                && iDaiyaruCounterFourMark == 2 && iDaiyaruCounterFiveMark == 2
                && iDaiyaruCounterOne == 10 && iDaiyaruCounterTwo == 11 && iDaiyaruCounterThree == 12
                && iDaiyaruCounterFour == 13 && iDaiyaruCounterFive == 1)
        {
            StartCoroutine("scDaiyaruLockOpen");
        }
    }


    /// <summary>
    /// ダイヤル鍵のロック解除
    /// </summary>
    /// <returns>In processing</returns>
    IEnumerator scDaiyaruLockOpen()
    {
        // Input is bracketed by TapNG here and TapOK at the end; bDaiyaruLockOpen is set before
        // the one-second wait, so the tool box and dial zoom behave as unlocked from then on.
        TapNG();

        //ロック解除
        bDaiyaruLockOpen = true;

        AudioManager.instance._Play("keyopen");

        setEffect("f");

        yield return new WaitForSeconds(1f);

        resetBgZm("SoundOn");

        // When talk SE1 ends, vir_EndTalkOption starts scOpenZmToolPut, which reopens the tool box
        // zoom.
        ctrAdvTalk("SE1_bg_gambler3_zmtoolsput1");

        TapOK();
    }

    /// <summary>
    /// 数字のリセット
    /// </summary>
    override protected void vir_ResetBgZmOpt()
    {
        // Every zoom reset rewinds all dial counters to 1 and the cat sequence, so an unfinished
        // combination is lost while the unlock flags are kept.
        InitDaiyaruCounterMark();
        InitDaiyaruCounterCard();
        resetManekiGimmik();
    }

    /// <summary>
    /// 招き猫のリセット
    /// </summary>
    private void resetManekiGimmik()
    {
        // The cat goes back to the center pose, which strBeforeSelect also starts at.
        strManekiNekoGimmik = "0000000";
        strBeforeSelect = "tap_bg_gambler3_zmluckycatcenter";
        iCounter = 0;
    }

    /// <summary>
    /// 選択した猫のギミック
    /// </summary>
    /// <param name="strTarget">Object's Name</param>
    private void selectManeki(string strTarget)
    {
        // Tapping the pose already showing is ignored, so it plays no sound and counts as no step;
        // at the start that pose is center.
        if (strTarget == strBeforeSelect)
        {
            return;
        }

        AudioManager.instance._Play("kati");

        strBeforeSelect = strTarget;

        // iCounter is the step from 1 to 7 and wraps after the seventh step. Example: at 7 it is
        // reset to 0 and then incremented to 1, so the eighth distinct tap writes step 1 again.
        if(iCounter == 7)
        {
            iCounter = 0;
        }

        iCounter++;

        switch(strTarget)
        {
            case ("tap_bg_gambler3_zmluckycatup"):

                // Pose codes are up 2, down 1 and center 0; setStatusChage receives the current
                // string, the step, the code and the length 7.
                strManekiNekoGimmik = setStatusChage(strManekiNekoGimmik, iCounter, "2", 7);

                goBgZm.transform.Find("bg_gambler3_zmluckycatdown").gameObject.SetActive(false);
                goBgZm.transform.Find("bg_gambler3_zmluckycatcenter").gameObject.SetActive(false);
                goBgZm.transform.Find("bg_gambler3_zmluckycatup").gameObject.SetActive(true);
                break;

            case ("tap_bg_gambler3_zmluckycatdown"):

                strManekiNekoGimmik = setStatusChage(strManekiNekoGimmik, iCounter, "1", 7);

                goBgZm.transform.Find("bg_gambler3_zmluckycatcenter").gameObject.SetActive(false);
                goBgZm.transform.Find("bg_gambler3_zmluckycatup").gameObject.SetActive(false);
                goBgZm.transform.Find("bg_gambler3_zmluckycatdown").gameObject.SetActive(true);
                break;

            case ("tap_bg_gambler3_zmluckycatcenter"):

                strManekiNekoGimmik = setStatusChage(strManekiNekoGimmik, iCounter, "0", 7);

                goBgZm.transform.Find("bg_gambler3_zmluckycatup").gameObject.SetActive(false);
                goBgZm.transform.Find("bg_gambler3_zmluckycatdown").gameObject.SetActive(false);
                goBgZm.transform.Find("bg_gambler3_zmluckycatcenter").gameObject.SetActive(true);
                break;

            default:
                break;
        }

        // The driver is granted once: the sequence must read 2102012 and bDaiyaruManekiLockOpen
        // must still be false.
        if(strManekiNekoGimmik == "2102012" && !bDaiyaruManekiLockOpen)
        {
            StartCoroutine("scManekiLockOpen");
        }
    }

    /// <summary>
    /// 招き猫のロック展開
    /// </summary>
    /// <returns>In Processing</returns>
    IEnumerator scManekiLockOpen()
    {
        // The flag is set at the start, so later matching sequences cannot start this coroutine
        // again.
        TapNG();

        //ロック解除
        bDaiyaruManekiLockOpen = true;

        AudioManager.instance._Play("keyopen");
        setEffect("f");

        yield return new WaitForSeconds(1f);

        // One second in the driver object appears in the zoom; after another second the zoom is
        // closed and item_driver is given.
        goBgZm.transform.Find("bg_gambler3_zmluckycatdriver").gameObject.SetActive(true);
        yield return new WaitForSeconds(1f);

        resetBgZm("SoundOn");

        ctrlGetItem("item_driver");

        TapOK();
    }

    /// <summary>
    /// scOpenZmTool
    /// </summary>
    /// <returns>In Processing</returns>
    IEnumerator scOpenZmToolPut()
    {
        // Waits one second after talk SE1, reopens the tool box zoom, then after half a second
        // plays SE3 and sets the overlay sprite to depth 60.
        TapNG();

        yield return new WaitForSeconds(1f);

        setBgZm("bg_gambler3_zmtoolput");

        yield return new WaitForSeconds(0.5f);

        ctrAdvTalk("SE3_bg_gambler3_zmtoolsput1");
        GC_GameManager.goOverRay.GetComponent<UISprite>().depth = 60;

        TapOK();
    }


    /// <summary>
    /// 会話終了後の処理
    /// </summary>
    /// <param name="mCommand">Command</param>
    override protected void vir_EndTalkOption(string mCommand)
    {
        switch(mCommand)
        {
            case ("SA1"):
                // Talk SA1 places the standing character and sets bStandStart so setObjOpteBg
                // restores them on later visits; it also sets bSearchMenuLock.
                setStandCharaAllConfig("02", "bg_gambler1");
                bStandStart = true;
                bSearchMenuLock = true;
                break;

            case ("SE1_bg_gambler3_zmtoolsput1"):
                StartCoroutine("scOpenZmToolPut");
                break;

            case ("Talk3"):

                break;

            default:
                break;

        }
    }

    /// <summary>
    /// チャット開始
    /// </summary>
    /// <param name="strTargetChara">Stand Chara</param>
    override protected void vir_makeTalkMenu(string strTargetChara)
    {
        // The talk menu uses splitTalkMenuText(7) until the horse-racing board is opened, then
        // splitTalkMenuText(9).
        if(!bOpenHorseracingback)
        {
            splitTalkMenuText(7);
        }
        else
        {
            splitTalkMenuText(9);
        }
    }

    /// <summary>
    /// 会話メニュー選択
    /// </summary>
    /// <param name="mNextCommond">Command</param>
    override protected void vir_SelectTalkMenu(string mNextCommond)
    {
        // Talk1 to Talk3 each pass their own position 1 to 3 to setStatusChage on strAtoriTalkFlg,
        // the string vir_chkComment counts.
        if (mNextCommond == "Talk1")
        {
            strAtoriTalkFlg = setStatusChage(strAtoriTalkFlg, 1);
        }
        else if (mNextCommond == "Talk2")
        {
            strAtoriTalkFlg = setStatusChage(strAtoriTalkFlg, 2);
        }
        else if (mNextCommond == "Talk3")
        {
            strAtoriTalkFlg = setStatusChage(strAtoriTalkFlg, 3);
        }
    }

    /// <summary>
    /// チャットコメント
    /// </summary>
    /// <param name="strTargetChara">Stand Chara</param>
    override protected bool vir_chkComment(string strTargetChara)
    {
        switch (strTargetChara)
        {
            case ("02"):
                // Returns true for exactly three '1' characters with the horse-racing board open,
                // or exactly two with it closed; any other count returns false. Example: a count
                // of 2 gives true while bOpenHorseracingback is false but false once it is true.
                if(strAtoriTalkFlg.Where(r => r == '1').Count() == 3 && bOpenHorseracingback)
                {
                    return true;
                }

                if(strAtoriTalkFlg.Where(r => r == '1').Count() == 2 && !bOpenHorseracingback)
                {
                    return true;
                }
                return false;

            default:
                return false;
        }
    }

    /// <summary>
    /// アイテム取得後のタップ
    /// </summary>
    /// <param name="strTargetTag">Object's Name</param>
    override protected void vir_TapItemGet(string strTargetTag)
    {
        switch (strTargetTag)
        {
            // After the SA3 tool box result, the zoom is closed and the overlay shown.
            case ("SA3_bg_gambler3_zmtoolsput1"):
                resetBgZm(string.Empty);
                GC_GameManager.goOverRay.SetActive(true);
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// 色のロック
    /// </summary>
    private void setLockGimmik()
    {
        // Any zoomed item is destroyed before the color dial view is placed; goBgZm is passed by
        // ref so the call can replace it.
        destroyZmItem();
        setMiddleObj("ZoomBg/bg_neko_zmcolordial", ref goBgZm);
        GC_GameManager.goOverRay.SetActive(true);
    }

    /// <summary>
    /// 色ダイヤルのセットアップ
    /// </summary>
    /// <param name="strArrArgs">Meta Argument</param>
    public void setDaiyaruColor(string strArrArgs)
    {
        // Shares bFirstInitDaiyaru and the five counters with the card dial.
        if (!bFirstInitDaiyaru)
        {
            InitDaiyaruCounterColor();
            bFirstInitDaiyaru = true;
        }

        AudioManager.instance._Play("button");

        switch (strArrArgs[0].ToString())
        {
            case ("5"):
                if (iDaiyaruCounterFive == 0)
                {
                    iDaiyaruCounterFive = 1;
                }

                iDaiyaruCounterFive++;

                // Color counters cycle 1 to 5: 5 becomes 6 and wraps to 1, and the sprite name is
                // bg_gambler3_zmnotedial plus the counter.
                if (iDaiyaruCounterFive == 6)
                {
                    iDaiyaruCounterFive = 1;
                }

                goBgZm.transform.Find("5").GetComponent<UISprite>().spriteName = "bg_gambler3_zmnotedial" + iDaiyaruCounterFive.ToString();
                break;

            case ("4"):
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

            case ("3"):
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

            case ("2"):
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

            case ("1"):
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

        // Opens when dials 1 to 5 read 5, 4, 3, 2 and 1.
        if(iDaiyaruCounterOne == 5
            && iDaiyaruCounterTwo == 4
            && iDaiyaruCounterThree == 3
            && iDaiyaruCounterFour == 2
            && iDaiyaruCounterFive == 1)
        {
            StartCoroutine("scColorDaiyaruLockOpen");
        }
    }


    /// <summary>
    /// ダイヤるのロックオーン
    /// </summary>
    /// <returns>In Processing</returns>
    IEnumerator scColorDaiyaruLockOpen()
    {
        TapNG();

        AudioManager.instance._Play("keyopen");

        setEffect("f");

        yield return new WaitForSeconds(1f);

        resetBgZm("SoundOn");
        // The locked note is swapped for item_gamblenote2 in the carried list, and the two save
        // lists record note2 and note1.
        listStrItem.Remove("item_gamblenote1");
        ctrlGetItem("item_gamblenote2");
        bCloseNonText = true;
        listStrNonGetItemSave.Add("item_gamblenote2");
        listStrGetItemSave.Add("item_gamblenote1");

        TapOK();
    }

    /// <summary>
    /// DaiyaruColorInit
    /// </summary>
    private void InitDaiyaruCounterColor()
    {
        // Sets the same five counters as InitDaiyaruCounterCard, since the card and color dials
        // share them.
        iDaiyaruCounterFive = 1;
        iDaiyaruCounterFour = 1;
        iDaiyaruCounterThree = 1;
        iDaiyaruCounterTwo = 1;
        iDaiyaruCounterOne = 1;
    }

    /// <summary>
    /// vir_ctrlGetItem
    /// </summary>
    /// <param name="strItemName">Item's Name</param>
    protected override bool vir_ctrlGetItem(string strItemName)
    {
        // Receiving item_shovel sets bNonDeleteItemBgZm; every path returns false.
        if(strItemName == "item_shovel")
        {
            //シャベル
            bNonDeleteItemBgZm = true;
            return false;
        }

        return false;
    }
}
