/*
 * Runs one puzzle stage whose three background views are linked by arrow buttons: bg_couple1 sits
 * in the middle, bg_couple2 is to its right and bg_couple3 to its left. The StageBase overrides
 * react to view changes, zooms, taps, talk endings and item pickups, and all of them read and
 * write the same flag fields, so puzzle progress carries over between views and zooms. In the
 * bg_couple3 zooms there are four gimmicks. A five-dial drawer lock yields the valve. The valve's
 * rotation sequence stops the running water. A coaster box with four slots opens when the right
 * coasters are placed. The drain gives the echo photo once the water is off and rubber gloves are
 * used. Once bWaterStop or bPhotoGet is set, the view setup hides the water, the sound objects and
 * the standing characters.
 */
using System.Linq;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MyBtnLib;


/// <summary>
/// Stg_4_9
/// </summary>
public class Stg_4_9 : StageBase {
  //FLAG
  private bool bFirstMoveCouple1 = false;
  private bool bFirstMoveTalkCouple2 = false;
  private bool bOpenCloth = false;
  /// <summary>
  /// Set when the valve item is used on tap_valve; every later open of the valve zoom re-shows the
  /// valve and its controls from this flag.
  /// </summary>
  private bool bSetValve = false;
  private bool bFirstRyusuiTalk = false;
  private bool bZmValveFirstTalk = false;
  /// <summary>
  /// Set when the drain is searched with rubber gloves after the water stops; from then on the
  /// water objects and several tap areas stay hidden in every view.
  /// </summary>
  private bool bPhotoGet = false;
  /// <summary>
  /// Set the moment the dial lock matches; it blocks further dial taps, and it makes the drawer
  /// zoom show the solved state.
  /// </summary>
  private bool bOpenSinkHikidashi = false;
  //ValveGame
  private int iValveCorrectNo = 0;
  /// <summary>
  /// Count of valve presses in the current attempt; it moves in step with iValveCorrectNo, and both
  /// are reset to 0 whenever the valve zoom opens or a wrong direction is pressed.
  /// </summary>
  private int iValveMoveNo = 0;
  //Bath
  private bool bWaterStop = false;
  //Valve
  private GameObject goValve = null;
  /// <summary>
  /// Tween on the valve object, fetched when the valve zoom opens; moveTween reuses it for every
  /// quarter-step turn.
  /// </summary>
  private TweenRotation twrValve = null;
  //Hole
  private bool bHoleBoxOpen = false;
  /// <summary>
  /// Number of wine or golf coasters currently in slots 1 and 2; the box opens when this and
  /// iWomanHoleAddNo both reach 2.
  /// </summary>
  private int iManHoleAddNo = 0;
  /// <summary>
  /// Number of star or heart coasters currently in slots 3 and 4.
  /// </summary>
  private int iWomanHoleAddNo = 0;
  //Hikidashi
  private string strViewChangeBgName1 = "bg_couple1";
  private string strViewChangeBgName2 = "bg_couple2";
  private string strViewChangeBgName3 = "bg_couple3";
  //CouplePhoto
  private int[] iKeyAry = { 1, 1, 1, 1, 1 };
  /// <summary>
  /// Target combination; the lock opens only when iKeyAry equals this in order.
  /// </summary>
  private int[] iKeyCorrectAry = { 1, 2, 3, 4, 5 };
  /// <summary>
  /// Each iNowKeyNo_n mirrors iKeyAry[n-1] and is the counter that dial n's tap handler increments.
  /// </summary>
  private int iNowKeyNo_1 = 1;
  private int iNowKeyNo_2 = 1;
  private int iNowKeyNo_3 = 1;
  private int iNowKeyNo_4 = 1;
  private int iNowKeyNo_5 = 1;
  /// <summary>
  /// Sprite name suffixes for dial values 1 to 5, indexed by value minus one.
  /// </summary>
  private string[] strKigoName = { "yu", "ru", "sa", "na", "i" };
  //バルブ回す値
  private float fRightRotateAdd = -45f; private float fLeftRotateAdd = 45f;

  //穴ボックスデータ
  private string strSetHole1 = string.Empty; private string strSetHole2 = string.Empty;
  /// <summary>
  /// Item name held by each coaster slot, or empty; initZmHoleBox uses these to rebuild the slots
  /// when the zoom reopens.
  /// </summary>
  private string strSetHole3 = string.Empty; private string strSetHole4 = string.Empty;
  //絵
  private Texture2D tx2dPrettynotebook = null;
  private Texture2D tx2dPrettynotebook2 = null;
  private Texture2D tx2dSimplenotebook = null;
  private Texture2D tx2dSimplenotebook2 = null;
  //エコー写真
  private bool bPhoto = false;

  /// <summary>
  /// Initialization
  /// </summary>
  protected override void vir_Start() {
    // The arrow buttons are bound here once; each click goes through changeViewObj, which reaches
    // vir_setBgObj with "right" or "left".
    SetupChangeViewBtn();
    bMoveInPossible = true;
  }

  /// <summary>
  /// Registers the sound effects played by name in this class: "kati" for installing the valve and
  /// "basa" for the curtain and cushion.
  /// </summary>
  protected override void vir_setAudio() {
    AudioManager.instance._SetData_SE("kati", 1.0f, false, false);
    AudioManager.instance._SetData_SE("basa", 1.0f, false, false);
    AudioManager.instance._SetData_SE("pera", 1.0f, false, false);
  }
  /// <summary>
  /// 背景オブジェ設定
  /// </summary>
  protected override void setObjOpteBg(string strTargetBg) {
    // Called with the name of the view being shown; each case switches that view's objects on or
    // off from the current flags, so the same code handles first visits and returns.
    switch (strTargetBg) {
      case "bg_couple1":
        setBgObj("bg_couple1_mizu", !bPhotoGet);
        setBgObj("bg_couple1_light", true);
        setBgObj("tap_bg_couple1_balcony", true);
        setBgObj("bg_couple1_i", !bPhotoGet);
        setBgObj("tap_bg_couple1_floor", !bPhotoGet);
        setBgObj("tap_bg_couple1_curtain", !bPhotoGet);
        // The running-water sound object follows bWaterStop.
        setBgObj("se_dobobo", !bWaterStop);
        setBackground("item_catpicture");
        setBackground("item_starcoaster");
        setBackground("item_heartcoaster");
        // Character 31 stands in this view only after the SA1 talk has ended and only while the
        // water still runs; once it stops, bCharaStandBg is cleared instead.
        if(bFirstMoveCouple1){
          if(!bWaterStop){
            setStandCharaAllConfig("31","bg_couple1");
          }else{
            bCharaStandBg = false;
          }
        }
        // Stops the "dobobobo" clip each time this view is set up.
        AudioManager.instance._Stop("dobobobo");
        break;
      case "bg_couple2":
        setBgObj("bg_couple2_mizu", !bPhotoGet);
        // After the photo is taken, the wine object is turned off explicitly, since only
        // bg_couple2_zmwine2 follows the flag below.
        if (bPhotoGet) {
          setBgObj("bg_couple2_zmwine", false);
        }
        setBgObj("bg_couple2_tapCloth", !bPhotoGet);
        setBgObj("tap_bg_couple2_jigsawpuzzle", true);
        setBgObj("bg_couple2_tapCushion", true);
        // After the photo, the cushion stays visible but its collider is disabled, so
        // chkSpecialAction no longer toggles the object under it.
        if(bPhotoGet){
          ((BoxCollider)goBackground.transform.Find("bg_couple2_tapCushion").gameObject.GetComponent<BoxCollider>()).enabled = false;
        }
        setBgObj("bg_couple2_zmwine2",!bPhotoGet);
        setBackground("item_golfcoaster");
        setBackground("item_Anniversarycard");
        setBgObj("se_dobobo", !bWaterStop);
        // The first visit while the water runs plays SA5; vir_EndTalkOption then sets
        // bFirstMoveTalkCouple2 and stands character 29, and the else branch restores that stand
        // on later visits.
        if (!bFirstMoveTalkCouple2) {
          if (!bWaterStop) {
            StartCoroutine(scMoveAndTalk("SA5"));
          }
        }else{
          if(!bWaterStop){
            setStandCharaAllConfig("29","bg_couple2");
          }else{
            bCharaStandBg = false;
          }
        }
        break;
      case "bg_couple3":
        setBackground("item_winecoaster");
        // The tap area on the running water is hidden once the water is stopped; vir_NextTalk can
        // also hide it during a talk.
        setBgObj("tap_bg_couple3_ryuusui",!bWaterStop);
        setBgObj("bg_couple3_bathtub", true);
        setBgObj("bg_couple3_kagamimoji", true);
        setBgObj("bg_couple3_mizu", !bPhotoGet);
        setBgObj("bg_couple3_zmvalve", true);
        setBgObj("bg_couple3_zmhaisuiguthi", true);
        setBgObj("bg_couple3_zmsenmendai", true);
        setBgObj("bg_couple3_zmhikidashi", true);
        setBgObj("tap_bg_couple3_bathWater", !bPhotoGet);
        break;
    }
  }

  /// <summary>
  /// ViewChangeのBtn制御 / ViewChange's Button control
  /// </summary>
  private void SetupChangeViewBtn() {
    UIEventListener.Get(GC_GameManager.goSearchMenu.transform.Find("allow/right").gameObject).onClick = (GameObject sender) => {
      changeViewObj("right");
    };
    UIEventListener.Get(GC_GameManager.goSearchMenu.transform.Find("allow/left").gameObject).onClick = (GameObject sender) => {
      changeViewObj("left");
    };
  }

  /// <summary>
  /// 視点移動背景設定 / View moving background settings
  /// </summary>
  protected override void vir_setBgObj(string strRightOrLeft) {
    // Instantiated backgrounds carry a "(Clone)" suffix, which is stripped so the name matches the
    // view-name fields.
    string strNowBgName = goBackground.name.Replace("(Clone)", string.Empty);

    // Moves: from view 1, right leads to view 2 and left to view 3. Only left from view 2 and only
    // right from view 3 lead back to view 1. Any other direction does nothing.
    if (strNowBgName == strViewChangeBgName1) {
      if (strRightOrLeft == "right") {
        setBg(strViewChangeBgName2);
      } else if (strRightOrLeft == "left") {
        setBg(strViewChangeBgName3);
      }
    } else if (strNowBgName == strViewChangeBgName2) {
      if (strRightOrLeft == "left") {
        setBg(strViewChangeBgName1);
      }
    } else if (strNowBgName == strViewChangeBgName3) {
      if (strRightOrLeft == "right") {
        setBg(strViewChangeBgName1);
      }
    }
  }

  /// <summary>
  /// 背景表示後処理
  /// </summary>
  protected override void vir_MoveViewAfter() {
    // Shows only the arrows that vir_setBgObj can act on: both in view 1, left only in view 2,
    // right only in view 3.
    string strNowBgName = goBackground.name.Replace("(Clone)", string.Empty);

    if (strNowBgName == strViewChangeBgName2) {
      GC_GameManager.goSearchMenu.transform.Find("allow/left").gameObject.SetActive(true);
      GC_GameManager.goSearchMenu.transform.Find("allow/right").gameObject.SetActive(false);
    } else if (strNowBgName == strViewChangeBgName3) {
      GC_GameManager.goSearchMenu.transform.Find("allow/right").gameObject.SetActive(true);
      GC_GameManager.goSearchMenu.transform.Find("allow/left").gameObject.SetActive(false);
    } else if (strNowBgName == strViewChangeBgName1) {
      GC_GameManager.goSearchMenu.transform.Find("allow/right").gameObject.SetActive(true);
      GC_GameManager.goSearchMenu.transform.Find("allow/left").gameObject.SetActive(true);
    }
  }



  /// <summary>
  /// 特殊条件成立時の追加オブジェ処理
  /// </summary>

  protected override bool chkSpecialAction(string strTarget) {
    // Handles taps on named scene objects. Every listed target returns true, even when the needed
    // item isn't selected, and any other target falls through to false.
    switch (strTarget) {
      case "bg_couple2_tapCloth":
        AudioManager.instance._Play("button");
        // The cloth toggles the visibility of the object under it, so a second tap covers it
        // again.
        GameObject goBg_couple2_na = goBackground.transform.Find("bg_couple2_na").gameObject;
        goBg_couple2_na.SetActive(!goBg_couple2_na.activeInHierarchy);
        return true;
      case "bg_couple3_tapHaisui":
        // Needs both bWaterStop and the gloves selected. The gloves are consumed, the cover in the
        // drain zoom is removed and bPhotoGet is set. Water still running gives a different line
        // from an empty tap after the water is off.
        if (bWaterStop && strSelectItemName == "item_rubbergloves(Clone)") {
          bPhotoGet = true;
          listStrItem.Remove("item_rubbergloves");
          Destroy(GameObject.Find("item_rubbergloves(Clone)"));
          GC_GameManager.bItemSelect = false;
          goBgZm.transform.Find("bg_Img/cover").gameObject.SetActive(false);
          ctrAdvTalk("SA2_bg_couple3_haisuiguthi", -1);
        } else if(bWaterStop){
          ctrAdvTalk("SA2_bg_couple3_tapHaisuikou",-1);
        } else {
          ctrAdvTalk("SE_bg_couple3_tapHaisuikou", -1);
        }
        return true;
      case "tap_bg_couple1_curtain":
        AudioManager.instance._Play("basa");
        GameObject goBg_curtain = goBackground.transform.Find("bg_couple1_sa").gameObject;
        goBg_curtain.SetActive(!goBg_curtain.activeInHierarchy);
        return true;
      case "bg_couple2_tapCushion":
        AudioManager.instance._Play("basa");
        GameObject goBg_yu = goBackground.transform.Find("bg_couple2_yu").gameObject;
        goBg_yu.SetActive(!goBg_yu.activeInHierarchy);
        return true;
      case "bg_zmWineImg":
        AudioManager.instance._Play("button");
        GameObject goWine_Change = goBgZm.transform.Find("wine_Change").gameObject;
        goWine_Change.SetActive(!goWine_Change.activeInHierarchy);
        return true;
      case "tap_valve":
        // Installing the valve uses up item_valve and clears the selection, then shows the valve
        // and its Right/Left controls in the open zoom.
        if (strSelectItemName == "item_valve(Clone)") {
          AudioManager.instance._Play("kati");
          bSetValve = true;
          listStrItem.Remove("item_valve");
          Destroy(GameObject.Find("item_valve(Clone)"));
          GC_GameManager.bItemSelect = false;
          goBgZm.transform.Find("bg_Img/valve").gameObject.SetActive(true);
          goBgZm.transform.Find("bg_Img/CtrlValve").gameObject.SetActive(true);
          return true;
        } else {
          return true;
        }
      case "tap_bg_couple3_bathWater":
        // Using the anniversary card on the bath water consumes the card and plays its talk; any
        // other tap is absorbed.
        if (strSelectItemName == "item_Anniversarycard(Clone)") {
          AudioManager.instance._Play("button");
          listStrItem.Remove("item_Anniversarycard");
          Destroy(GameObject.Find("item_Anniversarycard(Clone)"));
          GC_GameManager.bItemSelect = false;
          ctrAdvTalk("SA_item_anniversarycard", -1);
          return true;
        } else {
          return true;
        }
      case "tap_bg_couple3_ryuusui":
        // The first tap on the running water always plays the intro talk even if the card is
        // selected; the card is accepted only on later taps.
        if (!bFirstRyusuiTalk) {
          bFirstRyusuiTalk = true;
          ctrAdvTalk("SA_tap_bg_couple3_ryuusui", -1);
          return true;
        }else if(strSelectItemName == "item_Anniversarycard(Clone)"){
          AudioManager.instance._Play("button");
          listStrItem.Remove("item_Anniversarycard");
          Destroy(GameObject.Find("item_Anniversarycard(Clone)"));
          ctrAdvTalk("SA_item_anniversarycard", -1);
          return true;
        }else {
          return true;
        }
    }
    return false;
  }

  /// <summary>
  /// ズーム背景オブジェ設定
  /// </summary>
  protected override void vir_setBgZmOpt(string strZoomName) {
    Debug.Log("strZoomName: " + strZoomName);
    // Called with the zoom's name when a zoom view opens; each case rebuilds that zoom's objects
    // from the stage flags.
    switch (strZoomName) {
      case "bg_couple3_zmvalve":
        goValve = goBgZm.transform.Find("bg_Img/valve").gameObject;
        twrValve = goValve.GetComponent<TweenRotation>();
        // Reopening the valve zoom always restarts the rotation sequence from its first step.
        iValveCorrectNo = 0;
        iValveMoveNo = 0;
        if (bSetValve) {
          goValve.SetActive(true);
          goBgZm.transform.Find("bg_Img/CtrlValve").gameObject.SetActive(true);
        }
        // While the water runs, the water image is shown, and the intro talk plays only on the
        // first open. After the water is stopped, the tap area, the controls and the water are all
        // hidden.
        if (!bWaterStop) {
          if (!bZmValveFirstTalk) {
            bZmValveFirstTalk = true;
            ctrAdvTalk("SA_tap_bg_couple3_zmvalve", -1);
          }
          goBgZm.transform.Find("bg_Img/water").gameObject.SetActive(true);
        } else {
          goBgZm.transform.Find("bg_Img/tap_valve").gameObject.SetActive(false);
          goBgZm.transform.Find("bg_Img/CtrlValve").gameObject.SetActive(false);
          goBgZm.transform.Find("bg_Img/water").gameObject.SetActive(false);
        }
        break;
      case "bg_couple3_zmhikidashi":
        // A solved drawer shows the solved dial sprites and enables Tap_Open, which toggles the
        // open image through openZmHikidashi_sink.
        if (bOpenSinkHikidashi) {
          goBgZm.transform.Find("bg_Img/No/1").gameObject.GetComponent<UISprite>().spriteName = "bg_couple3_zmhikidashi_yu";
          goBgZm.transform.Find("bg_Img/No/2").gameObject.GetComponent<UISprite>().spriteName = "bg_couple3_zmhikidashi_ru";
          goBgZm.transform.Find("bg_Img/No/3").gameObject.GetComponent<UISprite>().spriteName = "bg_couple3_zmhikidashi_sa";
          goBgZm.transform.Find("bg_Img/No/4").gameObject.GetComponent<UISprite>().spriteName = "bg_couple3_zmhikidashi_na";
          goBgZm.transform.Find("bg_Img/No/5").gameObject.GetComponent<UISprite>().spriteName = "bg_couple3_zmhikidashi_i";
          goBgZm.transform.Find("Tap_Open").gameObject.SetActive(true);
        } else {
          // An unsolved drawer restarts from 4,5,1,3,2 on every open. Taps needed to reach
          // 1,2,3,4,5 with wrap-around: dial 1 two (4→5→1), dial 2 two (5→1→2), dial 3 two, dial 4
          // one, dial 5 three.
          iKeyAry = new int[] { 4, 5, 1, 3, 2 };
          iNowKeyNo_1 = 4;
          iNowKeyNo_2 = 5;
          iNowKeyNo_3 = 1;
          iNowKeyNo_4 = 3;
          iNowKeyNo_5 = 2;
        }
        break;
      case "bg_couple3_zmsenmendai":
        initZmHoleBox();
        break;
      case "bg_couple3_zmhaisuiguthi":
        // After the photo is taken, the drain zoom opens in its plain state, without the photo
        // item or the tap area.
        if (bPhotoGet) {
          goBgZm.transform.Find("bg_Img_Normal").gameObject.SetActive(true);
          goBgZm.transform.Find("item_echophoto").gameObject.SetActive(false);
          goBgZm.transform.Find("bg_Img").gameObject.SetActive(false);
          goBgZm.transform.Find("bg_couple3_tapHaisui").gameObject.SetActive(false);
        }
        break;
    }
  }

  //------------------------------
  // Btn制御
  //------------------------------
  private void openZmHikidashi_sink(int iNo) {
    // Tap_Open alternates its own argument: 1 shows the open image and rebinds the button to 2,
    // and 2 hides it and rebinds to 1.
    AudioManager.instance._Play("button");
    GameObject goHikidashi = goBgZm.transform.Find("Tap_Open").gameObject;
    switch (iNo) {
      case 1:
        goBgZm.transform.Find("bg_Img_correct").gameObject.SetActive(true);
        BtnMethod.SetBtnFunction(ref goHikidashi, "openZmHikidashi_sink", 2, 0f);
        break;
      case 2:
        goBgZm.transform.Find("bg_Img_correct").gameObject.SetActive(false);
        BtnMethod.SetBtnFunction(ref goHikidashi, "openZmHikidashi_sink", 1, 0f);
        break;
    }
  }

  #region セリフ終了時の処理
  /// <summary>
  /// Runs when a talk with the given command ends; it is how the SA1 and SA5 talks lead to standing
  /// characters and lock the search menu.
  /// </summary>
  protected override void vir_EndTalkOption(string mCommand) {
    switch (mCommand) {
      case "SA1":
        if (!bFirstMoveCouple1) {
          bFirstMoveCouple1 = true;
          bSearchMenuLock = true;
          setStandCharaAllConfig("31", "bg_couple1");
        }
        break;
      case "SA5":
        // The stand is set only while the water runs, matching the check in setObjOpteBg.
        if (!bWaterStop) {
          bFirstMoveTalkCouple2 = true;
          bSearchMenuLock = true;
          setStandCharaAllConfig("29", "bg_couple2");
        }
        break;
    }
  }
  #endregion
  #region 会話 分岐処理
  /// <summary>
  /// 仲間との会話分岐メニューの作成
  /// </summary>
  protected override void vir_makeTalkMenu(string strTargetChara) {
    // Only views 1 and 2 build a talk menu, each from its own text set; view 3 builds none.
    if(strNowBg == "bg_couple1"){
      splitTalkMenuText(15);
    }else if(strNowBg == "bg_couple2"){
      splitTalkMenuText(16);
    }
  }

  /// <summary>
  /// 選択時の処理
  /// </summary>
  protected override void vir_SelectTalkMenu(string mNextCommond) {
    // Talk1 updates character 31's flag string with value 1, and Talk2 updates character 29's with
    // value 2.
    if (mNextCommond == "Talk1") {
      strToruTalkFlg = setStatusChage(strToruTalkFlg, 1);
    } else if (mNextCommond == "Talk2") {
      strKyokoTalkFlg = setStatusChage(strKyokoTalkFlg, 2);
    }
  }

  /// <summary>
  ///  仲間とのメニュー会話のチェック
  /// </summary>
  protected override bool vir_chkComment(string strTargetChara) {
    switch (strTargetChara) {
      case "29":
        //Kyoko
        if (strKyokoTalkFlg.Where(c => c == '1').Count() == 1) {
          return true;
        } else {
          return false;
        }
      case "31":
        //Toru
        if (strToruTalkFlg.Where(c => c == '1').Count() == 1) {
          return true;
        } else {
          return false;
        }
      default:
        return false;
    }
  }
  #endregion
  #region ギミック処理
  /// <summary>
  /// 流し台　引き出し鍵ボックス
  /// </summary>
  private void openSinkHikidashiCtrl(string[] strAry) {
    // Once solved, dial taps are ignored so the solved combination can't be disturbed.
    if (bOpenSinkHikidashi) {
      return;
    }
    AudioManager.instance._Play("button");
    // strAry[0] is the dial number "1" to "5" and picks both the sprite object and the counter;
    // the second element written back by SetBtnFunction is not read here.
    GameObject goBG_keyBox = goBgZm.transform.Find("bg_Img/No/" + strAry[0]).gameObject;
    switch (strAry[0]) {
      case "1":
        // Values cycle 1→2→3→4→5→1. The button is rebound with the new value and the sprite is
        // swapped to match.
        iNowKeyNo_1++;
        if (iNowKeyNo_1 > 5) {
          iNowKeyNo_1 = 1;
        }
        iKeyAry[0] = iNowKeyNo_1;
        BtnMethod.SetBtnFunction(ref goBG_keyBox, "openSinkHikidashiCtrl", new string[] { strAry[0], iNowKeyNo_1.ToString() });
        changeKeySpriteName(iNowKeyNo_1, goBG_keyBox);
        break;
      case "2":
        iNowKeyNo_2++;
        if (iNowKeyNo_2 > 5) {
          iNowKeyNo_2 = 1;
        }
        iKeyAry[1] = iNowKeyNo_2;
        BtnMethod.SetBtnFunction(ref goBG_keyBox, "openSinkHikidashiCtrl", new string[] { strAry[0], iNowKeyNo_2.ToString() });
        changeKeySpriteName(iNowKeyNo_2, goBG_keyBox);
        break;
      case "3":
        iNowKeyNo_3++;
        if (iNowKeyNo_3 > 5) {
          iNowKeyNo_3 = 1;
        }
        iKeyAry[2] = iNowKeyNo_3;
        BtnMethod.SetBtnFunction(ref goBG_keyBox, "openSinkHikidashiCtrl", new string[] { strAry[0], iNowKeyNo_3.ToString() });
        changeKeySpriteName(iNowKeyNo_3, goBG_keyBox);
        break;
      case "4":
        iNowKeyNo_4++;
        if (iNowKeyNo_4 > 5) {
          iNowKeyNo_4 = 1;
        }
        iKeyAry[3] = iNowKeyNo_4;
        BtnMethod.SetBtnFunction(ref goBG_keyBox, "openSinkHikidashiCtrl", new string[] { strAry[0], iNowKeyNo_4.ToString() });
        changeKeySpriteName(iNowKeyNo_4, goBG_keyBox);
        break;
      case "5":
        iNowKeyNo_5++;
        if (iNowKeyNo_5 > 5) {
          iNowKeyNo_5 = 1;
        }
        iKeyAry[4] = iNowKeyNo_5;
        BtnMethod.SetBtnFunction(ref goBG_keyBox, "openSinkHikidashiCtrl", new string[] { strAry[0], iNowKeyNo_5.ToString() });
        changeKeySpriteName(iNowKeyNo_5, goBG_keyBox);
        break;
    }
    // The check runs after every tap, so the lock opens on the tap that completes the combination.
    bool bReturn = iKeyAry.SequenceEqual<int>(iKeyCorrectAry);
    if (bReturn) {
      // The flag is set before the delay so that taps during the 0.8 s wait are already blocked.
      bOpenSinkHikidashi = true;
      StartCoroutine(sc_openHikidashi());
    }

  }

  private IEnumerator sc_openHikidashi() {
    // After a short pause the dials are hidden, and the open drawer with the valve and notebook
    // items is revealed.
    yield return new WaitForSeconds(0.8f);
    AudioManager.instance._Play("keyopen");
    setEffect("f");
    ctrAdvTalk("SA2_tap_bg_couple3_zmhikidashi", -1);
    goBgZm.transform.Find("bg_Img/No").gameObject.SetActive(false);
    goBgZm.transform.Find("bg_Img_correct").gameObject.SetActive(true);
    goBgZm.transform.Find("item_valve").gameObject.SetActive(true);
    goBgZm.transform.Find("item_simplenotebook").gameObject.SetActive(true);
  }

  private void changeKeySpriteName(int iKeyNo, GameObject goObj) {
    // Dial value 1..5 maps to strKigoName[0..4]; a value outside that range would index past the
    // array.
    goObj.GetComponent<UISprite>().spriteName = "bg_couple3_zmhikidashi_" + strKigoName[iKeyNo - 1];
  }

  /// <summary>
  /// バルブ制御
  /// </summary>
  private void valveCtrl(string[] sInputNoAry) {
    // The valve turns visually on every press, and only the step counters decide success.
    AudioManager.instance._Play("button");
    moveTween(sInputNoAry[0]);
    switch (sInputNoAry[0]) {
      case "Right":
        // The accepted order is Right, Right, Left, Right, Left. Trace: 0→1, 1→2, Left at 2→3,
        // Right at 3→4, Left at 4→5. A wrong direction at any step resets to 0 and does not count
        // as a new first press, so Right pressed at step 2 leaves both counters at 0.
        switch (iValveCorrectNo) {
          case 0: iValveMoveNo++; if (iValveMoveNo == 1) { iValveCorrectNo = 1; } break;
          case 1: iValveMoveNo++; if (iValveMoveNo == 2) { iValveCorrectNo = 2; } break;
          case 3: iValveMoveNo++; if (iValveMoveNo == 4) { iValveCorrectNo = 4; } break;
          default: iValveCorrectNo = 0; iValveMoveNo = 0; break;
        }
        break;
      case "Left":
        switch (iValveCorrectNo) {
          case 2: iValveMoveNo++; if (iValveMoveNo == 3) { iValveCorrectNo = 3; } break;
          case 4: iValveMoveNo++; if (iValveMoveNo == 5) { iValveCorrectNo = 5; } break;
          default: iValveCorrectNo = 0; iValveMoveNo = 0; break;
        }
        break;
    }

    // The fifth correct press starts the success coroutine once.
    if (iValveCorrectNo == 5) {
      StartCoroutine(sc_CorrectValve());
    }
  }

  private IEnumerator sc_CorrectValve() {
    // Waits one second, the length of the control lockout, before stopping the water and hiding
    // the controls.
    yield return new WaitForSeconds(1f);
    AudioManager.instance._Play("keyopen");
    setEffect("f");
    // This flag drives the water sound, the standing characters and the drain behaviour in the
    // other views.
    bWaterStop = true;
    goBgZm.transform.Find("bg_Img/CtrlValve").gameObject.SetActive(false);
    goBgZm.transform.Find("bg_Img/water").gameObject.SetActive(false);
    ctrAdvTalk("SA2_bg_couple3_zmvalve", -1);
  }

  private IEnumerator sc_valveNowCtrl() {
    // Greys out and disables both direction buttons for one second so that a turn can't be started
    // while the previous tween is playing.
    touchOff("bg_Img/CtrlValve/Right", true);
    touchOff("bg_Img/CtrlValve/Left", true);
    yield return new WaitForSeconds(1f);
    touchOff("bg_Img/CtrlValve/Right", false);
    touchOff("bg_Img/CtrlValve/Left", false);
  }

  private void touchOff(string strObjPass, bool bOff = true) {
    // bOff true dims the button to grey and disables its collider; false restores full white and
    // re-enables it.
    bool bOffTrue = true;
    if (!bOff) {
      goBgZm.transform.Find(strObjPass).gameObject.GetComponent<UISprite>().color = new Color32(255, 255, 255, 255);
      goBgZm.transform.Find(strObjPass).gameObject.GetComponent<BoxCollider>().enabled = true;
    } else if (bOff == bOffTrue) {
      goBgZm.transform.Find(strObjPass).gameObject.GetComponent<UISprite>().color = new Color32(70, 70, 70, 255);
      goBgZm.transform.Find(strObjPass).gameObject.GetComponent<BoxCollider>().enabled = false;
    }
  }

  /// <summary>
  /// バルブ回転（Right/Left）
  /// </summary>
  private void moveTween(string sPos) {
    // The valve only turns when its object is active, so presses before the valve is installed do
    // nothing visible.
    if (goValve.activeSelf) {
      StartCoroutine(sc_valveNowCtrl());
      // Each turn starts from the current angle, so turns accumulate. For example, at z 315 a
      // Right press tweens from 315 to 270, and a Left press from 315 to 360.
      float fStartValveTrans = goValve.transform.localEulerAngles.z;
      twrValve.ResetToBeginning();
      twrValve.from.z = fStartValveTrans;
      switch (sPos) {
        case "Right":
          twrValve.to.z = twrValve.from.z + fRightRotateAdd;
          break;
        case "Left":
          twrValve.to.z = twrValve.from.z + fLeftRotateAdd;
          break;
      }
      twrValve.PlayForward();
    }
  }

  /// <summary>
  /// 穴ボックスギミック制御
  /// </summary>
  private void holeBoxCtrl(string[] strAry) {
    // Once the box is open, slot taps are ignored and placed coasters can't be taken back.
    if (bHoleBoxOpen) {
      return;
    }
    switch (strAry[0]) {
      case "1":
      case "2":
        GameObject goCouple1 = goBgZm.transform.Find(strAry[0]).gameObject;
        // strAry[1] is "0" for an empty slot, and otherwise names the coaster bound to it; tapping
        // a filled slot returns the coaster to the player.
        if (strAry[1] != "0") {
          if (strAry[1] =="item_golfcoaster" || strAry[1] =="item_winecoaster") {
            // Only wine and golf coasters count for slots 1 and 2, so only removing one of them
            // lowers the count.
            iManHoleAddNo--;
          }
          // The slot object is renamed to the coaster's item name for the ctrlGetItemZmBg call,
          // and its slot number is restored right after.
          goCouple1.name = strAry[1];
          bCloseNonText = true;
          ctrlGetItemZmBg(strAry[1]);
          goCouple1.name = strAry[0];
          goCouple1.SetActive(true);
          if (strAry[0] == "1") {
            strSetHole1 = string.Empty;
          }
          if (strAry[0] == "2") {
            strSetHole2 = string.Empty;
          }
          BtnMethod.SetBtnFunction(ref goCouple1, "holeBoxCtrl", new string[] { strAry[0], "0" });
          goBgZm.transform.Find(strAry[0] + "/coaster").gameObject.SetActive(false);
        } else {
          string strItemName = strSelectItemName.Replace("(Clone)", string.Empty);
          // Any of the four coasters can go in any slot, but only the matching pair raises the
          // count. A star coaster in slot 1 fills the slot without counting.
          if (strItemName == "item_winecoaster" || strItemName == "item_starcoaster" || strItemName == "item_golfcoaster" || strItemName == "item_heartcoaster") {
            AudioManager.instance._Play("button");
            listStrItem.Remove(strItemName);
            Destroy(GameObject.Find(strItemName + "(Clone)"));
            GC_GameManager.bItemSelect = false;
            // The selection is cleared so that the next slot tap doesn't place the same coaster
            // again.
            strSelectItemName = string.Empty;
            BtnMethod.SetBtnFunction(ref goCouple1, "holeBoxCtrl", new string[] { strAry[0], strItemName });
            goBgZm.transform.Find(strAry[0] + "/coaster").gameObject.SetActive(true);
            goBgZm.transform.Find(strAry[0] + "/coaster").gameObject.GetComponent<UISprite>().spriteName = "bg_couple3_zmsenmendai_" + strItemName;
            if (strAry[0] == "1") {
              strSetHole1 = strItemName;
            }
            if (strAry[0] == "2") {
              strSetHole2 = strItemName;
            }
            if (strItemName =="item_winecoaster" || strItemName =="item_golfcoaster") {
              iManHoleAddNo++;
            }
          } else if(!bHoleBoxOpen){
            // A tap on an empty slot without a coaster selected gives a hint line.
            ctrAdvTalk("SE_tap_bg_couple3_zmsenmendai",-1);
          }
        }
        break;
      case "3":
      case "4":
        GameObject goCouple2 = goBgZm.transform.Find(strAry[0]).gameObject;
        if (strAry[1] != "0") {
          if (strAry[1] == "item_starcoaster" || strAry[1] == "item_heartcoaster") {
            iWomanHoleAddNo--;
          }
          goCouple2.name = strAry[1];
          bCloseNonText = true;
          ctrlGetItemZmBg(strAry[1]);
          goCouple2.name = strAry[0];
          goCouple2.SetActive(true);
          if (strAry[0] == "3") {
            strSetHole3 = string.Empty;
          }
          if (strAry[0] == "4") {
            strSetHole4 = string.Empty;
          }
          BtnMethod.SetBtnFunction(ref goCouple2, "holeBoxCtrl", new string[] { strAry[0], "0" });
          goBgZm.transform.Find(strAry[0] + "/coaster").gameObject.SetActive(false);
        } else {
          string strItemName = strSelectItemName.Replace("(Clone)", string.Empty);
          if (strItemName == "item_winecoaster" || strItemName == "item_starcoaster" || strItemName == "item_golfcoaster" || strItemName == "item_heartcoaster") {
            AudioManager.instance._Play("button");
            listStrItem.Remove(strItemName);
            Destroy(GameObject.Find(strItemName + "(Clone)"));
            GC_GameManager.bItemSelect = false;
            strSelectItemName = string.Empty;
            BtnMethod.SetBtnFunction(ref goCouple2, "holeBoxCtrl", new string[] { strAry[0], strItemName });
            goBgZm.transform.Find(strAry[0] + "/coaster").gameObject.SetActive(true);
            goBgZm.transform.Find(strAry[0] + "/coaster").gameObject.GetComponent<UISprite>().spriteName = "bg_couple3_zmsenmendai_" + strItemName;
            if (strAry[0] == "3") {
              strSetHole3 = strItemName;
            }
            if (strAry[0] == "4") {
              strSetHole4 = strItemName;
            }
            if (strItemName == "item_starcoaster" || strItemName == "item_heartcoaster") {
              iWomanHoleAddNo++;
            }
          } else if (!bHoleBoxOpen) {
            ctrAdvTalk("SE_tap_bg_couple3_zmsenmendai", -1);
          }
        }
        break;
    }
    // Checked after every slot tap. Example: golf and wine in slots 1 and 2 give 2, star and heart
    // in slots 3 and 4 give 2, and the box opens.
    if (iManHoleAddNo == 2 && iWomanHoleAddNo == 2) {
      AudioManager.instance._Play("keyopen");
      setEffect("f");
      bHoleBoxOpen = true;
      goBgZm.transform.Find("bg_Img_correct").gameObject.SetActive(true);
      ctrAdvTalk("SA2_tap_bg_couple3_zmsenmendai",-1);
    }
  }

  /// <summary>
  /// 穴ボックスの初期化
  /// </summary>
  private void initZmHoleBox() {
    // Restores the coaster sprites and the button bindings from the saved slot names when the zoom
    // reopens; the counters are fields and are not recomputed here.
    string[] strHoleAry = new string[] { strSetHole1, strSetHole2, strSetHole3, strSetHole4 };
    for (int i = 0; i < strHoleAry.Length; i++) {
      if (strHoleAry[i] != string.Empty) {
        GameObject goBgCh = goBgZm.transform.Find((i + 1).ToString()).gameObject;
        BtnMethod.SetBtnFunction(ref goBgCh, "holeBoxCtrl", new string[] { (i + 1).ToString(), strHoleAry[i] });
        goBgZm.transform.Find((i + 1).ToString() + "/coaster").gameObject.SetActive(true);
        goBgZm.transform.Find((i + 1).ToString() + "/coaster").gameObject.GetComponent<UISprite>().spriteName = "bg_couple3_zmsenmendai_" + strHoleAry[i];
      }
    }

    if (bHoleBoxOpen) {
      goBgZm.transform.Find("bg_Img_correct").gameObject.SetActive(true);
    }
  }
  #endregion

  /// <summary>
  /// アイテム取得時の処理
  /// </summary>

  protected override void setItemGousei() {
    // No item use is handled while a talk is running or an item pickup is in progress.
    if (bTalkingFlg) {
      return;
    }
    if (bCtrlGetItem) {
      return;
    }
    // This local variable shadows the inherited selected-item name; it is read from the item
    // panel's texture name and so has no "(Clone)" suffix.
    string strSelectItemName = GC_GameManager.goItemBack.transform.Find("Texture").gameObject.GetComponent<UITexture>().mainTexture.name.ToString();
    if (strSelectItemName == "item_echophoto") {
      // The echo photo can be used only when no character is standing in the view.
      if (GameObject.Find("UIPanel_Game/BottomObj/CharacterPosition").gameObject.activeInHierarchy) {
        return;
      } else {
        listStrItem.Remove("item_echophoto");
        Destroy(GameObject.Find("item_echophoto(Clone)"));
        GC_GameManager.bItemSelect = false;
        bSearchMenuLock = true;
        ctrAdvTalk("SE_item_echophoto", -1);
      }
    } else {
      return;
    }
  }

  protected override bool vir_ctrlGetItem(string strItemName) {
    // Sets per-item display flags before the pickup and returns false for every item name.
    if (strItemName == "item_Anniversarycard2") {
      bCloseNonText = true;
      return false;
    } else if (strItemName == "item_echophoto") {
      // Picking up the echo photo sets bPhoto, which makes destroyZmItemOpt change the drain zoom
      // after the pickup.
      bPhoto = true;
      bCloseNonText = true;
      bNonDeleteItemBgZm = true;
      return false;
    } else if (strItemName == "item_echophoto2") {
      bNonDeleteItemBgZm = true;
      return false;
    } else if (strItemName == "item_wristband") {
      bNonDeleteItemBgZm = true;
      return false;
    }
    return false;
  }

  protected override void destroyZmItemOpt() {
    // Runs only once per photo pickup, because bPhoto is cleared. It hides the drain tap area,
    // shows the plain image, starts the fade tween and hides the bathroom water.
    if (bPhoto) {
      goBgZm.transform.Find("bg_couple3_tapHaisui").gameObject.SetActive(false);
      goBgZm.transform.Find("bg_Img_Normal").gameObject.SetActive(true);
      goBgZm.transform.Find("bg_Img").gameObject.GetComponent<TweenAlpha>().enabled = true;
      setBgObj("bg_couple3_mizu", false);
      bPhoto = false;
    }
  }

  #region LimitedStage

  protected override void vir_NextTalk(string strText) {
    // Hides the running-water tap area in the middle of a talk when that talk reaches the
    // CustomizeFunc00 step.
    switch (strText) {
      case "CustomizeFunc00":
        setBgObj("tap_bg_couple3_ryuusui",false);
        break;
    }
  }

  #endregion

}
