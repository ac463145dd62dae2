/*
 * Runs a stage spread over three gambler rooms and the kitchen. Start-up wires the arrow buttons,
 * registers move targets and adds items carried over from earlier stages through PPManager flags.
 * Taps go through chkSpecialAction: true means the stage handled the tap, and false leaves it to
 * default handling. Items are combined in setItemGousei. Three puzzles are stored in fields: a
 * five-dial lock that turns note 1 into note 2, a nine-panel toggle grid that opens a case holding
 * the ballpen, and a tile pick that opens the mahjong table and reveals the letter. Once money,
 * ballpen, letter and notification are all obtained, the end of a related talk moves on.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class Stg_2_8 : StageBase {
	// ************************************************************
	//
	// 変数定義領域
	//
	// ************************************************************
    /// <summary>
    /// "item_magnetを持つかどうか"
    /// パターン制御
    /// </summary>
    private bool bitemGetMagnet = false;

    /// <summary>
    /// "item_10coinの初回タップ"
    /// パターン制御
    /// </summary>
	private bool bItemGet10Coin = false;

	/// <summary>
	/// "bg_gambler2_zmfishbowlの初回タップ"
	/// パターン制御
	/// </summary>
	private bool bTapFirstFishBowl = false;

	private bool bCigerFire = false;

	private bool bGetMatch = false;

	private bool bUseKey = false;

	private bool bTemprateUse = false;

	private bool bFirstWoodBoxGimmik = false;

	private bool bSecondWoodBoxGimmik = false;
    
    /// <summary>
    /// "gambler2_zmmahjongを開くかどうか"
    /// パターン制御
    /// </summary>
    private bool bMahjangTap = false;
	
	/// <summary>
	/// "bg_gambler1_zmsecretbox1の画像表示"
	/// パターン制御
	/// </summary>
	private bool bSecretbox1 = false;
	
    /// <summary>
    /// 初めてのダイヤル配置用フラグ
    /// パターン制御
    /// </summary>
    private bool bFirstInitDaiyaru = false;
    
    private GameObject goGimmikObj;

    /// <summary>
    /// ９マスギミックをクリアしたかどうか
    /// パターン制御
    /// </summary>
    private bool bNineCaseGimik = false;
    
    /// <summary>
    /// 麻雀部屋が開いてるかどうか
    /// パターン制御
    /// </summary>
    private bool bOpenTaku = false;

    // ************************************************************
	//
	// ９マスギミック関連
	//
	// ************************************************************
	/// <summary>
	/// ０：パネル未表示
	/// １：パネル表示
	/// </summary>
	private string strNineCaseGimikAns = "000000000";
	// ************************************************************
	//
	// 麻雀パズル関連
	//
	// ************************************************************
	/// <summary>
	/// 元パネル配色情報にアクセスする際の空間
	/// </summary>
	private string strBeforeSelectHai = string.Empty;

	/// <summary>
	/// 先パネル配色情報にアクセスする際の空間
	/// </summary>
	private string strNowSelectHai = string.Empty;

    protected override void vir_Start () {
		SetupChangeViewBtn();
		setMovePossible();
		setStgBetweenItem();
	}

	/// <summary>
	/// Registers the sound effects for opening the case ("katan"), toggling grid panels ("kati")
	/// and "kacha".
	/// </summary>
	protected override void vir_setAudio() {
		AudioManager.instance._SetData_SE("katan", 1.0f, false, false);
		AudioManager.instance._SetData_SE("kati", 1.0f, false, false);
		AudioManager.instance._SetData_SE("kacha", 1.0f, false, false);
	}

	private void setStgBetweenItem() {
		// A flag of 1 means the item was carried over from an earlier stage. Stg_2_6 resets
		// "item_string" to 0 at its start.
		if (PPManager.instance.GetInt("item_string",0) == 1) {
			listStrItem.Add("item_string");
		}

		// Note 2 is checked first, so when both flags are 1 only note 2 is added. Note 1 is added
		// only when note 2's flag is not 1.
		if (PPManager.instance.GetInt("item_gamblenote2",0) == 1) {
			listStrItem.Add("item_gamblenote2");
		} else if (PPManager.instance.GetInt("item_gamblenote1",0) == 1) {
			listStrItem.Add("item_gamblenote1");
		}
	}

	private void setMovePossible() {
		listStrMovePossiblePlace.Add("button_floor_bg_kitchen");
		// Builds the entry from the current background name. For example, if strNowBg is
		// "bg_gambler1", the entry is "button_floor_bg_gambler1".
		listStrMovePossiblePlace.Add("button_floor_" + strNowBg);
	}

	/// <summary>
	/// Branches are tested in order and the first match decides. A target whose branch does not
	/// return true ends at the final return false.
	/// </summary>
	protected override bool chkSpecialAction(string strTarget) {
		if (strTarget == "bg_gambler1_zmsecretbox2") {
			return true;
		} else if (strTarget == "bg_gambler3_zmninecase_open") {
			return true;
		} else if (strTarget == "item_notification" && !listStrGetItem.Contains("item_notification")) {
			ctrAdvTalk("SA_bg_gambler1_zmnotification");
			return true;
		} else if (strTarget == "bg_gambler3_zmninecase" && (bNineCaseGimik == true)) {
            AudioManager.instance._Play("katan");
            goBgZm.transform.Find("bg_gambler3_zmninecase_open").gameObject.SetActive(true);
			if (!listStrGetItem.Contains("item_ballpen")) {
				goBgZm.transform.Find("item_ballpen").gameObject.SetActive(true);
			}
            return true;
        } else if (strTarget == "bg_gambler3_zmdicecup") {
            return true;
        } else if (strTarget == "bg_gambler1_woodbox2") {
			return true;
		} else if (strTarget == "bg_gambler1_zmsecretbox1") {
			// Selected item names carry Unity's "(Clone)" suffix because they name instantiated
			// objects. Using the copper key removes it from the inventory and sets bSecretbox1, so
			// later taps reopen the box without the key. A tap without the key before that returns
			// false.
			if (strSelectItemName == "item_copperkey(Clone)") {
				bSecretbox1 = true;
				listStrItem.Remove("item_copperkey");
				goBgZm.transform.Find("bg_gambler1_zmsecretbox2").gameObject.SetActive(true);
				bNonDeleteItemBgZm = true; 
				ctrAdvTalk("SA2_bg_gambler1_zmsecretbox");
				return true;
			} else if (bSecretbox1) {
				goBgZm.transform.Find("bg_gambler1_zmsecretbox2").gameObject.SetActive(true);
				return true;
			}
		} else if (strTarget == "bg_gambler2_zmfishbowl") {
			// Once the copper key is obtained, the fishbowl always gives "SE3". Otherwise a
			// selected string-magnet gives "SE2". A plain first tap returns false and later plain
			// taps give "SA2".
			if (listStrGetItem.Contains("item_copperkey")) {
				ctrAdvTalk("SE3_bg_gambler2_zmfishbowl");
				return true;
			} else {
				if (strSelectItemName == "item_stringmagnet(Clone)") {
					ctrAdvTalk("SE2_bg_gambler2_zmfishbowl1");
					return true;
				} else {
					if (!bTapFirstFishBowl) {
						bTapFirstFishBowl = true;
						return false;
					} else {
						ctrAdvTalk("SA2_bg_gambler2_zmfishbowl");
						return true;
					}
				}
			}
		} else if (strTarget == "item_string" && PPManager.instance.GetInt("item_string",0) == 0) {
			bDeleteItemBg = true;
			ctrAdvTalk("SA2_item_string");
			listStrGetItemSave.Add("item_string");
			return true;
		} else if (strTarget == "item_playingcard1") {
			ctrAdvTalk("SA2_item_playingcard1");
			goBackground.transform.Find("item_playingcard1").gameObject.SetActive(false);
			return true;
		} else if (strTarget == "bg_gambler2_zmmahjong") {
            if (bMahjangTap == true)
            {
                return true;
            }
            else
            {
                bMahjangTap = true;
                return false;
            }
		}
		return false;
	}

    protected override void setObjOpteBg(string strTargetBg) {
		switch (strTargetBg) {
		case "bg_gambler1":
			setBgObj("bg_gambler1_zmashtray", true);
			setBgObj("bg_gambler1_woodbox2", true);
			// The wood box is shown with its collider disabled, so it is visible but cannot be hit
			// by taps.
			goBackground.transform.Find("bg_gambler1_woodbox2").gameObject.GetComponent<BoxCollider>().enabled = false;
			setBgObj("bg_gambler1_zmgamblerpic", true);
			setBgObj("bg_gambler1_zmsecretbox1", true);

			// item
			setBackground("item_gamblememo");
			setBackground("item_10coin");
			goBackground.transform.Find("item_notification").gameObject.SetActive(true);
			break;
		case "bg_gambler2":
			setBgObj("bg_gambler2_zmpoisonbook", true);
			setBgObj("bg_gambler2_zmfishbowl", true);
			setBgObj("bg_gambler2_geralumincase", true);
			setBgObj("bg_gambler2_zmmahjong", true);
			// item
			setBackground("item_playingcard1");
			break;
		case "bg_gambler3":
			setBgObj("bg_gambler3_people", true);
			setBgObj("bg_gambler3_zmhorseracing", true);
			setBgObj("bg_gambler3_zmtoolput", true);
			setBgObj("bg_gambler3_zmdicecup", true);
			setBgObj("bg_gambler3_zmninecase", true);
			
			// Note 1 is placed in the room only if it was not carried over from an earlier stage.
			if (PPManager.instance.GetInt("item_gamblenote1",0) == 0) {
				setBackground("item_gamblenote1");
			}
			break;
        case "bg_kitchen":
            if (PlayerPrefs.GetInt("item_string") == 0) {
                setBackground("item_string");
            }
            setBgObj("bg_kitchen_ruri", true);
            break;
        default:
            break;
		}
	}

	/// <summary>
	/// Returns true only on the first tap of the 10 coin, after starting "SA5". Every other case
	/// returns false. Tapping the magnet sets bitemGetMagnet, which stops the dice cup zoom from
	/// showing it again.
	/// </summary>
	protected override bool vir_ItemTapText(string strTargetName) {
		if (strTargetName == "item_gamblememo") {
			bCloseNonText = true;
		} else if (strTargetName == "item_magnet") {
            bitemGetMagnet = true;
            bCloseNonText = true;
        } else if (strTargetName == "item_10coin") {
			if (!bItemGet10Coin) {
				bItemGet10Coin = true;
				ctrAdvTalk("SA5");
				return true;
			}
        }
		return false;
	}

	/// <summary>
	/// 左右の矢印ボタンで表示を切り替える
	/// </summary>
	private void SetupChangeViewBtn() {
		// Assigning onClick replaces any handler already on the arrow. Running this twice leaves
		// one handler per arrow.
		UIEventListener.Get(GC_GameManager.goSearchMenu.transform.Find("allow/right").gameObject).onClick = delegate(GameObject sender){
			changeViewObj("right");
		};

		UIEventListener.Get(GC_GameManager.goSearchMenu.transform.Find("allow/left").gameObject).onClick = delegate(GameObject sender){
			changeViewObj("left");
		};
	}

	/// <summary>
	/// bg背景をが変わったときの指定背景の切り替え
	/// </summary>
	/// <param name="strRightOrLeft"></param>
	protected override void vir_setBgObj(string strRightOrLeft) {
		// "(Clone)" is stripped because the background is an instantiated object. The rooms run
		// gambler3, gambler1, gambler2 from left to right. A direction with no room beyond it is
		// ignored.
		switch (goBackground.name.Replace("(Clone)", string.Empty)) {
		case "bg_gambler1":
			if (strRightOrLeft == "right") { 
				setBg("bg_gambler2");
			} else if (strRightOrLeft == "left") { 
				setBg("bg_gambler3");
			}
			break;
		case "bg_gambler2":
			if (strRightOrLeft == "left") { 
				setBg("bg_gambler1");
			}
			break;
		case "bg_gambler3":
			if (strRightOrLeft == "right") { 
				setBg("bg_gambler1");
			}
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Hides the arrow that points past either end room and shows both arrows in the middle room,
	/// matching the moves allowed in vir_setBgObj.
	/// </summary>
	protected override void vir_MoveViewAfter() {
		switch (goBackground.name.Replace("(Clone)", string.Empty)) {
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
		}
	}

	protected override void vir_setBgZmOpt(string strZoomName) {
		if (strZoomName == "bg_gambler2_zmgeralumincase1") {
			goBgZm.transform.Find("bg_gambler2_zmgeralumincase2").gameObject.SetActive(true);
			return;
		} else if (strZoomName == "bg_gambler3_zmdicecup" && !bitemGetMagnet) {
            goBgZm.transform.Find("item_magnet").gameObject.SetActive(true);
            return;
        } else if (strZoomName == "bg_gambler3_zmninecase") {
			// The grid answer is cleared on every zoom, so a half-entered pattern is lost. A
			// solved grid is redrawn lit instead.
			strNineCaseGimikAns = "000000000";
			if (bNineCaseGimik == true) {
				setMakeAfterNineCase();
			}
			return;
			} else if (strZoomName == "bg_gambler2_zmmahjong") {
				// Once the table is open, the zoom shows it open, hides the "sya" tile and shows
				// the letter until it is collected.
				if (bOpenTaku == true) {
					goBgZm.transform.Find("bg_gambler2_zmmahjong_open").gameObject.SetActive(true);
					goBgZm.transform.Find("sya").gameObject.SetActive(false); 
					if (!listStrGetItem.Contains("item_borrowedletter")) {
						goBgZm.transform.Find("item_borrowedletter").gameObject.SetActive(true);
					} 
				}
				return;
			}
	}

	protected override void setItemGousei() {
		// Combining is skipped while a talk is running or an item is being received.
		if (bTalkingFlg) {
			return;
		} else if (bCtrlGetItem) {
			return;
		}
		
		// strInv1 is the name of the texture in the item back slot, without "(Clone)".
		// strSelectItemName is the second selected object; an empty value means the first item is
		// used alone.
		string strInv1 = GC_GameManager.goItemBack.transform.Find("Texture").gameObject.GetComponent<UITexture>().mainTexture.name.ToString();
		if (strInv1 == "item_gamblenote1" && strSelectItemName == string.Empty) {
			resetBgZm ();
			setLockGimmik();
			return;
		} else if (strInv1 == "item_magnet" && strSelectItemName == "item_string(Clone)" || strInv1 == "item_string" && strSelectItemName == "item_magnet(Clone)") {
			AudioManager.instance._Play("get");
			listStrItem.Remove ("item_magnet");
			listStrItem.Remove ("item_string");
			resetBgZm ();
			ctrlGetItem("item_stringmagnet");
			bCloseNonText = true;
			return;
		} else if (strInv1 == "item_playingcard1" && strSelectItemName == string.Empty) {	// item_playingcard2
			AudioManager.instance._Play("get");
			listStrItem.Remove("item_playingcard1");
			resetBgZm ();
			ctrlGetItem("item_playingcard2");
			bCloseNonText = true;
			return;
		} else if (strInv1 == "item_playingcard2" && strSelectItemName == string.Empty) {	// item_scratch1
			AudioManager.instance._Play("get");
			listStrItem.Remove("item_playingcard2");
			resetBgZm ();
			ctrlGetItem("item_scratch1");
			return;
		} else if (strInv1 == "item_scratch1" && strSelectItemName == "item_10coin(Clone)" || strInv1 == "item_10coin" && strSelectItemName == "item_scratch1(Clone)") {
			AudioManager.instance._Play("get");
			listStrItem.Remove("item_scratch1");
			listStrItem.Remove("item_10coin");
			resetBgZm ();
			ctrlGetItem("item_scratch2");
			return;
		} else if(strInv1 == "item_gamblememo" && strSelectItemName == "item_ballpen(Clone)" || strInv1 == "item_ballpen" && strSelectItemName == "item_gamblememo(Clone)"){ 	//  item_ballpen
            AudioManager.instance._Play("get");
            listStrItem.Remove("item_gamblememo");
            resetBgZm();
            ctrlGetItem("item_gamblememo1");
            return;
        }
	}

	private void InitDaiyaruCounterColor() {
		// All five dials start at 1, so the first turn of any dial shows sprite 2.
		iDaiyaruCounterFive = 1;
		iDaiyaruCounterFour = 1;
		iDaiyaruCounterThree = 1;
		iDaiyaruCounterTwo = 1;
		iDaiyaruCounterOne = 1;
		
	}

	/// <summary>
	/// ダイヤルを回すやつ
	/// </summary>
	/// <param name="strArrArgs"></param>
	public void setDaiyaruColor(string strArrArgs) {
		if (!bFirstInitDaiyaru) {
			InitDaiyaruCounterColor ();
			bFirstInitDaiyaru = true;
		}
		AudioManager.instance._Play("button");
		switch (strArrArgs[0].ToString()) {
		case "5":
			if (iDaiyaruCounterFive == 0) { 
				iDaiyaruCounterFive = 1;
			}
			iDaiyaruCounterFive++;
			if (iDaiyaruCounterFive == 6) {
				iDaiyaruCounterFive = 1;
			}
			goBgZm.transform.Find("5").GetComponent<UISprite>().spriteName = "bg_gambler3_zmnotedial" + iDaiyaruCounterFive.ToString();
			break;
		case "4":
			if (iDaiyaruCounterFour == 0) { 
				iDaiyaruCounterFour = 1;
			}
			iDaiyaruCounterFour++;
			if (iDaiyaruCounterFour == 6) {
				iDaiyaruCounterFour = 1;
			}
			goBgZm.transform.Find("4").GetComponent<UISprite>().spriteName = "bg_gambler3_zmnotedial" + iDaiyaruCounterFour.ToString();
			break;
		case "3":
			if (iDaiyaruCounterThree == 0) { 
				iDaiyaruCounterThree = 1;
			}
			iDaiyaruCounterThree++;
			if (iDaiyaruCounterThree == 6) {
				iDaiyaruCounterThree = 1;
			}
			goBgZm.transform.Find("3").GetComponent<UISprite>().spriteName = "bg_gambler3_zmnotedial" + iDaiyaruCounterThree.ToString();
			break;
		case "2":
			if (iDaiyaruCounterTwo == 0) { 
				iDaiyaruCounterTwo = 1;
			}
			iDaiyaruCounterTwo++;
			if (iDaiyaruCounterTwo == 6) {
				iDaiyaruCounterTwo = 1;
			}
			goBgZm.transform.Find("2").GetComponent<UISprite>().spriteName = "bg_gambler3_zmnotedial" + iDaiyaruCounterTwo.ToString();
			break;
		case "1":
			if (iDaiyaruCounterOne == 0) { 
				iDaiyaruCounterOne = 1;
			}
			iDaiyaruCounterOne++;
			if (iDaiyaruCounterOne == 6) {
				iDaiyaruCounterOne = 1;
			}
			goBgZm.transform.Find("1").GetComponent<UISprite>().spriteName = "bg_gambler3_zmnotedial" + iDaiyaruCounterOne.ToString();
			break;
		}
		
		// The lock opens at dial 1 = 5, dial 2 = 4, dial 3 = 3, dial 4 = 2 and dial 5 = 1. From
		// the starting 1s, that takes 4, 3, 2, 1 and 0 turns. The coroutine is started by name, so
		// renaming it breaks the call.
		if (iDaiyaruCounterOne == 5 && iDaiyaruCounterTwo == 4 && iDaiyaruCounterThree == 3 && iDaiyaruCounterFour == 2 && iDaiyaruCounterFive == 1) {
			StartCoroutine("scDaiyaruLockOpen");
		}
	}

	private IEnumerator scDaiyaruLockOpen() {
		// Taps are blocked during the one-second wait and allowed again at the end. Note 1 is then
		// swapped for note 2, and both are recorded in their save lists.
		TapNG ();

		AudioManager.instance._Play("keyopen");
		setEffect("f");
		yield return new WaitForSeconds(1.0f);
		resetBgZm("SoundOn");
		listStrItem.Remove("item_gamblenote1");
        ctrlGetItem("item_gamblenote2");
		bCloseNonText = true;
		listStrNonGetItemSave.Add("item_gamblenote2");
		listStrGetItemSave.Add("item_gamblenote1");
		TapOK ();
	}
	
	private void setLockGimmik() {
		// The current zoom items are cleared before goBgZm is replaced, by ref, with the dial
		// view.
		destroyZmItem ();
		setMiddleObj("ZoomBg/bg_neko_zmcolordial", ref goBgZm);
		GC_GameManager.goOverRay.SetActive (true);
	}

	/// <summary>
	/// iTargetNum runs from 1 to 9. It selects the child named by that number and the character at
	/// iTargetNum - 1. For example, tapping 3 on "000000000" shows 3/img and gives "001000000".
	/// Taps are ignored once the grid is solved.
	/// </summary>
	private void ctrlninecasegimik(int iTargetNum) {
		if (bNineCaseGimik != true) {
			AudioManager.instance._Play("kati");
			if (strNineCaseGimikAns.Substring(iTargetNum - 1, 1) == "1") {
				goBgZm.transform.Find(iTargetNum.ToString() + "/img").gameObject.SetActive(false);
				strNineCaseGimikAns = setStatusChage(strNineCaseGimikAns, iTargetNum, "0");
			} else if (strNineCaseGimikAns.Substring(iTargetNum - 1, 1) == "0") {
				goBgZm.transform.Find(iTargetNum.ToString() + "/img").gameObject.SetActive(true);
				strNineCaseGimikAns = setStatusChage(strNineCaseGimikAns, iTargetNum, "1");
			}
			chkNineCaseGimik();
		}
		return;
	}
	
	private void chkNineCaseGimik() {
		// The solution lights panels 1, 3, 4, 8 and 9, the same panels setMakeAfterNineCase shows.
		if (strNineCaseGimikAns == "101100011") {
			StartCoroutine("scNineCaseGimik");
			return;
		}
	}
	
	/// <summary>
    /// チェック時のギミックアクション
    /// </summary>
    private IEnumerator scNineCaseGimik() {
		TapNG();
        bNineCaseGimik = true;
		setEffect("f");
		AudioManager.instance._Play("keyopen");
		yield return new WaitForSeconds(1.0f);
		goBgZm.transform.Find("bg_gambler3_zmninecase_open").gameObject.SetActive(true);
		goBgZm.transform.Find("item_ballpen").gameObject.SetActive(true);
		TapOK();
		yield break;
	}

	private void selectHai(string strTarget) {
		// Selection is ignored before the first mahjong tap and after the table has opened.
		if (bMahjangTap == false) {
			return;
		}
		if (bOpenTaku == true) {
			return;
		}

		strNowSelectHai = strTarget;

		// Only a different earlier tile loses its highlight. Selecting the same tile again keeps
		// it lit, and the "select" object is shown for confirming.
		if (strBeforeSelectHai != string.Empty && strTarget != strBeforeSelectHai) {
			goBgZm.transform.Find(strBeforeSelectHai + "/on").gameObject.SetActive(false);
		}

		goBgZm.transform.Find(strTarget + "/on").gameObject.SetActive(true);
		strBeforeSelectHai = strTarget;
		goBgZm.transform.Find("select").gameObject.SetActive(true);
	}

	/// <summary>
	/// ギミックオブジェクト消去時に実行
	/// </summary>
	protected override  void resetBgZmOpt() {
		strBeforeSelectHai = string.Empty;
		strNowSelectHai = string.Empty;
	}
	
	/// <summary>
	/// Depends on selectHai having stored strNowSelectHai. Only "sya" opens the table; any other
	/// tile plays "SE3". The selection is cleared in both cases.
	/// </summary>
	private void chkTrueHai() {
		AudioManager.instance._Play("button");
		goBgZm.transform.Find(strNowSelectHai + "/on").gameObject.SetActive(false);
		goBgZm.transform.Find("select").gameObject.SetActive(false);

		if (strNowSelectHai == "sya") {
			bOpenTaku = true;
			goBgZm.transform.Find("sya").gameObject.SetActive(false);
			StartCoroutine("scOpenMarjanTaku");
		} else {
			ctrAdvTalk("SE3_bg_gambler2_zmmahjong");
		}

		strBeforeSelectHai = string.Empty;
		strNowSelectHai = string.Empty;
	}

	private IEnumerator scOpenMarjanTaku() {
		TapNG();

		yield return new WaitForSeconds(1.0f);
		ctrAdvTalk("SA3_bg_gambler2_zmmahjong");
	}

	/// <summary>
	/// chk
	/// </summary>
	private bool chkNextStg() {
		if (listStrGetItem.Contains("item_money") &&
			listStrGetItem.Contains("item_ballpen") &&
			listStrGetItem.Contains("item_borrowedletter") &&
			listStrGetItem.Contains("item_notification")) {
			bSearchMenuLock = true;
			StartCoroutine("scNextStgTalk");
			return true;
		}
		return false;
	}

	/// <summary>
	/// Each talk tied to one of the four final items rechecks the set, so whichever item comes last
	/// moves the stage on.
	/// </summary>
	protected override void vir_EndTalkOption(string mCommand) {
		switch (mCommand) {
		case "SE_item_money":
		case "SE_item_notification":
		case "SE_item_ballpen":
		case "SA_item_borrowedletter":
			chkNextStg();
			break;
		}
	}

	/// <summary>
	/// アイテム入手処理
	/// </summary>
	/// <param name="strItemName"></param>
	/// <returns></returns>
	protected override bool vir_ctrlGetItem (string strItemName) {
		// Receiving the copper key takes the string-magnet out of the inventory. The method always
		// returns false.
		if (strItemName == "item_copperkey") {
			listStrItem.Remove("item_stringmagnet");
		}

		return false;
	}

	private IEnumerator scNextStgTalk() {
		yield return new WaitForSeconds(0.5f);
		ctrAdvTalk("SA3");
	}

	private void setMakeAfterNineCase() {
		goBgZm.transform.Find("1/img").gameObject.SetActive(true);
		goBgZm.transform.Find("3/img").gameObject.SetActive(true);
		goBgZm.transform.Find("4/img").gameObject.SetActive(true);
		goBgZm.transform.Find("8/img").gameObject.SetActive(true);
		goBgZm.transform.Find("9/img").gameObject.SetActive(true);
	}

	protected override void vir_NextTalk (string strNextCommand) {
		switch (strNextCommand) {
		case "aita":
			// The "aita" talk step shows the open table and the letter without checking whether
			// the letter was already collected.
			goBgZm.transform.Find("bg_gambler2_zmmahjong_open").gameObject.SetActive(true);
				goBgZm.transform.Find("item_borrowedletter").gameObject.SetActive(true);
			break;
		}
	}
}
