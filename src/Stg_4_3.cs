/*
 * Runs one point-and-click stage with three linked views. It wires the left and right arrows
 * between the views and rebuilds each view's props from saved flags whenever that view is shown.
 * Taps routed through chkSpecialAction and the button callbacks drive a chain of puzzles: a
 * three-dial box reveals the seed, five drawer switches reveal the suitcase key, and the opened
 * suitcase leads to a six-slot key puzzle. Separately, the planted seed, the glass2 item and the
 * lamp together make the flower bloom. Progress lives in the boolean and counter fields, which
 * vir_setBgZmOpt reads back so each zoom reopens in its solved or reset state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

using MyBtnLib;


public class Stg_4_3 : StageBase
{
	//★新しく作った変数たち★
	#region ===Using_Param===
	
	//チェンジビュー背景名前
	string strViewChangeBgName1 = "bg_couple1";
	string strViewChangeBgName2 = "bg_couple2";
	string strViewChangeBgName3 = "bg_couple3";
	
	
	/// <summary>
	/// Starts true and is cleared the first time the six-slot key view opens, so its intro talk
	/// plays only once.
	/// </summary>
	bool bFirstInKeyTalk = true;
	
	//花の種用番号
	int[] iKeyAry = {3,2,1,4,6,5};
	int[] iKeyCorrectAry = {1,2,3,4,5,6};

	/// <summary>
	/// Per-slot counters that start at the matching iKeyAry entries and must stay in step with
	/// them. Each tap increments a counter and copies it into the array, and tap_zmKey2 redraws the
	/// buttons from the array.
	/// </summary>
	int iNowKeyNo_1 = 3;
	int iNowKeyNo_2 = 2;
	int iNowKeyNo_3 = 1;
	int iNowKeyNo_4 = 4;
	int iNowKeyNo_5 = 6;
	int iNowKeyNo_6 = 5;
	
	//小箱番号
	int iS_BoxNo1 = 1;
	int iS_BoxNo2 = 1;
	int iS_BoxNo3 = 1;
	
	/// <summary>
	/// Set when the glass item is used on the sink.
	/// </summary>
	bool bChangeGlass = false;
	
	//芽生え具合
	int iTapPlantNo = 0;
	/// <summary>
	/// Plant stages in order: the seed is planted, then watered, then it blooms. Blooming needs
	/// both bWaterOn and bLightOn.
	/// </summary>
	bool bWaterOn = false;
	bool bflowerseedOn = false;
	bool bFlowerOn = false;
	
	//スーツケース開いた
	bool bOpenSuitcase = false;
	
	//ブック読んだ
	bool bBookTalkDone = false;
	
	/// <summary>
	/// Set when the seed item is handled in chkSpecialAction, just before its talk starts.
	/// </summary>
	bool bSeedTalkNow = false;

	bool bOpenSuitcaseKeyIn = false;
	
	//引き出し用
	bool bA_1 = true;
	bool bA_2 = true;
	bool bA_3 = true;
	bool bA_4 = true;
	bool bA_5 = true;
	
	//他ゲーム一致してるか
	int iTmpNum = 0;
	/// <summary>
	/// Becomes true once the key slots match. After that, openSuitcaseKeyInCtrl returns before the
	/// check that sets it, so it stays true.
	/// </summary>
	bool isEqual;
	//ライトオン
	bool bLightOn;
	//ライトオン台詞
	bool bLightOnFirstTalk = false;
	//ズームからきたライトオンか
	bool bFromZmLightOn = false;
	
	/// <summary>
	/// Silences the button sound while lightSwichCtrl is replayed from the zoom setup.
	/// </summary>
	bool bSeON = false;
	
	//小箱
	bool bNo1_Correct = false;
	/// <summary>
	/// Each dial flag is recomputed on every tap of its dial, so turning a dial past the right
	/// digit clears its flag again.
	/// </summary>
	bool bNo2_Correct = false;
	bool bNo3_Correct = false;
	
	//小箱を開けた
	bool bOpenSmallBox = false;
	
	//切り替え用gameObject
	GameObject goTmp;
	
	//引き出し開いた
	bool bOpenHikidashi = false;
	#endregion
	
	
	
	//初期化処理
	protected override void vir_Start( )
	{
		//画面変更用
		SetupChangeViewBtn();
		bMoveInPossible = true;
		
		vir_setAudio();
	}

	//-------オリジナル：Start時の処理を上書き-------
	#region Start
	protected override void vir_setAudio()
	{
		// Registers two SE clips by name so they can be played through AudioManager later;
		// hikidashiCtrl plays "hikidashi".
		AudioManager.instance._SetData("hikidashi" , enumSoundType.SE, false, 1.0f);
		AudioManager.instance._SetData("tana" , enumSoundType.SE, false, 1.0f);
	}
	#endregion

	#region 背景関係を操作
	protected override void setObjOpteBg(string strTargetBg)
	{
		// Adds the tappable props of the background being built. The flower and light props of
		// bg_couple1 are added only if their flags are already set, so leaving that view and
		// coming back keeps the grown flower and the lit lamp.
		switch(strTargetBg)
		{
		case "bg_couple1":
			
			setBgObj("bg_couple1_zmsuitcase", true);
			setBgObj("tap_bg_couple1_balcony", true);
			setBgObj("bg_couple1_zmsidetable", true);
			setBgObj("bg_couple1_flowerpot", true);
			
			if(bFlowerOn)
			{
				setBgObj("bg_couple1_flower",true);
			}
			
			if(bLightOn)
			{
				setBgObj("bg_couple1_light",true);
			}

	
			break;
		
		case "bg_couple2":
			setBackground("item_postcard");
			setBackground("item_glass");
			
			setBgObj("bg_couple2_zmtable", true);
			setBgObj("bg_couple2_zmhikidasi", true);
			//ブックはcollider切り替え
			setBgObj("bg_couple2_book", true);

			// The wine prop is added, and its collider is switched off straight after, so it
			// cannot be tapped in this view.
			setBgObj("bg_couple2_zmwine", true);
			//最初はワイン押せない
			goBackground.transform.Find("bg_couple2_zmwine").gameObject.GetComponent<BoxCollider>().enabled = false;
			
			setStandCharaAllConfig("05", "bg_couple2");
			break;
		
		case "bg_couple3":
			setBgObj("bg_couple3_sink", true);
			setBgObj("bg_couple3_zmhaisuiguthi",true);
			
			break;
		}
	}
	#endregion
	
	#region チェンジビュー有効化
	private void SetupChangeViewBtn()
	{
		// Assigning onClick replaces any earlier handler on the arrow objects, so calling this
		// again does not stack handlers.
		UIEventListener.Get(GC_GameManager.goSearchMenu.transform.Find("allow/right").gameObject).onClick =
		(sender) =>
		{
			changeViewObj("right");
		};
		
		UIEventListener.Get(GC_GameManager.goSearchMenu.transform.Find("allow/left").gameObject).onClick =
		(sender) =>
		{
			changeViewObj("left");
		};
	}
	
	/// <summary>
	/// 画面変更用
	/// 背景変更処理です。左右矢印ボタンが押された時に呼び出されるメソッドです。
	/// </summary>
	/// <param name="strRightOrLeft">右へ行く矢印が押されたのならrightが、左へ行く矢印が押されたらleftがstrRightOrLeftに入ります</param>
	protected override void vir_setBgObj(string strRightOrLeft)
	{
		// Unity names instantiated copies with a "(Clone)" suffix, so the suffix is stripped
		// before comparing with the view names.
		string strNowName = goBackground.name.Replace("(Clone)", string.Empty);

		// bg_couple1 sits in the middle: right goes to bg_couple2 and left goes to bg_couple3. The
		// two side views only lead back to bg_couple1, so the outward arrow does nothing there.
		if(strNowName == strViewChangeBgName1)
		{
			if(strRightOrLeft == "right")
			{
				setBg(strViewChangeBgName2);
			}
			else if(strRightOrLeft == "left")
			{
				setBg(strViewChangeBgName3);
			}
		}
		else if(strNowName == strViewChangeBgName2)
		{
			if(strRightOrLeft == "left")
			{
				setBg(strViewChangeBgName1);
			}
		}
		
		else if(strNowName == strViewChangeBgName3)
		{
			if(strRightOrLeft == "right")
			{
				setBg(strViewChangeBgName1);
			}
		}
	
	}
	#endregion

	#region MoveView
	protected override void vir_MoveViewAfter()
	{
		string strNowName = goBackground.name.Replace("(Clone)", string.Empty);

		// Shows only the arrows that vir_setBgObj can act on: left in bg_couple2, right in
		// bg_couple3, and both in bg_couple1.
		if(strNowName == strViewChangeBgName2)
		{
			GC_GameManager.goSearchMenu.transform.Find("allow/left").gameObject.SetActive(true);
			GC_GameManager.goSearchMenu.transform.Find("allow/right").gameObject.SetActive(false);
		}
		else if(strNowName == strViewChangeBgName3) 
		{
			GC_GameManager.goSearchMenu.transform.Find("allow/right").gameObject.SetActive(true);
			GC_GameManager.goSearchMenu.transform.Find("allow/left").gameObject.SetActive(false);
		}
		else if(strNowName == strViewChangeBgName1) 
		{
			GC_GameManager.goSearchMenu.transform.Find("allow/right").gameObject.SetActive(true);
			GC_GameManager.goSearchMenu.transform.Find("allow/left").gameObject.SetActive(true);
		}
		
	}
	#endregion
	
	#region 選択項目をキャラクターの台詞で分けるor台詞内容を変えるメソッド☆（かならず書く）

	protected override void vir_makeTalkMenu(string strTargetChara)
	{
		//ブック
		if(strNowBg == "bg_couple2") 
		{
			// In bg_couple2, menu set 22 is offered once the book has been read and set 21 before
			// that. The other views add no menu split here.
			if(bBookTalkDone)
			{
				//ただの問い
				splitTalkMenuText(22);	
			}
			else
			{
				//クレイセラピー
				splitTalkMenuText(21);
			}
		
		}
		
	}
	#endregion

	#region 選択肢の派生ステータスを操作(strRuriTalkFlg)
	
	protected override void vir_SelectTalkMenu(string mNextCommond)
	{
		//①
		if(mNextCommond == "Talk1")
		{
			// Talk1 and Talk2 pass 1 and 2 to setStatusChage, whose result becomes the
			// strRuriTalkFlg that vir_chkComment later counts.
			strRuriTalkFlg = setStatusChage(strRuriTalkFlg,1);
		}
		//②
		else if(mNextCommond == "Talk2")
		{
			strRuriTalkFlg = setStatusChage(strRuriTalkFlg,2);
		}
		
		
	}
	#endregion
	
	#region 条件分岐で返す＆＆ステータスを操作(＊＊)
	protected override bool vir_chkComment(string strTargetChara)
	{
		switch(strTargetChara)
		{
			//ルリ
			case "05":
			
				// Counts the '1' characters in the flag string and returns true only when there
				// are exactly two. A string holding '1' once or three times returns false, as does
				// any character other than "05".
				if((strRuriTalkFlg.Where(c => c == '1')).Count() == 2)
				{
					//クリア
					return true;
					
				}

				//戻りなし
				return false;
				
				
				
			default:
				return false;
		}
	}
	
	#endregion
	
	#region システム的に決まった特別なアクションをした時の処理
	//☆（かならず書く）
	protected override bool chkSpecialAction(string strTarget)
	{ 
		// Returns true when the tap was handled here; any target not listed falls through to the
		// final false.
		switch(strTarget)
		{

			case "item_flowerseed":
				
				
				bSeedTalkNow = true;
				ctrAdvTalk("SA6",-1);
				return true;
			
			case "bg_couple3_sink":
				
				// Only the glass item used on the sink removes item_glass, sets bChangeGlass and
				// closes without text before its talk. Any other selection gets the other talk
				// line, and both branches return true.
				if(strSelectItemName == "item_glass(Clone)")
				{
					
					bChangeGlass = true;
					listStrItem.Remove("item_glass");
					bCloseNonText = true;
					ctrAdvTalk("SA2_item_glass2",-1);
					return true;
				}
				else
				{
					ctrAdvTalk("SE_item_glass2",-1);
					return true;
				}
				
				
			//ブック
			case "TapBook":
				AudioManager.instance._Play("button");
				// Opens the book detail. Tapping it reaches the BookDetail case, whose SA4 talk is
				// finished off in vir_EndTalkOption.
				goBgZm.transform.Find("BookDetail").gameObject.SetActive(true);
				return true;
			
			case "BookDetail":
				//ブック読んだ
				bBookTalkDone = true;
				ctrAdvTalk("SA4",-1);
				
				return true;
				
			//小箱
			case "tap_smallBox":
				
				// Once the box is open, tapping the table plays nothing but still counts as
				// handled.
				if(!bOpenSmallBox)
				{
					ctrAdvTalk("SE_bg_couple2_zmtable",-1);
				}
				
				
				return true;
			
			case "TapPlant":
				//手持ちのソレ
				if(!bflowerseedOn && strSelectItemName == "item_flowerseed(Clone)" )
				{
					AudioManager.instance._Play("get");
					setEffect("f");
					bflowerseedOn = true;
					
					listStrItem.Remove("item_flowerseed");
					ctrAdvTalk( "SE3_bg_couple1_zmsidetable", -1 );
					return true;
				}
				else if(!bflowerseedOn && !bWaterOn)
				{
					ctrAdvTalk( "SE_bg_couple1_zmsidetable", -1 );
					return true;
				}
				else if(bflowerseedOn && strSelectItemName == "item_glass2(Clone)" && !bWaterOn)
				{
					bWaterOn = true;
					listStrItem.Remove("item_glass2");
					
					// bWaterOn was just set, so the flower blooms here only if the lamp is already
					// on. Otherwise a talk plays and the bloom waits for lightSwichCtrl case 2,
					// which tests the same condition.
					if(bWaterOn && !bFlowerOn && bLightOn)
					{
						bFlowerOn = true;
						goBgZm.transform.Find("bg_couple1_zmsidetable_flower").gameObject.SetActive(true);
						setBackground("bg_couple1_flower");
						StartCoroutine("sc_flowerTalkStart");
					}
					else
					{
						ctrAdvTalk( "SA6_bg_couple1_zmsidetable", -1 );
					}
					
					
					return true;

				}


				return true;
				
			//スーツケース
			case "tap_zmKey":
				
				// Before the suitcase key is used, the tap opens the lock view; afterwards it goes
				// straight to the open view.
				if(!bOpenSuitcase)
				{
					AudioManager.instance._Play("zoom");
					goBgZm.transform.Find("zmsuitcaseKey").gameObject.SetActive(true);
					goBgZm.transform.Find("zmsuitcase").gameObject.SetActive(false);
				}
				else
				{
					goBgZm.transform.Find("zmsuitcaseOpen").gameObject.SetActive(true);
					goBgZm.transform.Find("zmsuitcase").gameObject.SetActive(false);
				}

				return true;
				
			case "tap_zmKey2":
				if(!bOpenSuitcaseKeyIn)
				{
					// Rebinds each slot button "zmKey/1" to "zmKey/6" with its slot number and its
					// current value from iKeyAry, then draws that value's sprite, so the view
					// matches the saved state on every entry.
					for(int i = 0 ; i < iKeyAry.Length ; i++)
					{
						GameObject goTmp = goBgZm.transform.Find( "zmKey/" + (i+1) ).gameObject;
						MyBtnLib.BtnMethod.SetBtnFunction(ref goTmp, "openSuitcaseKeyInCtrl",
						                                  new string[]{(i+1).ToString(), iKeyAry[i].ToString()}, 0);
						changeKeySpriteName(iKeyAry[i], goTmp);
					}
					
					AudioManager.instance._Play("zoom");
					goBgZm.transform.Find("zmKey").gameObject.SetActive(true);
					goBgZm.transform.Find("zmsuitcaseOpen").gameObject.SetActive(false);
					
					if(bFirstInKeyTalk)
					{
						bFirstInKeyTalk = false;
						ctrAdvTalk("SE3_bg_couple1_zmsuitcase", -1);
					}
				}
				return true;
		}
		
		return false;
	}
	#endregion
	
	//花見る用
	IEnumerator sc_flowerTalkStart()
	{
		// Greys out and disables the "close" control for two seconds so the bloom can be watched
		// before the talk starts.
		touchOff("close", true);
		yield return new WaitForSeconds(2.0f);
		touchOff("close", false);
		ctrAdvTalk("SA5_bg_couple1_zmsidetable",-1);
	}
	
	#region スーツケース
	
	void openSuitcaseKeyCtrl()
	{
		// Only the suitcase key item opens the lock. The key is removed from the held items and
		// the open view replaces the lock view; any other selection plays the refusal talk.
		if(strSelectItemName == "item_suitcasekey(Clone)")
		{
			AudioManager.instance._Play("keyopen");
			setEffect("f");
			
			bOpenSuitcase = true;
			listStrItem.Remove("item_suitcasekey");
			
			goBgZm.transform.Find("zmsuitcaseKey").gameObject.SetActive(false);
			goBgZm.transform.Find("zmsuitcaseOpen").gameObject.SetActive(true);
			
			ctrAdvTalk("SE2_bg_couple1_zmsuitcase", -1);
		}
		else
		{
			ctrAdvTalk("SE_bg_couple1_zmsuitcase", -1);
		}
	}
	
	void openSuitcaseKeyInCtrl(string[] strAry)
	{
		//ゲームしてると押せない用
		if(isEqual)
		{
			return;
		}
		
		AudioManager.instance._Play("button");
		
		// Only strAry[0], the slot number, is read here; the slot's value comes from its counter
		// field instead.
		GameObject goTmp = goBgZm.transform.Find("zmKey/"+strAry[0]).gameObject;
		
		// Each case advances its slot by one, wraps 6 back to 1, writes the value into iKeyAry,
		// rebinds the button and redraws the sprite. From the start {3,2,1,4,6,5}, slot 1 needs
		// four taps (4,5,6,1), slot 3 two, slot 5 five and slot 6 one. Slots 2 and 4 already
		// match, and tapping one moves it off again.
		switch(strAry[0])
		{
			//花の種
			case "1":
				
			iNowKeyNo_1++;
					
			if(iNowKeyNo_1 > 6)
			{
				iNowKeyNo_1 = 1;
			}
					
			iKeyAry[0] = iNowKeyNo_1;
			MyBtnLib.BtnMethod.SetBtnFunction(ref goTmp, "openSuitcaseKeyInCtrl",
			                                  new string[]{strAry[0], iNowKeyNo_1.ToString()}, 0);
			changeKeySpriteName(iNowKeyNo_1, goTmp);
				break;
				
			case "2":
				
			iNowKeyNo_2++;
					
			if(iNowKeyNo_2 > 6)
			{
				iNowKeyNo_2 = 1;
			}
					
			iKeyAry[1] = iNowKeyNo_2;
			MyBtnLib.BtnMethod.SetBtnFunction(ref goTmp, "openSuitcaseKeyInCtrl",
			                                  new string[]{strAry[0], iNowKeyNo_2.ToString()}, 0);
			changeKeySpriteName(iNowKeyNo_2, goTmp);

				break;
				
			case "3":
				
			iNowKeyNo_3++;
			
			if(iNowKeyNo_3 > 6)
			{
				iNowKeyNo_3 = 1;
			}
					
			iKeyAry[2] = iNowKeyNo_3;
			MyBtnLib.BtnMethod.SetBtnFunction(ref goTmp, "openSuitcaseKeyInCtrl",
			                                  new string[]{strAry[0], iNowKeyNo_3.ToString()}, 0);
			changeKeySpriteName(iNowKeyNo_3, goTmp);

				break;
				
			case "4":
				
			iNowKeyNo_4++;
					
			if(iNowKeyNo_4 > 6)
			{
				iNowKeyNo_4 = 1;
			}
					
			iKeyAry[3] = iNowKeyNo_4;
			MyBtnLib.BtnMethod.SetBtnFunction(ref goTmp, "openSuitcaseKeyInCtrl",
			                                  new string[]{strAry[0], iNowKeyNo_4.ToString()}, 0);
			changeKeySpriteName(iNowKeyNo_4, goTmp);

				break;
				
			case "5":
				
			iNowKeyNo_5++;
					
			if(iNowKeyNo_5 > 6)
			{
				iNowKeyNo_5 = 1;
			}
					
			iKeyAry[4] = iNowKeyNo_5;
			MyBtnLib.BtnMethod.SetBtnFunction(ref goTmp, "openSuitcaseKeyInCtrl",
			                                  new string[]{strAry[0], iNowKeyNo_5.ToString()}, 0);
			changeKeySpriteName(iNowKeyNo_5, goTmp);

				break;
				
			case "6":
				
			iNowKeyNo_6++;
					
			if(iNowKeyNo_6 > 6)
			{
				iNowKeyNo_6 = 1;
			}
					
			iKeyAry[5] = iNowKeyNo_6;
			MyBtnLib.BtnMethod.SetBtnFunction(ref goTmp, "openSuitcaseKeyInCtrl",
			                                  new string[]{strAry[0], iNowKeyNo_6.ToString()}, 0);
			changeKeySpriteName(iNowKeyNo_6, goTmp);

				break;
		}
		
		// SequenceEqual compares element by element in order, so all six slots must match
		// {1,2,3,4,5,6} at the same time.
		isEqual = iKeyAry.SequenceEqual(iKeyCorrectAry);
		
		if(isEqual)
		{
			//開く
			StartCoroutine("sc_OpenFlowerKey");
		}
		
	}
	
	IEnumerator sc_OpenFlowerKey()
	{
		// After one second, shows the opened zip and the two items, then hides the key puzzle
		// view.
		yield return new WaitForSeconds(1.0f);
		
		AudioManager.instance._Play("keyopen");
		setEffect("f");
		
		goBgZm.transform.Find("zmsuitcaseOpen").gameObject.SetActive(true);
		goBgZm.transform.Find("zmsuitcaseOpen/zmsuitcaseZipOpen").gameObject.SetActive(true);
		goBgZm.transform.Find("item_konintodoke").gameObject.SetActive(true);
		goBgZm.transform.Find("item_prettynotebook").gameObject.SetActive(true);
		goBgZm.transform.Find("zmKey").gameObject.SetActive(false);
		
		ctrAdvTalk("SA4_bg2_couple1_zmsuitcase", -1);
	}
	
	void changeKeySpriteName(int iKeyNo, GameObject goObj)
	{
		// The sprite name is built from the slot value; for example, 4 gives
		// "bg_couple1_zmsuitcase_naka_key_4".
		goObj.GetComponent<UISprite>().spriteName = "bg_couple1_zmsuitcase_naka_key_" + iKeyNo;
	}
	#endregion
	
	#region ライトスイッチ
	void lightSwichCtrl(int iNo)
	{
		// bSeON is true only during the zoom-setup replay, so restoring the lamp state there makes
		// no sound.
		if(!bSeON)
		{
			AudioManager.instance._Play("button");
		}

		GameObject goTmp = goBgZm.transform.Find("bg_couple1_zmsidetable/LightSwitch").gameObject;
		
		// An argument of 1 turns the lamp off and 2 turns it on. Each case rebinds the switch to
		// the opposite argument, so successive taps alternate, and both the zoom lamp and the
		// background light are toggled.
		switch(iNo)
		{
			case 1:
				bLightOn = false;
				MyBtnLib.BtnMethod.SetBtnFunction(ref goTmp, "lightSwichCtrl", 2, 0);
				goBgZm.transform.Find("bg_couple1_zmsidetable/LightOn").gameObject.SetActive(false);
				goBackground.transform.Find("bg_couple1_light").gameObject.SetActive(false);
			break;
			
			case 2:
				bLightOn = true;
				MyBtnLib.BtnMethod.SetBtnFunction(ref goTmp, "lightSwichCtrl", 1, 0);
				goBgZm.transform.Find("bg_couple1_zmsidetable/LightOn").gameObject.SetActive(true);
				goBackground.transform.Find("bg_couple1_light").gameObject.SetActive(true);
				// This is the same bloom test as in the TapPlant watering branch, so whichever of
				// water and light comes second makes the flower grow.
				if(bWaterOn && !bFlowerOn && bLightOn)
				{
					bFlowerOn = true;
					goBgZm.transform.Find("bg_couple1_zmsidetable_flower").gameObject.SetActive(true);
					setBackground("bg_couple1_flower");
					StartCoroutine("sc_flowerTalkStart");
				}
				
				
				//TapPlant中に同時に押した用1度だけ
				if(!bFlowerOn && !bLightOnFirstTalk && bflowerseedOn && !bFromZmLightOn)
				{
					bLightOnFirstTalk = true;
					ctrAdvTalk("SA4_bg_couple1_zmsidetable", -1);
				}
				
				
				
				
				
				bFromZmLightOn = false;
			break;
		}
	}
	#endregion
	
	#region 小箱
	/// <summary>
	/// Called each time the closed box is zoomed, so unsolved dial values are not kept between
	/// visits.
	/// </summary>
	void initSmallBoxNo()
	{
		iS_BoxNo1 = 1;
		iS_BoxNo2 = 1;
		iS_BoxNo3 = 1;
		bNo1_Correct = false;
		bNo2_Correct = false;
		bNo3_Correct = false;
		
		goBgZm.transform.Find("bg_couple2_zmtable/No/Left").gameObject.GetComponent<UISprite>().spriteName = "bg_couple2_zmtable_1";
		goBgZm.transform.Find("bg_couple2_zmtable/No/Center").gameObject.GetComponent<UISprite>().spriteName = "bg_couple2_zmtable_1";
		goBgZm.transform.Find("bg_couple2_zmtable/No/Right").gameObject.GetComponent<UISprite>().spriteName = "bg_couple2_zmtable_1";
	}
	
	void smallBoxNoCtrl(int iNo)
	{
		// After the box opens, the dials no longer respond.
		if(bOpenSmallBox)
		{
			return;
		}
		
		AudioManager.instance._Play("button");
		
		switch(iNo)
		{
			case 1:
				// Dials run from 1 to 9 and wrap. The box opens at left 4, centre 8 and right 6;
				// from a fresh 1, the left dial needs three taps (2, 3, 4).
				iS_BoxNo1++;
				
				if(iS_BoxNo1 > 9)
				{
					iS_BoxNo1 = 1;
				}
				
				goBgZm.transform.Find("bg_couple2_zmtable/No/Left").gameObject.GetComponent<UISprite>().spriteName = "bg_couple2_zmtable_" + iS_BoxNo1;
				
				if(iS_BoxNo1 == 4)
				{
					bNo1_Correct = true;
				}
				else
				{
					bNo1_Correct = false;
				}
			break;
			
			case 2:
				iS_BoxNo2++;
				
				if(iS_BoxNo2 > 9)
				{
					iS_BoxNo2 = 1;
				}
				
				goBgZm.transform.Find("bg_couple2_zmtable/No/Center").gameObject.GetComponent<UISprite>().spriteName = "bg_couple2_zmtable_" + iS_BoxNo2;
				
				if(iS_BoxNo2 == 8)
				{
					bNo2_Correct = true;
				}
				else
				{
					bNo2_Correct = false;
				}
				
			break;
			
			case 3:
				iS_BoxNo3++;
				
				if(iS_BoxNo3 > 9)
				{
					iS_BoxNo3 = 1;
				}
				
				goBgZm.transform.Find("bg_couple2_zmtable/No/Right").gameObject.GetComponent<UISprite>().spriteName = "bg_couple2_zmtable_" + iS_BoxNo3;
				
				if(iS_BoxNo3 == 6)
				{
					bNo3_Correct = true;
				}
				else
				{
					bNo3_Correct = false;
				}
			break;
		}
		
		
		if(bNo1_Correct && bNo2_Correct && bNo3_Correct)
		{
			// bOpenSmallBox is set before the 0.7 s delay, so taps during the wait return early.
			bOpenSmallBox = true;
			StartCoroutine("sc_smallBoxOpen");
		}
	}
	
	IEnumerator sc_smallBoxOpen()
	{
		yield return new WaitForSeconds(0.7f);
		
		AudioManager.instance._Play("keyopen");
		setEffect("f");
		
		goBgZm.transform.Find("bg_couple2_zmtable2").gameObject.SetActive(true);
		goBgZm.transform.Find("item_flowerseed").gameObject.SetActive(true);
		ctrAdvTalk("SE2_bg_couple2_zmtable", -1);
		
	}
	#endregion
	
	#region StudyFirstView
	
	protected override void vir_setBgZmOpt(string strZoomName)
	{
		Debug.Log("strZoomName: "+strZoomName);
		switch(strZoomName)
		{
				//水
			case "bg_couple3_zmhaisuiguthi":
				// Sets the drain zoom to a fixed view each time it opens and hides its own tap
				// area, so it cannot be tapped again inside the zoom.
				goBgZm.transform.Find("bg_Img_Normal").gameObject.SetActive(true);
				goBgZm.transform.Find("item_echophoto").gameObject.SetActive(false);
				goBgZm.transform.Find("bg_Img").gameObject.SetActive(false);
				goBgZm.transform.Find("coverNoWater").gameObject.SetActive(true);
				
				goBgZm.transform.Find("bg_couple3_tapHaisui").gameObject.SetActive(false); //ズーム内でまた押せないように
				break;
				
			//小箱
			case "bg_couple2_zmtable":
				
				// An unsolved box is reset and drawn closed. A solved box is drawn open, and the
				// seed is shown only if listStrGetItem does not hold it yet, so a collected seed
				// does not reappear.
				if(!bOpenSmallBox)
				{
					initSmallBoxNo();
					
					goBgZm.transform.Find("item_flowerseed").gameObject.SetActive(false);
					goBgZm.transform.Find("bg_couple2_zmtable").gameObject.SetActive(true);
					goBgZm.transform.Find("bg_couple2_zmtable2").gameObject.SetActive(false);
				}
				else
				{
					goBgZm.transform.Find("bg_couple2_zmtable2").gameObject.SetActive(true);
					
					//手に入れてないなら手前に出す
					if(!listStrGetItem.Contains("item_flowerseed"))
					{
						goBgZm.transform.Find("item_flowerseed").gameObject.SetActive(true);
					}
				}
				
				break;
				
			//セルフライト
			case "bg_couple1_zmsidetable":
				
				// Replays the "on" state through lightSwichCtrl so the zoom lamp and the switch
				// binding match bLightOn. The two flags silence the sound and the hint talk for
				// this one call.
				if(bLightOn)
				{
					bFromZmLightOn = true;
					bSeON = true;
					lightSwichCtrl(2);
					bSeON = false;
				}
				
				
				// An already grown flower is shown with its TweenAlpha component disabled, so the
				// alpha tween does not replay.
				if(bFlowerOn)
				{
					//アニメーション切る
					goBgZm.transform.Find("bg_couple1_zmsidetable_flower").gameObject.GetComponent<TweenAlpha>().enabled = false;
					goBgZm.transform.Find("bg_couple1_zmsidetable_flower").gameObject.SetActive(true);
				}
				
				break;
			
			case "bg_couple2_zmhikidasi":
				
				// A solved drawer redraws the solution pattern (cross, circle, cross, cross,
				// circle) and enables the open/close tap. An unsolved drawer only gets its flags
				// reset through initHikidashi.
				if(bOpenHikidashi)
				{
					goBgZm.transform.Find("ZmImg/TapHikidashi").gameObject.SetActive(true);
					goBgZm.transform.Find("ZmImg/No/1").gameObject.GetComponent<UISprite>().spriteName = "bg_couple2_zmhikidasi_batsu";
					goBgZm.transform.Find("ZmImg/No/2").gameObject.GetComponent<UISprite>().spriteName = "bg_couple2_zmhikidasi_maru";
					goBgZm.transform.Find("ZmImg/No/3").gameObject.GetComponent<UISprite>().spriteName = "bg_couple2_zmhikidasi_batsu";
					goBgZm.transform.Find("ZmImg/No/4").gameObject.GetComponent<UISprite>().spriteName = "bg_couple2_zmhikidasi_batsu";
					goBgZm.transform.Find("ZmImg/No/5").gameObject.GetComponent<UISprite>().spriteName = "bg_couple2_zmhikidasi_maru";
				}
				else
				{
					initHikidashi();
				}
				
				break;
			
			case "bg_couple1_zmsuitcase":
				
				// Once the suitcase is open, the zoom starts at the open view instead of the
				// closed one.
				if(bOpenSuitcase)
				{
					goBgZm.transform.Find("zmsuitcase").gameObject.SetActive(false);
					goBgZm.transform.Find("zmsuitcaseOpen").gameObject.SetActive(true);
				}
				
				break;
			
		}
	}
	#endregion
	
	#region 引き出し
	void hikidashiCtrl(int iNo)
	{
		// Works only after the switches are solved. An argument of 2 opens the drawer and 1 closes
		// it, and the tap button is rebound to the opposite argument each time.
		if(!bOpenHikidashi)
		{
			return;
		}
		
		goTmp = goBgZm.transform.Find("ZmImg/TapHikidashi").gameObject;
		
		AudioManager.instance._Play("hikidashi");
		
		switch(iNo)
		{
			case 1:
				MyBtnLib.BtnMethod.SetBtnFunction(ref goTmp, "hikidashiCtrl", 2, 0);
				goBgZm.transform.Find("OpenHikidashi").gameObject.SetActive(false);
				break;
			
			case 2:
				MyBtnLib.BtnMethod.SetBtnFunction(ref goTmp, "hikidashiCtrl", 1, 0);
				goBgZm.transform.Find("OpenHikidashi").gameObject.SetActive(true);
				break;
		}
	}
	
	void zmHikidashiOnOffCrl(string[] strAry)
	{
		// After the drawer is solved, the switches no longer respond.
		if(bOpenHikidashi)
		{
			return;
		}
		
		AudioManager.instance._Play("button");
		
		// strAry[0] picks the switch and strAry[1] the state to set: "1" means true and the circle
		// sprite, "2" means false and the cross sprite. The button is rebound with the other
		// state, so the next tap flips it back.
		switch(strAry[0])
		{
			case "1":
				goTmp = goBgZm.transform.Find("ZmImg/No/1").gameObject;
				
				switch(strAry[1])
				{
					case "1":
						bA_1 = true;
						MyBtnLib.BtnMethod.SetBtnFunction(ref goTmp, "zmHikidashiOnOffCrl", new string[]{"1","2"}, 0);
						goTmp.GetComponent<UISprite>().spriteName = "bg_couple2_zmhikidasi_maru";
					break;
					
					case "2":
						bA_1 = false;
						MyBtnLib.BtnMethod.SetBtnFunction(ref goTmp, "zmHikidashiOnOffCrl", new string[]{"1","1"}, 0);
						goTmp.GetComponent<UISprite>().spriteName = "bg_couple2_zmhikidasi_batsu";
					break;
				}
			break;
			
			case "2":
				goTmp = goBgZm.transform.Find("ZmImg/No/2").gameObject;
				
				switch(strAry[1])
				{
					case "1":
						bA_2 = true;
						MyBtnLib.BtnMethod.SetBtnFunction(ref goTmp, "zmHikidashiOnOffCrl", new string[]{"2","2"}, 0);
						goTmp.GetComponent<UISprite>().spriteName = "bg_couple2_zmhikidasi_maru";
					break;
					
					case "2":
						bA_2 = false;
						MyBtnLib.BtnMethod.SetBtnFunction(ref goTmp, "zmHikidashiOnOffCrl", new string[]{"2","1"}, 0);
						goTmp.GetComponent<UISprite>().spriteName = "bg_couple2_zmhikidasi_batsu";
					break;
				}
			break;
			
			case "3":
				goTmp = goBgZm.transform.Find("ZmImg/No/3").gameObject;
				
				switch(strAry[1])
				{
					case "1":
						bA_3 = true;
						MyBtnLib.BtnMethod.SetBtnFunction(ref goTmp, "zmHikidashiOnOffCrl", new string[]{"3","2"}, 0);
						goTmp.GetComponent<UISprite>().spriteName = "bg_couple2_zmhikidasi_maru";
					break;
					
					case "2":
						bA_3 = false;
						MyBtnLib.BtnMethod.SetBtnFunction(ref goTmp, "zmHikidashiOnOffCrl", new string[]{"3","1"}, 0);
						goTmp.GetComponent<UISprite>().spriteName = "bg_couple2_zmhikidasi_batsu";
					break;
				}
			break;
			
			case "4":
				goTmp = goBgZm.transform.Find("ZmImg/No/4").gameObject;
				
				switch(strAry[1])
				{
					case "1":
						bA_4 = true;
						MyBtnLib.BtnMethod.SetBtnFunction(ref goTmp, "zmHikidashiOnOffCrl", new string[]{"4","2"}, 0);
						goTmp.GetComponent<UISprite>().spriteName = "bg_couple2_zmhikidasi_maru";
					break;
					
					case "2":
						bA_4 = false;
						MyBtnLib.BtnMethod.SetBtnFunction(ref goTmp, "zmHikidashiOnOffCrl", new string[]{"4","1"}, 0);
						goTmp.GetComponent<UISprite>().spriteName = "bg_couple2_zmhikidasi_batsu";
					break;
				}
			break;
			
			case "5":
				goTmp = goBgZm.transform.Find("ZmImg/No/5").gameObject;
				
				switch(strAry[1])
				{
					case "1":
						bA_5 = true;
						MyBtnLib.BtnMethod.SetBtnFunction(ref goTmp, "zmHikidashiOnOffCrl", new string[]{"5","2"}, 0);
						goTmp.GetComponent<UISprite>().spriteName = "bg_couple2_zmhikidasi_maru";
					break;
					
					case "2":
						bA_5 = false;
						MyBtnLib.BtnMethod.SetBtnFunction(ref goTmp, "zmHikidashiOnOffCrl", new string[]{"5","1"}, 0);
						goTmp.GetComponent<UISprite>().spriteName = "bg_couple2_zmhikidasi_batsu";
					break;
				}
			break;
		}
		
		
		
		
		// Checked after every switch tap: switches 1, 3 and 4 must be off and 2 and 5 on. On a
		// match, this reveals the open drawer, the suitcase key and the script item.
		if(!bA_1 && bA_2 && !bA_3 && !bA_4 && bA_5)
		{
			bOpenHikidashi = true;
			ctrAdvTalk("SA_bg_couple2_zmhikidasi2", -1);
			
			goBgZm.transform.Find("OpenHikidashi").gameObject.SetActive(true);
			goBgZm.transform.Find("item_suitcasekey").gameObject.SetActive(true);
			goBgZm.transform.Find("item_theaterscript").gameObject.SetActive(true);
		}
		
	}
	
	void initHikidashi()
	{
		// Puts all five switch flags back to true, their starting state.
		bA_1 = true;
		bA_2 = true;
		bA_3 = true;
		bA_4 = true;
		bA_5 = true;
	}
		
	//検索メニューのロックをかける
	protected override void vir_EndTalkOption(string strCommand)
	{
		// SA4 is the talk started from BookDetail. When it ends, the search menu is locked, the
		// detail is hidden, the zoom is reset and the character is set up again for bg_couple2.
		switch(strCommand)
		{
				//ブック終わりポエム
			case "SA4":
				bSearchMenuLock = true;
				goBgZm.transform.Find("BookDetail").gameObject.SetActive(false);
				resetBgZm("SoudOff");
				setStandCharaAllConfig("05", "bg_couple2");
			break;
		}
	}
	
	void touchOff(string strObjPass, bool bOff = true)
	{
		// bOnlyOff is always true, so the else-if runs exactly when bOff is true: it dims the
		// object to grey (70,70,70) and disables its collider. bOff false restores white and
		// re-enables the collider.
		const bool bOnlyOff = true;
		
		if(!bOff)
		{
			goBgZm.transform.Find(strObjPass).gameObject.GetComponent<UISprite>().color = new Color32(255,255,255,255);
			goBgZm.transform.Find(strObjPass).gameObject.GetComponent<BoxCollider>().enabled = true;
		}
		else if(bOff == bOnlyOff)
		{
			goBgZm.transform.Find(strObjPass).gameObject.GetComponent<UISprite>().color = new Color32(70,70,70,255);
			goBgZm.transform.Find(strObjPass).gameObject.GetComponent<BoxCollider>().enabled = false;
		}
	}

	#endregion
}
