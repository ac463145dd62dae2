/**
// [STORY] [Stg_1_4] Stage_1-4 用スクリプト
**/

using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MyLib;

/// <summary>
/// [STORY] [Stg_1_4] Stage_1-4用スクリプト
/// </summary>
// ===========================================================================
// class Stg_1_4
//   Stage_1-4 用スクリプト

public class Stg_1_4 : StageBase {

    public Stg_1_4() { // constructor (コンストラクタ)
    }

    protected override void vir_Start() { // virtual-override
        bMoveInPossible = true;
    }

    protected override void vir_setAudio() { // virtual-override
        AudioManager.instance._SetData_SE("keyopen", 1f, false, false); }

    protected override void setObjOpteBg(string strTargetBg) { // virtual-override
        // Setting ObjOptionalBackGround (オプション背景の設定)
        switch (strTargetBg) {
        // Registers bg_neko's items through setBackground and turns on its window, dial and box
        // tap objects.
        case "bg_neko": // for 2-0
            setBackground("item_grabber2");
            setBackground("item_grabber1");
            setBackground("item_nekokey");
            setBackground("item_grabber1");
            setBgObj("tap_bg_neko_window", true);
            setBgObj("bg_neko_zmdial", true);
            setBgObj("bg_neko_zmbox", true);
            break;
        default:
            break;
        }
    }

    /// <summary>
    /// At the end of every talk, the file menu is set to items rather than characters before the
    /// per-command step runs.
    /// </summary>
    protected override void vir_EndTalkOption(string mCommand) { // virtual-override
        // 会話終了後のOption 【Chara.csv参照】
        GC_GameManager.bFileMenuItem = true;
        GC_GameManager.bFileMenuChara = false;
        switch (mCommand) {
        // SA2 starts the tutorial: the search menu is locked and the first finger is placed for
        // step one of setTutorialBtn.
        case "SA2":
            bSearchMenuLock = true;
            setMakeFinger();
            setFingerPosition(-76.2f, -404.66f, 0f);
            setTutorialBtn();
            ctrlFooterGray(false); // 架空 = 使用しない予定のフッターメニュー
            break;

        case "SA_item_grabber1":
            bSearchMenuLock = true;
            setMakeFinger();
            setFingerPosition(85.64f, -404.66f, 0f);
            setTutorialBtn();
            ctrlFooterGray(false); // 架空 = 使用しない予定のフッターメニュー
            break;

        // SE3 is the talk played by step six; when it ends, the finger for step seven is placed
        // and the Search footer is opened again.
        case "SE3":
            setMakeFinger();
            openFooterMenu(new string[] { "Search", "" });
            setFingerPosition(272.52f, 71.99f, 0f);
            setTutorialBtn();
            break;

        // Talk played by step eight; when it ends, setFileItem runs and the finger is placed for
        // the double tap of step nine.
        case "SA_item_grabber2":
            setFileItem();
            setMakeFinger();
            setFingerPosition(-238.65f, -192.6f, 0f);
            setTutorialBtn();
            break;

        // Removes the tutorial finger once talk SA_item_grabber3 is over.
        case "SA_item_grabber3":
            // destroyFinger
            Destroy(goFinger);
            goFinger = null;
            break;

        default:
            break;
        }
    } // vir_EndTalkOption()


    // **********
    // Tutorial
    void setMakeFinger() {
        // Parents the new finger to the bottom UI layer; the caller then places it with
        // setFingerPosition.
        goFinger = MyMethod.setInstantiate("Common/finger");
        MyMethod.setParrent(ref goFinger, ref GC_GameManager.goBottomObj_UI);
    }

    /// <summary>
    /// Needs a finger from setMakeFinger that has a TweenPosition; the tween bobs it 5 units on y
    /// at a fixed x, e.g. y = -404.66 tweens from -409.66 to -404.66.
    /// </summary>
    void setFingerPosition(float x, float y, float z) {
        goFinger.transform.localPosition = new Vector3(x, y, z);
        goFinger.GetComponent<TweenPosition>().from.y = y-5.0f;
        goFinger.GetComponent<TweenPosition>().to.y = y;
        goFinger.GetComponent<TweenPosition>().from.x = x;
        goFinger.GetComponent<TweenPosition>().to.x = x;

    }

    // Tutorial
    void setTutorialBtn() {
        // Each tap on the current finger runs the first step whose flag is still false, so the
        // steps always go in order; a step that makes a new finger calls setTutorialBtn again,
        // because the handler belonged to the destroyed finger.
        UIEventListener.Get(goFinger.gameObject).onClick = (sender) => {
            //1_0001 -> 1_0002 -> '1_0004' -> 1_0005 -> 1_0006 -> 1_0008 -> '1_0010' -> '1_0009' -> '1_0011' -> '1_0012'
            if (!bTutorialStepOne) { // 1_0002
                setTutorialStepOne();
                bTutorialStepOne = true;
                setMakeFinger();
                setFingerPosition(-88.38f, 78.87f, 0f);
                setTutorialBtn();
            } else if (!bTutorialStepTwo) { // '1_0004'
                setTutorialStepTwo();
                bTutorialStepTwo = true;
                setMakeFinger();
                setFingerPosition(2.79f, -123.4f, 0f);
                goFinger.transform.localRotation = new Quaternion(0f, 0f, 90f, 0f);
                setTutorialBtn();
            } else if (!bTutorialStepThree) { // 1_0005
                setTutorialStepThree();
                bTutorialStepThree = true;
                // 1_0006 -> 1_0008
            } else if (!bTutorialStepFour) { // 1_0008
                setTutorialStepFour();
                setMakeFinger();
                setFingerPosition(-238.65f, -192.6f, 0f);
                setTutorialBtn();
                bTutorialStepFour = true;
            } else if (!bTutorialStepFive) { // 1_0010
                setTutorialStepFive();
                // Step five needs two taps: iCounter counts them, and on the second the finger is
                // replaced and iCounter is reset to 0 so that step nine can reuse it.
                iCounter++;
                if (iCounter == 2) { // two times tap item in File
                    //destroyFinger
                    Destroy(goFinger);
                    goFinger = null;
                    setMakeFinger();
                    bTutorialStepFive = true;
                    setFingerPosition(2.79f, -123.4f, 0f);
                    goFinger.transform.localRotation = new Quaternion(0f, 0f, 90f, 0f);
                    setTutorialBtn();
                    iCounter = 0;
                    // '1_0009'
                }
            } else if (!bTutorialStepSix) { // '1_0009'
                // Steps six, eight and twelve place no finger; six and eight carry on from the
                // ends of talks SE3 and SA_item_grabber2.
                setTutorialStepSix();
                bTutorialStepSix = true;
            } else if (!bTutorialStepSeven) { // '1_0011'
                setTutorialStepSeven();
                setMakeFinger();
                setFingerPosition(2.79f, -123.4f, 0f);
                goFinger.transform.localRotation = new Quaternion(0f, 0f, 90f, 0f);
                setTutorialBtn();
                bTutorialStepSeven = true;
            } else if (!bTutorialStepEight) { // '1_0012'
                setTutorialStepEight();
                bTutorialStepEight = true;
            } else if (!bTutorialStepNine) {
                setTutorialStepNine();
                iCounter++;
                if (iCounter == 2) { // two times tap item in File
                    //destroyFinger
                    Destroy(goFinger);
                    goFinger = null;
                    setMakeFinger();
                    setFingerPosition(-123f, -194.97f, 0f);
                    setTutorialBtn();
                    iCounter = 0;
                    bTutorialStepNine = true;
                }
            } else if (!bTutorialStepTen) {
                // Step ten opens one merge attempt through bGouseiPossible and selects grabber2;
                // the next tap, step eleven, calls setItemGousei.
                setTutorialStepTen();
                bTutorialStepTen = true;
                //destroyFinger
                Destroy(goFinger);
                goFinger = null;
                setMakeFinger();
                setFingerPosition(-1.34f, 80.5f, 0f);
                goFinger.transform.localRotation = new Quaternion(0f, 0f, 90f, 0f);
                setTutorialBtn();
            } else if (!bTutorialStepEleven) {
                setTutorialStepEleven();
                bTutorialStepEleven = true;
                setMakeFinger();
                setFingerPosition(2.79f, -123.4f, 0f);
                goFinger.transform.localRotation = new Quaternion(0f, 0f, 90f, 0f);
                setTutorialBtn();
            } else if (!bTutorialStepTwelve) {
                // Last step: later taps on the finger do nothing, the search menu push flag is set
                // and the file menu push flag is cleared.
                setTutorialStepTwelve();
                bTutorialStepTwelve = true;
            }
        };
    }
    bool bTutorialStepOne = false;
    bool bTutorialStepTwo = false;
    bool bTutorialStepThree = false;
    bool bTutorialStepFour = false;
    bool bTutorialStepFive = false;
    bool bTutorialStepSix = false;
    bool bTutorialStepSeven = false;
    bool bTutorialStepEight = false;
    bool bTutorialStepNine = false;
    bool bTutorialStepTen = false;
    bool bTutorialStepEleven = false;
    bool bTutorialStepTwelve = false;
    /// <summary>
    /// Current pointing finger; each step destroys it and sets it to null before a new one is made.
    /// </summary>
    GameObject goFinger = null;
    /// <summary>
    /// Tap counter shared by steps five and nine, each of which needs two taps.
    /// </summary>
    int iCounter = 0;
    /// <summary>
    /// Gate for setItemGousei; only step ten opens it.
    /// </summary>
    bool bGouseiPossible = false;

    void setTutorialStepOne() {
        //destroyFinger
        Destroy(goFinger);
        goFinger = null;
        openFooterMenu(new string[] { "Search", "SoundOn" }); // 架空(Memo)
    }
    void setTutorialStepTwo() {
        //destroyFinger
        Destroy(goFinger);
        goFinger = null;
        ctrlGetItemBg("item_grabber1"); // ファイル側でctrAdvTalk()
    }
    void setTutorialStepThree() {
        //destroyFinger
        Destroy(goFinger);
        goFinger = null;
        closeFooterMenu(new string[] { "Search", "SoundOn" }); // 架空(Memo)
        ctrAdvTalk("SA_" + strGetItemName);
    }
    void setTutorialStepFour() {
        // destroyFinger
        Destroy(goFinger);
        goFinger = null;
        openFooterMenu(new string[] { "File", "SoundOn" });
    }
    void setTutorialStepFive() {
        selectItem("item_grabber1(Clone)");
    }
    void setTutorialStepSix() {
        //destroyFinger
        Destroy(goFinger);
        goFinger = null;
        isCloseFileMenu();
        ctrAdvTalk("SE3");
    }
    void setTutorialStepSeven() {
        //destroyFinger
        Destroy(goFinger);
        goFinger = null;
        ctrlGetItemBg("item_grabber2"); // ファイル側でctrAdvTalk()
    }
    void setTutorialStepEight() {
        //destroyFinger
        Destroy(goFinger);
        goFinger = null;
        isCloseFileMenu();
        ctrAdvTalk("SA_item_grabber2");
    }
    void setTutorialStepNine() {
        selectItem("item_grabber1(Clone)");
    }
    void setTutorialStepTen() {
        bGouseiPossible = true;
        selectItem("item_grabber2(Clone)");
    }
    void setTutorialStepEleven() {
        //destroyFinger
        Destroy(goFinger);
        goFinger = null;
        setItemGousei();
    }
    void setTutorialStepTwelve() {
        //destroyFinger
        Destroy(goFinger);
        goFinger = null;
        closeFooterMenu(new string[] { "Search", "SoundOn" }); // 架空(Memo)
        ctrAdvTalk("SA_" + strGetItemName);
        bSearchMenuPush = true;
        bFileMenuPush = false;
    }
    // end Tutorial

    // =======================================
    protected override void setItemGousei() { // virtual
        // The gate is cleared before any other check, so one call uses up the attempt even if it
        // returns early or the pair does not match.
        if (!bGouseiPossible) return;
        bGouseiPossible = false;
        if (bCtrlGetItem) return; // instance中の要素の個数が1以下の時 ==return
        // The key is the name of the texture shown on the item back; it is compared with the
        // selected object's name, which carries Unity's "(Clone)" suffix.
        string strSetKey = ((Texture)GC_GameManager.goItemBack.transform.Find("Texture").gameObject.GetComponent<UITexture>().mainTexture).name.ToString();
        // 正解コマンド : strItem_1 == "item_grabber1" && strSelectItemName == "strItem_2(Clone)"
        // または    　: strItem_2 == "item_grabber1" && strSelectItemName == "strItem_1(Clone)"
        if ((strSetKey == "item_grabber1" && strSelectItemName == "item_grabber2(Clone)") ||
            (strSetKey == "item_grabber2" && strSelectItemName == "item_grabber1(Clone)")) {
            // Either order of the two grabbers gives grabber3, and both parts are removed from
            // listStrItem.
            AudioManager.instance._Play("get");
            ctrlGetItem("item_grabber3");
            listStrItem.Remove("item_grabber1"); // clear 意味ないかもしれない
            listStrItem.Remove("item_grabber2"); // clear 意味ないかもしれない
        }
    }

    // =======================================
    protected override bool chkSpecialAction(string strTargetName) { // virtual-override
        // タップテキスト 特殊テキスト 等
        switch (strTargetName) {
        case "bg_neko_zmbox":
            // The first use of the key plays the key sound, opens the box, shows the ticket and
            // removes the key from listStrItem; bUseNekoKey sends later taps to the next branch.
            if (strSelectItemName == "item_nekokey(Clone)" && !bUseNekoKey) {
                AudioManager.instance._Play("keyopen");
                setEffect("f"); // onChangeColor()
                goBgZm.transform.Find("item_ticket").gameObject.SetActive(true);
                goBgZm.transform.Find("bg_neko_zmbox_open").gameObject.SetActive(true);
                listStrItem.Remove("item_nekokey"); // clear 意味ないかもしれない
                bUseNekoKey = true;
                return true;
            } else if (bUseNekoKey) {
                goBgZm.transform.Find("bg_neko_zmbox_open").gameObject.SetActive(true);
                // Later taps keep the box shown open and show the ticket only while it is not yet
                // in listStrGetItem.
                if (!listStrGetItem.Contains("item_ticket")) {
                    goBgZm.transform.Find("item_ticket").gameObject.SetActive(true);
                }
                return true;
            }
            // While the box is locked and the key is not selected, the tap falls through to false.
            break;
        }
        return false;
    } // void chkSpecialAction
    bool bTalkdTapKey = false;
    bool bGetItemKey = false;
    bool bUseNekoKey = false;
    protected override bool vir_ItemTapText(string strTargetName) { // virtual-override
        // Tapping the key without grabber3 selected plays SA_item_nekokey the first time and
        // SE_item_nekokey after that; with grabber3 selected, the first tap only sets
        // bCloseNonText and bGetItemKey and returns false.
        if (strTargetName == "item_nekokey" && strSelectItemName != "item_grabber3(Clone)") {
            if (!bTalkdTapKey) {
                ctrAdvTalk("SA_item_nekokey");
                bTalkdTapKey = true;
                return true;
            } else {
                ctrAdvTalk("SE_item_nekokey");
                return true;
            }
        } else if (strTargetName == "item_nekokey" && strSelectItemName == "item_grabber3(Clone)" && !bGetItemKey) {
            bCloseNonText = true;
            bGetItemKey = true;
        }
        return false;
    } // void vir_ItemTapText
    protected override void vir_tapFlg(string strTarget) { // virtual-override
    }

    // public _方法は呼び出して使うもの
    public void setDaiyaruNum(string strArrArgs) {
        AudioManager.instance._Play("button");
        // The first character of the argument picks dial "1" to "4"; each press steps that dial
        // through 0 to 9, wrapping 9 to 0, and sets its sprite to bg_neko_zmdialopen plus the
        // digit, e.g. dial "4" at 9 becomes 0 and shows bg_neko_zmdialopen0.
        switch (strArrArgs[0].ToString()) {
        case "4":
            iDaiyaruCounterFour++;
            if (iDaiyaruCounterFour == 10) iDaiyaruCounterFour = 0;
            goBgZm.transform.Find("4").GetComponent<UISprite>().spriteName = "bg_neko_zmdialopen" + iDaiyaruCounterFour.ToString();
            break;
        case "3":
            iDaiyaruCounterThree++;
            if (iDaiyaruCounterThree == 10) iDaiyaruCounterThree = 0;
            goBgZm.transform.Find("3").GetComponent<UISprite>().spriteName = "bg_neko_zmdialopen" + iDaiyaruCounterThree.ToString();
            break;
        case "2":
            iDaiyaruCounterTwo++;
            if (iDaiyaruCounterTwo == 10) iDaiyaruCounterTwo = 0;
            goBgZm.transform.Find("2").GetComponent<UISprite>().spriteName = "bg_neko_zmdialopen" + iDaiyaruCounterTwo.ToString();
            break;
        case "1":
            iDaiyaruCounterOne++;
            if (iDaiyaruCounterOne == 10) iDaiyaruCounterOne = 0;
            goBgZm.transform.Find("1").GetComponent<UISprite>().spriteName = "bg_neko_zmdialopen" + iDaiyaruCounterOne.ToString();
            break;
        }

        // open key
        if (iDaiyaruCounterOne == 1 &&
            iDaiyaruCounterTwo == 5 &&
            iDaiyaruCounterThree == 2 &&
            iDaiyaruCounterFour == 8) {
            // Checked after every press: the lock opens when dials 1 to 4 read 1, 5, 2 and 8.
            StartCoroutine("scDaiyaruLockOpen");
        }
    } // _方法 setDaiyaruNum()

    IEnumerator scDaiyaruLockOpen() {
        // TapNG and TapOK bracket the sequence; the closet appears after the one-second effect,
        // then SA4 plays and the dial zoom is closed.
        TapNG();
        AudioManager.instance._Play("keyopen");
        setEffect("f"); // onChangeColor()
        yield return new WaitForSeconds(1.0f);
        goBackground.transform.Find("bg_neko_closet").gameObject.SetActive(true);
        ctrAdvTalk("SA4");
        resetBgZm(""); // ダイヤルを閉じる
        TapOK();
    } // scDaiyaruLockOpen()
    protected override void vir_setBgZmOpt(string strZoomItem) { // virtual-override
        // オプション詳細背景の設定
        switch (strZoomItem) {
        case "bg_neko_zmbox":
            // If the ticket is already held when the box is zoomed, the ticket is hidden and the
            // box is shown open.
            if (listStrItem.Contains("item_ticket")) {
                goBgZm.transform.Find("item_ticket").gameObject.SetActive(false);
                goBgZm.transform.Find("bg_neko_zmbox_open").gameObject.SetActive(true);
            }
            break;
        default:
            break;
        }
    }


    // **********
    // vir_NextTalk
    protected override void vir_NextTalk(string strText) {
        switch (strText) {
        case "CustomFunc00":
            setMakeFinger();
            setFingerPosition(-262.45f, 453.85f, 0f);
            goFinger.transform.localRotation = new Quaternion(0f, 0f, 90f, 0f);
            // This finger's NonActive child has its BoxCollider turned off.
            goFinger.transform.Find("NonActive").gameObject.GetComponent<BoxCollider>().enabled = false;
            break;
        }
    }


} // class Stg_1_4
