/*
 * Drives a stage spread over three linked rooms (bg_idol1 in the middle, bg_idol2 to its right,
 * bg_idol3 to its left) plus the dining room and the bar. Progress lives in the private flags and
 * the two status counters. Tap handlers, zoom-view callbacks and end-of-talk commands advance
 * them, and setObjOpteBg and vir_setBgZmOpt read them back whenever a room or zoom view is built,
 * so the scene reflects what has been solved. Two array flags, set when the screen and projector
 * talks end, together trigger the closing talk in CheckFlag.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class Stg_5_31 : StageBase
{
	/// <summary>
	/// Names of the three rooms joined by the search menu's arrow buttons; vir_setBgObj and
	/// vir_MoveViewAfter compare the current background against these.
	/// </summary>
	private string strViewChangeBgName1 = "bg_idol1";
	private string strViewChangeBgName2 = "bg_idol2";
	private string strViewChangeBgName3 = "bg_idol3";


	private bool isScreenOpened;
	/// <summary>
	/// Set by vir_ctrlGetItem so Setup_bg_idol1 stops placing the hook pole once it has been picked
	/// up.
	/// </summary>
	private bool isItem_hikkakebouGotten;
	private bool isYukashitaOpen;
	/// <summary>
	/// Camera and film pickups are recorded at the end of their talks in vir_EndTalkOption, and
	/// they decide which items the opened floor zoom still shows.
	/// </summary>
	private bool isItemPolaroidcameraGottan;
	private bool isItemFilmGottan;
	private bool isYukaitaTaped;
	private bool isCDTapeSolve;

	/// <summary>
	/// Key bottle progress: 0 means the trunk is locked, 1 means the trunk is opened with the
	/// bottle shown, 2 is set when the SA_item_keybottle talk ends, and 3 is set once the bottle is
	/// used on entering the dining room.
	/// </summary>
	private int iKeyBottleStatus;
	/// <summary>
	/// Side table progress: 0 means closed, 1 means opened with the star key, and 2 follows the end
	/// of the SA2_bg_idol1_zmsidetable2 talk, which also reveals the projector and screen.
	/// </summary>
	private int iSideTableStatus;

	#region Start
	protected override void vir_Start () 
	{
		SetupAudioKeyOpen();
		SetupChangeViewBtn ();
		setMovePossible ();

		// Two array flags, indices 0 and 1, both set in vir_EndTalkOption and checked together by
		// CheckFlag.
		InitArrayFlag (2);
	
		// Registers the sound effects later played by the poster and side table handlers.
		AudioManager.instance._SetData_SE("pera",1f);
		AudioManager.instance._SetData_SE("hikidashi",1f);

	}

	private void setMovePossible()
	{
		listStrMovePossiblePlace.Add ("button_floor_bg_bar");
		listStrMovePossiblePlace.Add ("button_floor_bg_dining");
		// strNowBg is read once here, so only the floor button of the room active at start is
		// added.
		listStrMovePossiblePlace.Add ("button_floor_" + strNowBg);
	}
	#endregion Start

	#region Set ObjOpeByBG
	protected override void setObjOpteBg (string strTargetBg)
	{
		switch (strTargetBg) 
		{
			//iッズ仲間部屋
		case "bg_idol1":
			Setup_bg_idol1 ();
			break;

			//イッズ部屋
		case "bg_idol2":
			Setup_bg_idol2 ();
			break;

			//パジャマ部屋
		case "bg_idol3":
			Setup_bg_idol3 ();
			break;

			//食堂
		case "bg_dining":
			// Entering the dining room with iKeyBottleStatus at 2 uses the key bottle; moving the
			// status to 3 keeps this from running again on later visits.
			setStandCharaAllConfig ("02", strNowBg);

			//keybottleを使う
			if (iKeyBottleStatus == 2)
			{
				ShowTalk ("SA4");
				RemoveItemInSearchBar ("item_keybottle");
				iKeyBottleStatus = 3;
			}
			break;

			//バー
		case "bg_bar":
			//外
			TransformExtensions.FindChild (goBackground,"bg_bar_oosoto").SetActive(true);
			//メノウ
			TransformExtensions.FindChild (goBackground,"bg_bar_menou").SetActive(true);
			break;
		}
	}

	#endregion Set ObjOpeByBG

	#region 特定タップ
	/// <summary>
	/// Handles taps on stage objects, often depending on the selected item. It returns true when
	/// this stage has dealt with the tap, and cases that break reach the final return false.
	/// </summary>
	protected override bool chkSpecialAction (string strTarget)
	{
		// Selected item names carry the (Clone) suffix Unity gives instantiated objects, while the
		// item lists and RemoveItemInSearchBar use the bare names.
		switch (strTarget) 
		{
			//bg_idol1 side_table
		case "bg_idol1_zmsidetable":
			//スターの鍵
			if (strSelectItemName == "item_starkey(Clone)") 
			{
				SetEffectFlash ();
				TapNG ();
				// The status change and the swap to the open side table run after a one second
				// delay; the TapNG before it is paired with the TapOK at the end of the callback.
				Wait (1f, () => 
				{
					iSideTableStatus = 1;
					listStrItem.Remove ("item_starkey");
					TransformExtensions.FindChild (goBgZm,"bg_idol1_zmsidetable").SetActive(false);
					TransformExtensions.FindChild (goBgZm,"bg_idol1_zmsidetable2").SetActive(true);
					ShowTalk ("SE_bg_idol1_zmsidetable2");
					AudioManager.instance._Play("hikidashi");
					TapOK ();
				});
				return true;
			} 

			//金子の鍵
			if (strSelectItemName == "item_kanekonokey(Clone)") 
			{
				ShowTalk ("SE5_bg_idol1_zmsidetable");
				return true;
			}
			break;

			//bg_idol1 side_table2
		case "bg_idol1_zmsidetable2":
			AudioManager.instance._Play("button");
			// Status 1 shows SA2, and the end of that talk sets status 2, so later taps show SE3
			// instead; at status 0 only the sound plays.
			if (iSideTableStatus == 2) 
			{
				ShowTalk ("SE3_bg_idol1_zmsidetable2");
			} 
			else if (iSideTableStatus == 1) 
			{
				ShowTalk ("SA2_bg_idol1_zmsidetable2");
			}
			return true;

			//bg_idol1 screen
		case "tap_bg_idol1_screen":
			// Once the screen is open, every further tap on it is swallowed here.
			if (isScreenOpened == true)
			{
				return true;
			}


			//ひっかけ棒
			if (strSelectItemName == "item_hikkakebou(Clone)") 
			{
				TapNG ();
				RemoveItemInSearchBar ("item_hikkakebou");
				GameObject screenObj = TransformExtensions.FindChild (goBackground, "bg_idol1_screen");
				screenObj.SetActive (true);
				ShowTalk ("SE2_tap_bg_idol1_screen");
				isScreenOpened = true;

				// Scales the screen up to full size over one second and calls TapOK only when the
				// tween finishes, closing the TapNG above.
				TweenScale.Begin (screenObj, 1f, Vector3.one).AddOnFinished (delegate() {				
					TapOK (); 
				});
				return true;
			} 
			break;

		case "bg_idol1_zmthikuonki":
			if(isCDTapeSolve == false)
			{
				ShowTalk ("SE2_bg_idol1_zmthikuonki");
			}
			return true;

			//bg_idol1 yukashita
		case "bg_idol1_zmyukashita":
			//金子の鍵
			if (strSelectItemName == "item_kanekonokey(Clone)") 
			{
				// The flag is set before the delay, so a rebuilt zoom view already treats the
				// floor as open.
				isYukashitaOpen = true;
				TapNG ();
				RemoveItemInSearchBar ("item_kanekonokey");
				SetEffectFlash ();
				GC_GameManager.bItemSelect = false;

				Wait (0.5f, () => 
				{
					TransformExtensions.FindChild (goBgZm,"bg_idol1_zmyukashita2").SetActive(true);
					GameObject filmObj = TransformExtensions.FindChild (goBgZm,"item_film");
					filmObj.SetActive(true);
					// The same collider call on the film is repeated when vir_setBgZmOpt rebuilds
					// this view.
					NGUITools.DisableBoxCollider(filmObj,false);
					TransformExtensions.FindChild (goBgZm,"item_Polaroidcamera").SetActive(true);
					TapOK ();
				});
				return true;
			} 

			//スターの鍵
			else if (strSelectItemName == "item_starkey(Clone)") 
			{
				ShowTalk ("SE2_bg_idol1_zmyukashita");
				return true;
			}
			break;

			//bg_bar menou
		case "bg_bar_menou":
			// Both bar objects show a talk unless iKeyBottleStatus is exactly 2; at 2 the tap
			// breaks out and the method returns false.
			if (iKeyBottleStatus != 2) 
			{
				ShowTalk ("SA2_bg_bar_menou");
				return true;
			}
			break;

			//bg_bar oosoto
		case "bg_bar_oosoto":
			if (iKeyBottleStatus != 2) 
			{
				ShowTalk ("SA2_bg_bar_oosoto");
				return true;
			}
			break;

			//bg_idol1 projector
		case "bg_idol1_projector":
			if (strSelectItemName == "item_film(Clone)") 
			{
				ShowTalk ("SA2_bg_idol1_projector");
				// The film leaves listStrItem directly; flag index 1 is set only when this talk
				// ends.
				listStrItem.Remove ("item_film");
				return true;
			} 
			break;


			//bg_idol2 bg_idol2_zmposter
		case "bg_idol2_zmposter":
			//枝をめくる
			AudioManager.instance._Play("pera");
			TransformExtensions.FindChild (goBgZm,"bg_idol2_zmposter2").SetActive(true);
			return true;

		}
		return false;
	}
	#endregion 特定タップ

	#region BGZoomにあるオブジェクトの出力
	/// <summary>
	/// Restores or wires up objects inside a zoom view each time it is built, based on the stage
	/// state, so reopening a zoom matches earlier progress.
	/// </summary>
	protected override void vir_setBgZmOpt (string strZoomName)
	{
		switch (strZoomName) 
		{
			//幼児サイズのタンス
		case "bg_idol3_zmtrunk":
			//状態をフラグに記録

			if (iKeyBottleStatus == 0) 
			{
				// The lock's success callback is attached only while the trunk is locked. It
				// advances the status to 1 after a one second delay and shows the key bottle and
				// the opened trunk.
				BoxLockController box = TransformExtensions.FindChild(goBgZm,"bg_idol3_zmtrunk").GetComponent<BoxLockController> ();
				box.OnSuccessfull = delegate()
					{
						SetEffectFlash();
						TapNG();
						Wait (1f, () => 
						{
							iKeyBottleStatus = 1;
							ShowTalk ("SE2_bg_idol3_zmtrunk");
							box.gameObject.SetActive (false);
							
							TransformExtensions.FindChild (goBgZm,"item_keybottle").SetActive (true);
							TransformExtensions.FindChild (goBgZm,"bg_idol3_zmtrunk2").SetActive (true);
							TapOK();
						});
					
					};
			} 
			else if (iKeyBottleStatus == 1) 
			{
				// At status 1 the trunk is already open but the bottle has not been taken, so the
				// bottle is shown again.
				TransformExtensions.FindChild (goBgZm,"bg_idol3_zmtrunk").SetActive (false);
				TransformExtensions.FindChild (goBgZm,"item_keybottle").SetActive (true);
				TransformExtensions.FindChild (goBgZm,"bg_idol3_zmtrunk2").SetActive (true);
			} 
			else if (iKeyBottleStatus >= 2) 
			{
				// Statuses 2 and 3 show the opened trunk without the bottle.
				TransformExtensions.FindChild (goBgZm,"bg_idol3_zmtrunk").SetActive (false);
				TransformExtensions.FindChild (goBgZm,"bg_idol3_zmtrunk2").SetActive (true);
			}
			break;

			//bg_idol1 side table
		case "bg_idol1_zmsidetable":
			if (iSideTableStatus != 0) 
			{
				TransformExtensions.FindChild (goBgZm,"bg_idol1_zmsidetable").SetActive (false);
				TransformExtensions.FindChild (goBgZm,"bg_idol1_zmsidetable2").SetActive (true);
			}
			break;

			//bg_idol1 thikuonki
		case "bg_idol1_zmthikuonki":
			if(isCDTapeSolve == false)
			{
				// The star puzzle appears in this zoom only until it has been solved.
				TransformExtensions.FindChild (goBgZm,"bg_idol1_zmthikuonki_star").SetActive (true);				
			}
			break;

			//bg_idol1 thikuonki_star
		case "bg_idol1_zmthikuonki_star":
			// The puzzle controller sits on the zoom root. On success the tape is marked solved;
			// after a one second delay the floor object is revealed in the room, the zoom is torn
			// down, and its overlay and selection flag are cleared before the result talk plays.
			goBgZm.GetComponent<bg_idol1_zmthikuonki_starController> ().OnSuccessful = delegate() 
			{
				isCDTapeSolve = true;
				TapNG();
				SetEffectFlash();
				Wait(1f,()=>
				{
					setBgObj("bg_idol1_zmyukashita",true);
					Destroy_goBgZm();
					GC_GameManager.goOverRay.SetActive(false);
					GC_GameManager.bZmBgSelect = false;
					vir_ResetBgZmOpt();
					ShowTalk("SA3_bg_idol1_zmthikuonki");
					TapOK();
				});

			};
			break;

			//bg_idol1 yukashita
		case "bg_idol1_zmyukashita":

			//テープを張る
			if (isYukaitaTaped == false) 
			{
				// The tape talk shows only on the first opening of this zoom.
				isYukaitaTaped = true;
				ShowTalk ("SA_bg_idol1_yukaita");
			}

			if (isYukashitaOpen == true) 
			{
				//開いている状態
				TransformExtensions.FindChild (goBgZm,"bg_idol1_zmyukashita2").SetActive(true);
				// Before the camera is taken, both camera and film are shown. Once only the camera
				// is taken, the film alone is shown. With both taken, neither appears.
				if (isItemPolaroidcameraGottan == false) 
				{
					TransformExtensions.FindChild (goBgZm,"item_Polaroidcamera").SetActive(true);
					GameObject objF = TransformExtensions.FindChild (goBgZm,"item_film");
					objF.SetActive(true);
					NGUITools.DisableBoxCollider(objF, false);
				}
				else if (isItemFilmGottan == false) 
				{
					TransformExtensions.FindChild (goBgZm,"item_film").SetActive(true);
				}

			} 
			break;

			//bg_idol3 closet_naka
		case "bg_idol3_zmcloset_naka":
			TransformExtensions.FindChild (goBgZm,"bg_idol3_zmcloset_naka").SetActive(false);
			TransformExtensions.FindChild (goBgZm,"bg_idol3_zmcloset_naka2").SetActive(true);

			break;
		default:
			break;
		}
	}
	#endregion BGZoomにあるオブジェクトの出力

	#region 会話終了時のコマンド
	protected override void vir_NextTalk (string strNextCommand)
	{
		string txtCommand = strNextCommand;
		switch (txtCommand)
		{
		case "CustomizeFunc00":
			// Talk command CustomizeFunc00 drops the key bottle from the item list.
			listStrItem.Remove ("item_keybottle");
			break;

		default:
			break;
		}
	}
	#endregion 会話終了時のコマンド

	#region 会話終了時のコマンド
	/// <summary>
	/// Applies state changes when a talk with the given name ends.
	/// </summary>
	protected override void vir_EndTalkOption (string mCommand)
	{
		string txtCommand = mCommand;
		switch (txtCommand) 
		{
		case "SA_item_keybottle":
			// Marks the key bottle as ready to use, which enables the dining room step and sends
			// the bar taps to the final return false.
			iKeyBottleStatus = 2;
			break;
		case "SA2_bg_idol1_zmsidetable2":
			iSideTableStatus = 2;
			// Reveals the projector and screen in the room at once; Setup_bg_idol1 restores the
			// projector on later visits because the status is now 2.
			setBgObj ("bg_idol1_projector", true);
			setBgObj ("bg_idol1_screen", true);

			break;
		case "SA_item_Polaroidphoto1":
			// The camera counts as taken when this photo talk ends. Reopening the search footer
			// and rebuilding the floor zoom refreshes the view so only the film remains.
			isItemPolaroidcameraGottan = true;

			openFooterMenu (new string[]{ "Search", string.Empty } );
			setBgZm("bg_idol1_zmyukashita");

			break;
		case "SA_item_film":
			isItemFilmGottan = true;
			// Taking the film closes the talk menu, locks the search menu and starts the next
			// talk.
			bTalkMenuOpen = false;
			bSearchMenuLock = true;

			ShowTalk ("SA2_bg_idol1_kanekono");

			break;


			//bg_idol1 screenを開いた
		case "SE_bg_idol1_screen":
			{
				// The screen talk sets flag 0 and the projector talk sets flag 1; either order
				// works because CheckFlag runs after each.
				SetFlagAtIndex (0, true);
				CheckFlag ();
			}
			break;

			//bg_idol1 projectorを動かした
		case "SA2_bg_idol1_projector":
			{
				SetFlagAtIndex (1, true);
				CheckFlag ();
			}
			break;
		default:
			break;
		}

	}

	/// <summary>
	/// When CheckArrayFlag reports true, plays the closing SA5 talk and locks the talk and search
	/// menus.
	/// </summary>
	private void CheckFlag()
	{
		if (CheckArrayFlag ()) 
		{
			ShowTalk ("SA5");
			bTalkMenuOpen = false;
			bSearchMenuLock = true;
		}
	}
	#endregion 会話終了時のコマンド

	#region WaitFlagを次の会話を変える
	protected override bool vir_chkComment (string strTargetChara)
	{
		// Delegates to StageBase's automatic comment check, passing 1.
		return vir_chkCommentAuto (strTargetChara,1);
	}
	#endregion WaitFlagを次の会話を変える

	#region マック部屋処理
	protected override void vir_makeTalkMenu (string strTargetChara)
	{
		switch (strTargetChara) 
		{
		case "02":
			// Only character 02 gets a talk menu, built by splitTalkMenuText from 51; other
			// characters leave it unchanged.
			splitTalkMenuText (51);
			break;
		
		}
	}
	#endregion マック部屋処理

	#region 拡大した時（会話したとき）
	protected override void vir_SelectTalkMenu (string mNextCommond)
	{
		// Talk menu selections are always routed as character 02.
		vir_SelectTalkMenuAuto ("02", mNextCommond);
	}
	#endregion 拡大した時（会話したとき）

	#region ゲットアイテム時のコントロール
	/// <summary>
	/// Records the hook pole pickup; the method always returns false.
	/// </summary>
	protected override bool vir_ctrlGetItem (string strTargetNam)
	{
		switch (strTargetNam) 
		{
		case "item_hikkakebou":
			isItem_hikkakebouGotten = true;
			break;
		default:
			break;
		}
		return false;
	}
	#endregion ゲットアイテム時のコントロール


	#region Setup_bg
	/// <summary>
	/// Builds the middle room each time it is entered; the conditional parts restore earlier
	/// progress.
	/// </summary>
	private void Setup_bg_idol1()
	{
		setBgObj("bg_idol1_kanekono",true);

		setBgObj("bg_idol1_tirakari2",true);

		setBgObj("bg_idol1_zmsidetable",true);

		setBgObj("tap_bg_idol1_screen",true);

		setBgObj("bg_idol1_zmthikuonki",true);


		setBgObj("bg_idol1_screen",true);




		//ひっかけ棒をゲットしていない
		if (isItem_hikkakebouGotten == false) 
		{
			setBgObj("item_hikkakebou",true);
		}

		//サイドテーブルの状態
		if (iSideTableStatus == 2) 
		{
			setBgObj("bg_idol1_projector",true);
		}
			
		//スクリーン
		if (isScreenOpened == true) 
		{
			GameObject screenObj = TransformExtensions.FindChild (goBackground, "bg_idol1_screen");
			// Sets full scale directly, so an already opened screen appears without replaying the
			// tween from chkSpecialAction.
			screenObj.transform.localScale = Vector3.one;
		}

		//カセット解除
		if (isCDTapeSolve == true) 
		{
			// Keeps the floor object revealed by the star puzzle on later visits.
			setBgObj("bg_idol1_zmyukashita",true);
		}

	}
	private void Setup_bg_idol2()
	{
		setBgObj ("bg_idol2_zmposter",true);
	}
	private void Setup_bg_idol3()
	{
		setBgObj("bg_idol3_zmcloset_naka",true);
		setBgObj("bg_idol3_zmtrunk",true);
	}
	#endregion Setup_bg

	#region ChangeViewObj
	private void SetupChangeViewBtn()
	{
		// Wires the search menu's right and left arrow buttons to changeViewObj with the matching
		// direction.
		UIEventListener.Get(GC_GameManager.goSearchMenu.transform.Find("allow/right").gameObject).onClick = delegate(GameObject sender)
		{
			changeViewObj("right");
		};
		UIEventListener.Get(GC_GameManager.goSearchMenu.transform.Find("allow/left").gameObject).onClick = delegate(GameObject sender)
		{
			changeViewObj("left");
		};
	}

	protected override void vir_setBgObj (string strRightOrLeft)
	{
		// Strips the (Clone) suffix from the instantiated background name before comparing. From
		// bg_idol1, right goes to bg_idol2 and left goes to bg_idol3. bg_idol2 only goes left and
		// bg_idol3 only goes right, both back to bg_idol1. Other presses or rooms do nothing.
		string nowBgName = goBackground.name.Replace("(Clone)",string.Empty);

		if (nowBgName == strViewChangeBgName1) 
		{
			if (strRightOrLeft == "right")
			{
				setBg (strViewChangeBgName2);
			} 
			else if (strRightOrLeft == "left") 
			{
				setBg (strViewChangeBgName3);
			}
		} 
		else if (nowBgName == strViewChangeBgName2) 
		{
			if (strRightOrLeft == "left")
			{
				setBg (strViewChangeBgName1);
			}
		} 
		else if (nowBgName == strViewChangeBgName3) 
		{
			if (strRightOrLeft == "right")
			{
				setBg (strViewChangeBgName1);
			} 
		} 
	}

	/// <summary>
	/// Hides the arrow that leads nowhere: right in bg_idol2 and left in bg_idol3, with both shown
	/// in bg_idol1. In any other room the arrows are left as they are.
	/// </summary>
	protected override void vir_MoveViewAfter ()
	{
		string nowBgName = goBackground.name.Replace("(Clone)",string.Empty);

		if (nowBgName == strViewChangeBgName2) 
		{
			GC_GameManager.goSearchMenu.transform.Find ("allow/right").gameObject.SetActive (false);
		} 
		else if (nowBgName == strViewChangeBgName3) 
		{
			GC_GameManager.goSearchMenu.transform.Find ("allow/left").gameObject.SetActive (false);
		}
		else if (nowBgName == strViewChangeBgName1) 
		{
			GC_GameManager.goSearchMenu.transform.Find ("allow/right").gameObject.SetActive (true);
			GC_GameManager.goSearchMenu.transform.Find ("allow/left").gameObject.SetActive (true);
		}
	}
	#endregion ChangeViewObj
}
