/*
 * Stage 3-2 logic for the three exterior views. Left and right arrows move between the views, with
 * bg_osoto1 in the middle, bg_osoto3 to its left and bg_osoto2 to its right. Taps on zoomed
 * objects, with or without a selected item, go through chkSpecialAction. Longer actions run as
 * coroutines or are deferred until a talk ends in vir_EndTalkOption. Progress is kept in bool
 * flags, and setObjOpteBg and vir_setBgZmOpt read them to rebuild scenes and zooms whenever they
 * are recreated. Two number puzzles share the inherited iDaiyaruCounter fields.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// ステージ3-2
/// </summary>
public class Stg_3_2 :  StageBase {

    #region 追加管理用変数

    /// <summary>画像切り替えボタン制御Bg1</summary>
    private string strViewChangeBgName1 = "bg_osoto1";

    /// <summary>画像切り替えボタン制御Bg2</summary>
    private string strViewChangeBgName2 = "bg_osoto2";

    /// <summary>画像切り替えボタン制御Bg3</summary>
    private string strViewChangeBgName3 = "bg_osoto3";

    /// <summary>ガラス棚制御</summary>
    private bool bBalancehand = false;

    /// <summary>スプーン使用フラグ</summary>
    private bool bUseSpring = false;

    /// <summary>火かき棒使用フラグ</summary>
    private bool bUseFireToBottle = false;

    /// <summary>壁掛け時計制御用</summary>
    private bool bScMoveWallClock = false;

    /// <summary>取得アイテム:紫水晶</summary>
    private bool bGetItemAmethyst = false;

    /// <summary>取得アイテム:紺碧色の碧玉</summary>
    private bool bGetItemEmerald = false;

    /// <summary>取得アイテム:スプーン</summary>
    private bool bGetItemiSpring = false;

    /// <summary>取得アイテム:小瓶</summary>
    private bool bGetItemBottle = false;

    /// <summary>取得アイテム:鳥の置物</summary>
    private bool bGetItembirdstone = false;

    /// <summary>取得アイテム:大屋敷の鍵</summary>
    private bool bGetItemOsotoKey = false;

    /// <summary>ガラス箪笥の扉を開けたかどうか</summary>
    private bool bLockAfterOpen = false;
    
    /// <summary>火掻き棒使用フラグ</summary>
    private bool bUseFireFook = false;

    /// <summary>火掻き棒取得</summary>
    private bool bGetFireFook = false;

    /// <summary>大屋敷の鍵使用</summary>
    private bool bUseOsotKey = false;
    
    /// <summary>ダイヤル解除フラグ</summary>
    private bool bGarasuLockOpen = false;

    /// <summary>宝石のカウンター Part2</summary>
    private static Dictionary<string, int> dicJewelCounter;

    /// <summary>宝石のカウンター Part3</summary>
    private static Dictionary<string, int> dicJewelCounter02;
    
    #endregion 追加管理用変数

    /// <summary>
    /// 処理開始
    /// </summary>
    protected override void vir_Start()
    {
        // Set before the view-change arrows are wired, so the flag is already in place when the
        // first arrow tap arrives.
        bMoveInPossible = true;
        
        // Wires the arrow buttons once at stage start. vir_MoveViewAfter later only shows or hides
        // them and never rewires them.
        SetupChangeViewBtn();
    }

    /// <summary>
    /// ステージ開始時のみ使用する音変更時に使用する処理
    /// </summary>
    protected override void vir_setAudio()
    {
        // Registers every stage-specific sound before any _Play call uses it. A name played later,
        // such as "keyopen" or "nezi", must be registered here first.
        AudioManager.instance._SetData_SE("basya",1.0f,false,false);        /// 火　吹き飛ばし
        AudioManager.instance._SetData_SE("keyopen",1.0f,false,false);      /// 鍵 開ける音
        AudioManager.instance._SetData_SE("katan",1.0f,false,false);        /// 部屋に入る
        AudioManager.instance._SetData_SE("doorclose",1.0f,false,false);    /// ふすまを閉める
        AudioManager.instance._SetData_SE("nezi",1.0f,false,false);         /// ノブを回す
    }

    /// <summary>
    /// 背景ごとに出す物設定
    /// </summary>
    /// <param name="strTargetBg">背景名</param>
    protected override void setObjOpteBg(string strTargetBg)
    {
        // Runs whenever a background is built, so every object whose presence depends on progress
        // is chosen from the flags here rather than kept from an earlier instance.
        switch(strTargetBg)
        {
            case "bg_osoto1":
            {
                setBgObj("bg_osoto1_picture2", true);
                setBackground("item_emerald");

                break;
            }
            case "bg_osoto2":
            {
                setBackground("bg_osoto2_zmbalance");

                // bUseFireToBottle picks exactly one of the two fire objects: the burning fire
                // before the bottle is used, and the tappable extinguished fire after scFireOff
                // has finished.
                if (!bUseFireToBottle)
                {
                    setBgObj("bg_osoto2_fire", true);
                }
                else if (bUseFireToBottle)
                {
                    setBgObj("tap_bg_osoto2_fireOff", true);
                }

                // Re-adds the opened floor object on later visits after the fire hook was used on
                // the floor in vir_EndTalkOption.
                if(bUseFireFook)        /// 火かき棒で倉庫に入る
                {
                    setBgObj("bg_osoto2_part1_floor", true);
                }

                // Re-adds the opened deed box once bUseOsotKey has been set by using the key in
                // chkSpecialAction.
                if(bUseOsotKey)         /// 大屋敷の鍵を使って箱を開ける
                {
                    setBgObj("bg_osoto2_deedboxopen",true);
                }

                // These zoom triggers are always shown in this view. Their zoomed contents are
                // adjusted separately in vir_setBgZmOpt.
                setBgObj("bg_osoto2_zmdeedbox", true);
                setBgObj("bg_osoto2_zmfloor", true);
                setBgObj("bg_osoto2_zmpic", true);
                setBgObj("bg_osoto2_zmstaindglass", true);
                setBgObj("bg_osoto2_zmwallclock", true);
                setBgObj("bg_osoto2_zmfamilypic", true);
                setBackground("item_firehook");
                setBackground("item_spring");

                break;
            }
            case "bg_osoto3":
            {
                setBgObj("bg_osoto3_zmglassshelf", true);
                // The amethyst is placed only until vir_ItemTapText records that it was picked up,
                // so it does not come back on a revisit.
                if(!bGetItemAmethyst)
                {
                    setBackground("item_amethyst");
                }

                break;
            }
            default:
            {
                break;
            }
        }
    }

    #region 画像切り替えボタン制御

    /// <summary>
    /// 画像切り替えボタン制御生成
    /// </summary>
    private void SetupChangeViewBtn()
    {
        // Plain assignment to onClick replaces any delegate already set on these listeners, so
        // calling this again does not stack handlers. "allow/right" and "allow/left" must exist
        // under goSearchMenu, or Find returns null and the call throws.
        UIEventListener.Get( GC_GameManager.goSearchMenu.transform.Find( "allow/right" ).gameObject ).onClick = delegate( GameObject sender )
        {
            changeViewObj( "right" );
        };
        UIEventListener.Get( GC_GameManager.goSearchMenu.transform.Find( "allow/left" ).gameObject ).onClick = delegate( GameObject sender )
        {
            changeViewObj( "left" );
        };
    }

    /// <summary>
    /// 切り替えボタンで切り替え
    /// </summary>
    /// <param name="strRightOrLeft">左右の判定</param>
    protected override void vir_setBgObj(string strRightOrLeft)
    {
        // Unity appends "(Clone)" to the names of instantiated objects. Stripping it lets the name
        // be compared with the plain background names.
        string nowBgName = goBackground.name.Replace( "(Clone)" , string.Empty );
        // Navigation is a row of three views, 3–1–2. From view 1, right goes to 2 and left goes to
        // 3. View 2 can only go left back to 1, and view 3 can only go right back to 1. Any other
        // direction leaves the view unchanged.
        if(nowBgName == strViewChangeBgName1)
        {
            if(strRightOrLeft == "right")
            {
                setBg( strViewChangeBgName2 );
            }
            else if(strRightOrLeft == "left")
            {
                setBg( strViewChangeBgName3 );
            }
        }
        else if(nowBgName == strViewChangeBgName2)
        {
            if(strRightOrLeft == "left")
            {
                setBg( strViewChangeBgName1 );
            }
        }
        else if(nowBgName == strViewChangeBgName3)
        {
            if(strRightOrLeft == "right")
            {
                setBg( strViewChangeBgName1 );
            }
        }
    }

    /// <summary>
    /// 切り替えボタンが出来る場所を制御
    /// </summary>
    protected override void vir_MoveViewAfter()
    {
        string nowBgName = goBackground.name.Replace( "(Clone)" , string.Empty );
        // Hides the arrow that would lead off the edge of the row and restores both arrows in the
        // middle view. This matches the transitions in vir_setBgObj.
        if(nowBgName == strViewChangeBgName2)
        {
            GC_GameManager.goSearchMenu.transform.Find( "allow/right" ).gameObject.SetActive( false );
        }
        else if(nowBgName == strViewChangeBgName3)
        {
            GC_GameManager.goSearchMenu.transform.Find( "allow/left" ).gameObject.SetActive( false );
        }
        else if(nowBgName == strViewChangeBgName1)
        {
            GC_GameManager.goSearchMenu.transform.Find( "allow/right" ).gameObject.SetActive( true );
            GC_GameManager.goSearchMenu.transform.Find( "allow/left" ).gameObject.SetActive( true );
        }
    }
    #endregion 画像切り替えボタン制御

    #region ステージ制御

    /// <summary>
    /// 拡大背景タップ分岐
    /// </summary>
    /// <param name="strTarget">状態格納</param>
    protected override bool chkSpecialAction(string strTarget)
    {
        // Returning true means this stage handled the tap. Cases that break fall through to the
        // final false, so the default handling applies. Selected items are compared by their
        // instance names, which carry "(Clone)".
        switch(strTarget)
        {
            case "bg_osoto3_zmglassshelf":
            {
                return true;
            }
            case "bg_osoto2_zmdeedbox2":
            {
                return true;
            }
            case "bg_osoto2_zmdeedbox":
            {
                // The deed box opens only while the key is the selected item. A tap without the
                // key breaks out and returns false.
                if ( strSelectItemName == "item_osotokey(Clone)" )
                {
                    AudioManager.instance._Play( "keyopen" );

                    setEffect( "f" );
                    // The two flags are set before the zoom is changed so that the shared
                    // handling, which reads them after this returns true, keeps the zoom open and
                    // shows no text.
                    bNonDeleteItemBgZm = true;
                    bCloseNonText = true;
                    goBgZm.transform.Find( "bg_osoto2_zmdeedbox2" ).gameObject.SetActive( true );
                    goBgZm.transform.Find( "item_sapphire" ).gameObject.SetActive( true );
                    goBgZm.transform.Find( "item_rubby" ).gameObject.SetActive( true );
                    // Consumes the key by removing it from the item list and destroying its
                    // inventory object, then adds the opened-box object to the live background.
                    listStrItem.Remove( "item_osotokey" );
                    Destroy( GameObject.Find( "item_osotokey(Clone)" ) );
                    setBackground( "bg_osoto2_deedboxopen" );
                    // Persists the opened state so that setObjOpteBg and vir_setBgZmOpt rebuild it
                    // on later visits.
                    bUseOsotKey = true;
                    GC_GameManager.bItemSelect = false;
                    return true;
                }
                break;
            }
            case "bg_osoto2_zmpic1":
            {
                AudioManager.instance._Play("katan");
                // Swaps the first picture for the second one. This is the same zoom where
                // scJewelBtn later replaces zmpic2 with zmpic3.
                goBgZm.transform.Find( "bg_osoto2_zmpic1" ).gameObject.SetActive( false );
                goBgZm.transform.Find( "bg_osoto2_zmpic2" ).gameObject.SetActive( true );
                return true;
            }
            case "bg_osoto3_zmglassshelf_lock":// ガラス棚ロック
            {
                // Tapping the lock opens the dial zoom, where setDaiyaruGarasuNum handles the
                // number buttons.
                setBgZm( "bg_osoto3_zmglassshelfdial" );
                return true;
            }
            case "bg_osoto2_zmfloor2":
            {
                // 床を開く処理
                if (strSelectItemName == "item_firehook(Clone)" )
                {
                    ctrAdvTalk("SA2_bg_osoto2_zmfloor", -1);
                    return true;
                }
                break;
            }
            case "item_spring":
            {
                // スプーンを取る処理
                if ( strSelectItemName == "item_firehook(Clone)" )
                {
                    ctrlGetItemBg( "item_spring" );
                    return true;
                }
                else
                {
                    ctrAdvTalk("SE2_item_spring", -1);
                    return true;
                }
            }
            case "bg_osoto2_zmwallclock":
            {
                // スプーンを置く
                if (strSelectItemName == "item_spring(Clone)")
                {
                    ctrAdvTalk("SE2_bg_osoto2_zmwallclock", -1);
                    setBgZmObj("bg_osoto2_zmwallclock_spring", true);
                    listStrItem.Remove("item_spring");

                    return true;
                }
                else
                {
                    // After the clock has moved, tapping it without the spring repeats the final
                    // message. Before that, the tap falls through to the default handling.
                    if(bScMoveWallClock)
                    {
                        ctrAdvTalk("SE3_bg_osoto2_zmwallclock", -1);
                        return true;
                    }
                }
                break;
            }
            case "bg_osoto2_fire":
            {
                // 小瓶を炎に当て冷まし火の着いた火掻き棒を持つ
                if (strSelectItemName == "item_bottle(Clone)")
                {
                    StartCoroutine("scFireOff");
                    return true;
                }
                
                if(bUseFireToBottle)
                {
                    ctrAdvTalk("SE4", -1);
                    return true;
                }
                break;
            }
            case "tap_bg_osoto2_fireOff":
            {
                // Tapping the extinguished fire with the fire hook shows SE5 only while the key is
                // not yet in listStrGetItem. The tap is consumed either way.
                if( strSelectItemName == "item_firehook(Clone)" )
                {
                    if (!listStrGetItem.Contains("item_osotokey"))
                    {
                        ctrAdvTalk("SE5", -1);
                    }
                    return true;
                }
                else if (bUseFireToBottle && bGetItemOsotoKey)
                {
                    bCloseNonText = true;
                    return true;
                }
                break;
            }
            case "bg_osoto2_zmbalance":
            {
                // 紫水晶
                if (strSelectItemName == "item_amethyst(Clone)")
                {
                    ctrAdvTalk("SE6", -1);
                    goBgZm.transform.Find("bg_osoto2_zmbalance_amethyst").gameObject.SetActive(true);
                    // The first placement only enables the tween, so it plays from its configured
                    // start. bBalancehand then stays true for the stage, and every later placement
                    // replays the tween with PlayForward after the reverse run in
                    // vir_EndTalkOption.
                    if(bBalancehand)
                    {
                        goBgZm.transform.Find("bg_osoto2_zmbalancehand").gameObject.GetComponent<TweenRotation>().PlayForward();
                    }
                    else
                    {
                        goBgZm.transform.Find("bg_osoto2_zmbalancehand").gameObject.GetComponent<TweenRotation>().enabled = true;

                        bBalancehand = true;
                    }
                    
                    return true;
                }
                // 紺碧色の碧玉
                if(strSelectItemName == "item_emerald(Clone)")
                {
                    ctrAdvTalk("SE9", -1);
                    goBgZm.transform.Find("bg_osoto2_zmbalance_emerald").gameObject.SetActive(true);
                    if(bBalancehand)
                    {
                        goBgZm.transform.Find("bg_osoto2_zmbalancehand").gameObject.GetComponent<TweenRotation>().PlayForward();
                    }
                    else
                    {
                        goBgZm.transform.Find("bg_osoto2_zmbalancehand").gameObject.GetComponent<TweenRotation>().enabled = true;

                        bBalancehand = true;
                    }
                    
                    return true;
                }
                // 紅玉
                if(strSelectItemName == "item_rubby(Clone)")
                {
                    ctrAdvTalk("SE8", -1);
                    goBgZm.transform.Find("bg_osoto2_zmbalance_rubby").gameObject.SetActive(true);
                    if(bBalancehand)
                    {
                        goBgZm.transform.Find("bg_osoto2_zmbalancehand").gameObject.GetComponent<TweenRotation>().PlayForward();
                    }
                    else
                    {
                        goBgZm.transform.Find("bg_osoto2_zmbalancehand").gameObject.GetComponent<TweenRotation>().enabled = true;

                        bBalancehand = true;
                    }
                    
                    return true;
                }
                // サファイア
                if(strSelectItemName == "item_sapphire(Clone)")
                {
                    ctrAdvTalk("SE7", -1);
                    goBgZm.transform.Find("bg_osoto2_zmbalance_sapphire").gameObject.SetActive(true);
                    if(bBalancehand)
                    {
                        goBgZm.transform.Find("bg_osoto2_zmbalancehand").gameObject.GetComponent<TweenRotation>().PlayForward();
                    }
                    else
                    {
                        goBgZm.transform.Find("bg_osoto2_zmbalancehand").gameObject.GetComponent<TweenRotation>().enabled = true;

                        bBalancehand = true;
                    }
                    
                    return true;
                }
                break;
            }
        }
        return false;
    }

    /// <summary>
    /// 主に火消しの際使う関数 背景によって出す火を制御
    /// </summary>
    /// <returns>コルーチン</returns>
    private IEnumerator scFireOff()
    {
        // Started by name with StartCoroutine, so the method name must stay exactly "scFireOff".
        AudioManager.instance._Play( "basya" );
        TapNG();
        // Enabling the alpha tween fades the fire. The one-second wait that follows lets the fade
        // play before the fire object is deactivated.
        goBackground.transform.Find("bg_osoto2_fire").gameObject.GetComponent<TweenAlpha>().enabled = true;

        yield return new WaitForSeconds(1.0f);
        
        // Swaps the burning fire for the extinguished one. This is the same pair that setObjOpteBg
        // chooses between through bUseFireToBottle.
        goBackground.transform.Find("bg_osoto2_fire").gameObject.SetActive(false);
        goBackground.transform.Find("tap_bg_osoto2_fireOff").gameObject.SetActive(true);

        yield return new WaitForSeconds(1.0f);

        // The flag and the bottle removal come only after both waits. Until then, a rebuilt
        // background would still show the burning fire.
        bUseFireToBottle = true;
        // 主に進行に支障が無いので一旦ここで削除
        listStrItem.Remove("item_bottle");
        Destroy( GameObject.Find( "item_bottle(Clone)" ) );

        ctrAdvTalk("SE3", -1);
    }

    /// <summary>
    /// 壁掛け時計を制御する関数 ぜんまいの部分をまず外す
    /// </summary>
    /// <returns>コルーチン</returns>
    private IEnumerator scMoveWallClock()
    {
        // Set first, so vir_setBgZmOpt already snaps the hands to their end angles if the zoom is
        // rebuilt during the animation.
        bScMoveWallClock = true;
        AudioManager.instance._Play( "nezi" );
        TapNG();
        bUseSpring = true;
        TweenRotation Twr = goBgZm.transform.Find("bg_osoto2_zmwallclock1").GetComponent<TweenRotation>();
        Twr.enabled = true;
        yield return new WaitForSeconds(0.5f);

        // After the first 0.5 s run with the tween's configured settings, the same tween is reused
        // for a 0.2 s turn from 179.9 to 148.9 degrees on z. ResetToBeginning applies the new
        // start before the tween is re-enabled.
        Twr.duration = 0.2f;
        Twr.from.z = 179.9f;
        Twr.to.z = 148.9f;
        Twr.ResetToBeginning();
        Twr.enabled = true;

        yield return new WaitForSeconds(0.2f);

        // The second hand repeats the pattern, with its short turn ending at 110 degrees.
        // vir_setBgZmOpt restores the final angles of 149 and 110.
        TweenRotation Twr2 = goBgZm.transform.Find("bg_osoto2_zmwallclock2").GetComponent<TweenRotation>();
        Twr2.enabled = true;
        yield return new WaitForSeconds(0.5f);

        Twr2.duration = 0.2f;
        Twr2.from.z = 179.9f;
        Twr2.to.z = 110f;
        Twr2.ResetToBeginning();
        Twr2.enabled = true;
        yield return new WaitForSeconds(0.5f);

        TapNG();
        
        
        ctrAdvTalk("SE3_bg_osoto2_zmwallclock", -1);
        // Sets the overlay sprite depth to 60 once the animation and its closing talk have been
        // started.
        GC_GameManager.goOverRay.GetComponent<UISprite>().depth = 60;
        Twr = null;
        Twr2 = null;
    }
    #endregion ステージ制御

    #region  会話終了後処理

    /// <summary>
    /// 共通テキストでのアイテム取得文
    /// </summary>
    protected override bool vir_ItemTapText(string strTargetName)
    {
        // Records which item was tapped so that later scene builds can consult it. bCloseNonText
        // is set for the listed items. This method returns false on every path.
        if(strTargetName == "item_amethyst")
        {
            // 紫水晶
            bCloseNonText = true;
            bGetItemAmethyst = true;
        }
        else if(strTargetName == "item_firehook")
        {
            // 火掻き棒
            bCloseNonText = true;
            bGetFireFook = true;
        }
        else if(strTargetName == "item_emerald")
        {
            // 紺碧色の碧玉
            bCloseNonText = true;
        }
        else if(strTargetName == "item_string")
        {
            // スプーン
            bGetItemiSpring = true;
            bGetItemEmerald = true;
        }
        else if(strTargetName == "item_bottle")
        {
            // 小瓶
            bCloseNonText = true;
            bGetItemBottle = true;
        }
        else if(strTargetName == "item_birdstone")
        {
            // 鳥の置物
            bCloseNonText = true;
            bGetItembirdstone = true;
        }
        return false;
    }

    /// <summary>
    /// 会話終了後の処理
    /// </summary>
    /// <param name="strCommand">タグ情報</param>
    protected override void vir_EndTalkOption(string strCommand)
    {
        switch(strCommand)
        {
            // Runs when the fire-hook floor talk ends. It opens the floor both in the current zoom
            // and in the background, then sets bUseFireFook so both are rebuilt open later.
            case "SA2_bg_osoto2_zmfloor":
            {
                AudioManager.instance._Play( "doorclose" );
                goBgZm.transform.Find("bg_osoto2_zmfloor3").gameObject.SetActive( true );
                setBackground("bg_osoto2_part1_floor");

                bUseFireFook = true;
                break;
            }
            case "SE2_bg_osoto2_zmwallclock":
            {
                // Wall-clock animation starts here, after the spring-placing talk, not at the
                // moment of the tap.
                StartCoroutine("scMoveWallClock");
                break;
            }
            case "SE2_bg_osoto3_zmglassshelf":
            {
                // Once the talk that follows the solved dial ends, the dial zoom is reset and
                // scLockOpenAfter reopens the shelf zoom in its unlocked state.
                resetBgZm();
                StartCoroutine("scLockOpenAfter");
                break;
            }
            case "SE6":
            {
                // Returns the balance to rest after each gem's talk, so the next gem starts from
                // the same position.
                goBgZm.transform.Find("bg_osoto2_zmbalance_amethyst").gameObject.SetActive(false);
                goBgZm.transform.Find("bg_osoto2_zmbalancehand").gameObject.GetComponent<TweenRotation>().PlayReverse();
                break;
            }
            case "SE8":
            {
                goBgZm.transform.Find("bg_osoto2_zmbalance_rubby").gameObject.SetActive(false);
                goBgZm.transform.Find("bg_osoto2_zmbalancehand").gameObject.GetComponent<TweenRotation>().PlayReverse();
                break;
            }
            case "SE7":
            {
                goBgZm.transform.Find("bg_osoto2_zmbalance_sapphire").gameObject.SetActive(false);
                goBgZm.transform.Find("bg_osoto2_zmbalancehand").gameObject.GetComponent<TweenRotation>().PlayReverse();
                break;
            }
            case "SE9":
            {
                goBgZm.transform.Find("bg_osoto2_zmbalance_emerald").gameObject.SetActive(false);
                goBgZm.transform.Find("bg_osoto2_zmbalancehand").gameObject.GetComponent<TweenRotation>().PlayReverse();
                break;
            }
        }
    }

    /// <summary>
    /// ガラス棚を開けた時のみ開かれたガラス棚を設定
    /// </summary>
    /// <returns>コルーチン</returns>
    private IEnumerator scLockOpenAfter()
    {
        // Guarded by bLockAfterOpen, so the shelf is reopened automatically only once. Later runs
        // end immediately.
        if(bLockAfterOpen)
        {
            yield break;
        }

        // The 0.8 s wait comes after resetBgZm in vir_EndTalkOption and before a new zoom is
        // opened.
        yield return new WaitForSeconds( 0.8f );

        bLockAfterOpen = true;
        setBgZm( "bg_osoto3_zmglassshelf" );

        // setBgZm may leave goBgZm null, and the lock and unlock objects are switched only when a
        // zoom exists.
        if(goBgZm != null)
        {
            goBgZm.transform.Find( "bg_osoto3_zmglassshelf_lock" ).gameObject.SetActive( false );
            goBgZm.transform.Find( "bg_osoto3_zmglassshelf_unlock" ).gameObject.SetActive( true );
        }
    }

    /// <summary>
    /// Reapplies persistent progress whenever a zoom is built, because zoom objects start in their
    /// default state. Each branch needs both the matching zoom name and the flag set by the action
    /// that changed that zoom.
    /// </summary>
    protected override void vir_setBgZmOpt(string strZoomName)
    {
        if(strZoomName == "bg_osoto2_zmfloor" && bUseFireFook)
        {
            goBgZm.transform.Find("bg_osoto2_zmfloor3").gameObject.SetActive( true );
        }
        else if(strZoomName == "bg_osoto3_zmglassshelf" && bGarasuLockOpen)
        {
            goBgZm.transform.Find( "bg_osoto3_zmglassshelf_lock" ).gameObject.SetActive( false );
            goBgZm.transform.Find( "bg_osoto3_zmglassshelf_unlock" ).gameObject.SetActive( true );
        }
        else if(strZoomName == "bg_osoto2_zmdeedbox" && bUseOsotKey)
        {
            goBgZm.transform.Find( "bg_osoto2_zmdeedbox2" ).gameObject.SetActive( true );
            // The gems are re-shown only if they have not been picked up yet. listStrGetItem holds
            // items already obtained.
            if(!listStrGetItem.Contains("item_sapphire"))
            {
                goBgZm.transform.Find( "item_sapphire" ).gameObject.SetActive( true );
            }
            if(!listStrGetItem.Contains("item_rubby"))
            {
                goBgZm.transform.Find( "item_rubby" ).gameObject.SetActive( true );
            }
        }
        else if(strZoomName == "bg_osoto2_zmwallclock" && bScMoveWallClock)
        {
            // Snaps the hands directly to the resting angles of 149 and 110 instead of replaying
            // the tween that scMoveWallClock used.
            goBgZm.transform.Find("bg_osoto2_zmwallclock1").localRotation = Quaternion.Euler(0,0,149);
            goBgZm.transform.Find("bg_osoto2_zmwallclock2").localRotation = Quaternion.Euler(0,0,110);
            setBgZmObj("bg_osoto2_zmwallclock_spring", true);
        }
    }
    #endregion  会話終了後処理

    #region ゲーム側の呼び出し

    /// <summary>
    /// 数字ボタンの処理
    /// </summary>
    /// <param name="strArrArgs">ボタンを判断する文字列</param>
    public void setDaiyaruGarasuNum(string strArrArgs)
    {
        AudioManager.instance._Play( "button" );
        // Only the first character of the argument is read. "4", "3", "2" and "1" select the
        // thousands, hundreds, tens and ones wheels. The argument must be non-empty, and any other
        // first character changes nothing but still plays the sound and runs the check below.
        switch(strArrArgs[0].ToString())
        {
            case "4": /// 1000
            {
                // Each wheel cycles 0–9. Pressing at 9 gives 10, which wraps to 0, and the sprite
                // shows "number_0".
                iDaiyaruCounterFour++;
                if( iDaiyaruCounterFour == 10 )
				{
					iDaiyaruCounterFour = 0;
				}
                goBgZm.transform.Find( "4" ).GetComponent<UISprite>().spriteName = "number_" + iDaiyaruCounterFour.ToString();
                break;
            }
            case "3": /// 100
            {
                iDaiyaruCounterThree++;
                if( iDaiyaruCounterThree == 10 )
				{
					iDaiyaruCounterThree = 0;
				}
                goBgZm.transform.Find( "3" ).GetComponent<UISprite>().spriteName = "number_" + iDaiyaruCounterThree.ToString();
                break;
            }
            case "2": /// 10
            {
                iDaiyaruCounterTwo++;
                if( iDaiyaruCounterTwo == 10 )
				{
					iDaiyaruCounterTwo = 0;
				}
                goBgZm.transform.Find( "2" ).GetComponent<UISprite>().spriteName = "number_" + iDaiyaruCounterTwo.ToString();
                break;
            }
            case "1": ///　1
            {
                iDaiyaruCounterOne++;
                if( iDaiyaruCounterOne == 10 )
				{
					iDaiyaruCounterOne = 0;
				}
                goBgZm.transform.Find( "1" ).GetComponent<UISprite>().spriteName = "number_" + iDaiyaruCounterOne.ToString();
                break;
            }
        }

        // Checked after every press. The lock opens when the wheels read 5, 3, 0 and 2 from
        // thousands to ones. The counters are inherited and shared with setJewelBtn.
        if(iDaiyaruCounterOne == 2 && iDaiyaruCounterTwo == 0 && iDaiyaruCounterThree == 3 && iDaiyaruCounterFour == 5)
        {
            StartCoroutine("scDaiyaruGrasuLockOpen");

            InitDaiyaruCounter();
        }
    }

    /// <summary>
    /// 数値があってたらガラス箪笥ロックを解除
    /// </summary>
    /// <returns>コルーチン</returns>
    private IEnumerator scDaiyaruGrasuLockOpen()
    {
        // bGarasuLockOpen is set before the wait, so a shelf zoom built after this already shows
        // the unlocked door through vir_setBgZmOpt.
        TapNG();
        setEffect( "f" );
        AudioManager.instance._Play( "keyopen" );
        bGarasuLockOpen = true;
        yield return new WaitForSeconds(1.0f);
        ctrAdvTalk("SE2_bg_osoto3_zmglassshelf", -1);
        TapOK();
    }

    /// <summary>
    /// 共通テキストでフラグを制御
    /// </summary>
    /// <param name="strTargetItem">アイテムを直接指定する（AVG関連のみ使用）</param>
    protected override bool vir_ctrlGetItem(string strTargetItem)
    {
        // Both handled items return false, the same as an unmatched name. The key sets the flag
        // that the extinguished-fire tap checks, and "item_list1" resets the current zoom.
        switch(strTargetItem)
        {
            case "item_osotokey":
            {
                bGetItemOsotoKey = true;
                return false;
            }
            case "item_list1":
            {
                resetBgZm();
                return false;
            }
        }
        return false;
    }

    /// <summary>
    /// Jewel-button puzzle that uses the same counters as the dial. Here the counters only count
    /// presses and never wrap, and no sprite is updated.
    /// </summary>
    public void setJewelBtn(string strArrArgs)
    {
        AudioManager.instance._Play( "button" );
        switch(strArrArgs[0].ToString())
        {
            case "4":
            {
                // The first character of the argument selects which counter is incremented, as in
                // setDaiyaruGarasuNum.
                iDaiyaruCounterFour++;
                break;
            }
            case "3":
            {
                iDaiyaruCounterThree++;
                break;
            }
            case "2":
            {
                iDaiyaruCounterTwo++;
                break;
            }
            case "1":
            {
                iDaiyaruCounterOne++;
                break;
            }
        }

        // Opens only on exact counts. Starting from zero, that means button "1" pressed three
        // times, "2" five times, "3" four times and "4" once. An extra press skips past the target
        // because nothing wraps. Earlier dial presses also count, since the counters are shared.
        if (iDaiyaruCounterOne == 3 && iDaiyaruCounterTwo == 5 && iDaiyaruCounterThree == 4 && iDaiyaruCounterFour == 1)
        {
            AudioManager.instance._Play( "keyopen" );
            StartCoroutine("scJewelBtn");
            InitDaiyaruCounter();
        }
    }

    private IEnumerator scJewelBtn()
    {
        // Taps are blocked with TapNG before the 1 s wait. No TapOK call follows in this
        // coroutine.
        TapNG();
        yield return new WaitForSeconds(1.0f);

        // Replaces the second picture with the third and reveals "item_list1". vir_ctrlGetItem
        // handles that item when text grants it.
        goBgZm.transform.Find( "bg_osoto2_zmpic2" ).gameObject.SetActive( false );
        goBgZm.transform.Find( "bg_osoto2_zmpic3" ).gameObject.SetActive( true );
        goBgZm.transform.Find( "item_list1" ).gameObject.SetActive( true );
        ctrAdvTalk("SE2_bg_osoto2_zmpic2", -1);
    }

    #endregion ゲーム側の呼び出し    
}
