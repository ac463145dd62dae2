/*
 * Runs a puzzle stage over two dark backgrounds. Taps and item use set this class's fields, then
 * call Bg_ObjUpdate. setObjOpteBg and vir_setBgZmOpt read those fields back to choose which scene
 * and zoom objects are shown. A four-slot tile lock in the desk zoom, once solved, starts
 * iAction_honndana on a chain from 1 to 4 that ends with the shelf raised. Talk commands in
 * vir_InitCtrAdvTalk start tweens that block input, and each tween's finish callback moves the
 * talk on by one and unblocks input.
 */
using UnityEngine;
using System.Collections.Generic;

public class Stg_6_12 : StageBaseExtended_S6
{
	/// <summary>
	/// Local position of the chair after it has been moved; the S0 tween ends here and setObjOpteBg
	/// puts the chair here whenever bflg_Movechair is set.
	/// </summary>
	Vector3 vc3chairMovePos = new Vector3( -37f, 0f, 0f );
	/// <summary>
	/// One pickup flag per tile, index 0 to 3 for item_tile1 to item_tile4. A set flag hides that
	/// tile's pickup object: tile1 on bg_osotodark1, tile2 in the stew zoom, tile3 in the window
	/// zoom, tile4 on bg_osotodark2.
	/// </summary>
	bool[] bGetFlg_Tiles = new bool[ 4 ] ;
	/// <summary>
	/// Target slot contents: the lock opens only when slot i holds the value i+1.
	/// </summary>
	int[] iLockNo_zmdesk_Correct = new int[ 4 ]{ 1, 2, 3, 4 } ;
	/// <summary>
	/// Current desk slot contents, where 0 means empty. Values 1, 2, 3 and 4 stand for item_tile4,
	/// item_tile3, item_tile2 and item_tile1, so the solved state puts tile4 in slot 1 and tile1 in
	/// slot 4.
	/// </summary>
	int[] iLockNo_zmdesk = new int[ 4 ] ;


	bool bflg_Break_osotodark2_bonewall;
	/// <summary>
	/// The cobweb stays visible while this is below 2; the CU2 talk command sets it to 2.
	/// </summary>
	int iCount_kumonosu;
	/// <summary>
	/// Set as soon as S0 starts the chair tween. It places the chair at vc3chairMovePos and makes
	/// the cobweb tappable.
	/// </summary>
	bool bflg_Movechair;
	/// <summary>
	/// Once set, the window tap area gives way to the window zoom and the dark overlay on
	/// bg_osotodark2 is hidden.
	/// </summary>
	bool bflg_Break_window;

	bool bflg_Setkassya;

	/// <summary>
	/// Shelf progress: 0 means the desk is still locked, 1 is set by solving the desk, 2 by tapping
	/// yukaita, 3 by hanging the rope on the pulley, and 4 when the CU1 tween ends.
	/// </summary>
	int iAction_honndana;

	/// <summary>
	/// Lets the SA desk talk play only on the first tap before the lock is solved.
	/// </summary>
	bool bFirstZmDeskTalk;

	protected override void vir_Start()
	{
		bMoveInPossible = true;
		Init_ViewChangeBg_osotodark(0);
		SetupChangeViewBtn();
		bSearchMenuLock = false;
	}
	protected override void setObjOpteBg( string strTargetBg ) {

		switch ( strTargetBg ) {
		case "bg_osoto1" :
			setBgObj( "bg_osoto1_zmpics", true );
			break;
		case "bg_osotodark1" :
			Bg_Enabled_Obj( "bg_osotodark1_chair", true );
			// The position follows the flag on every setup, so the chair stays at the moved spot
			// when the view is shown again after the S0 tween.
			goBackground.transform.Find ( "bg_osotodark1_chair").localPosition  = (bflg_Movechair ? vc3chairMovePos : Vector3.zero );
			// The cobweb is shown until iCount_kumonosu reaches 2, but it only takes taps after
			// the chair has moved.
			Bg_Enabled_Obj( "bg_osotodark1_kumonosu", ( 2 > iCount_kumonosu ) );
			Bg_Enabled_Collider( "bg_osotodark1_kumonosu", bflg_Movechair );
			if ( bflg_Break_window ) {
				Bg_Enabled_Obj( "tap_bg_osotodark1_window", false );
				Bg_Enabled_Obj( "bg_osotodark1_zmmado", true );
			} else {
				Bg_Enabled_Obj( "tap_bg_osotodark1_window", true );
				Bg_Enabled_Obj( "bg_osotodark1_zmmado", false );
			}

			// At most one of the four shelf-stage objects matches iAction_honndana (1 to 4). Value
			// 0 shows none of them and also keeps yukashita hidden.
			Bg_Enabled_Obj( "bg_osotodark1_yukaita", ( 1 == iAction_honndana ) );
			Bg_Enabled_Obj( "bg_osotodark1_honndana1", ( 2 == iAction_honndana ) );
			Bg_Enabled_Obj( "bg_osotodark1_rope", ( 3 == iAction_honndana ) );
			Bg_Enabled_Obj( "bg_osotodark1_honndana2", ( 4 == iAction_honndana ) );
			Bg_Enabled_Obj( "bg_osotodark1_yukashita", ( 0 != iAction_honndana ) );
			Bg_Enabled_Obj( "bg_osotodark1_kassya", bflg_Setkassya );
			Bg_Enabled_Obj( "tap_bg_osotodark1_ceiling", !bflg_Setkassya );
			Bg_Enabled_Obj( "tap_bg_osotodark1_wheelchair", true) ;
			Bg_Enabled_Obj( "bg_osotodark1_zmstew", true );
			Bg_Enabled_Obj( "bg_osotodark1_zmdesk", true );

			Bg_Enabled_ItemObj( "item_tong" );
			// The collider is switched off after Bg_Enabled_ItemObj, so the tong cannot be tapped
			// in this view.
			Bg_Enabled_Collider( "item_tong", false );
			Bg_Enabled_ItemObj( "item_bar" );
			Bg_Enabled_Obj( "item_tile1", !bGetFlg_Tiles[ 0 ] );

			Bg_Enabled_Obj( "tap_bg_osotodark1_floor", true );

			break;

		case "bg_osotodark2" :

			Bg_Enabled_Obj( "bg_osotodark2_dark", !bflg_Break_window );
			Bg_Enabled_Obj( "bg_osotodark2_zmbone", bflg_Break_osotodark2_bonewall );
			Bg_Enabled_Obj( "tap_bg_osotodark2_bonewall", !bflg_Break_osotodark2_bonewall );
			Bg_Enabled_ItemObj( "item_hammer" );
			Bg_Enabled_Obj( "item_tile4", !bGetFlg_Tiles[ 3 ] );

			Bg_Enabled_ItemObj( "item_rope" );

			Bg_Enabled_Obj( "tap_bg_osotodark2_medicalinstrument", true) ;
			Bg_Enabled_Obj( "tap_bg_osotodark2_stretcher", true );
			Bg_Enabled_Obj( "tap_bg_osotodark2_litters", true );
			break;

		default :
			break;
		}
	}
	protected override void vir_setBgZmOpt( string strZoomName )
	{
		if ( strZoomName.CompareTo( "bg_osotodark1_zmstew" ) == 0 ) {
			BgZm_Enabled_Obj( "item_tile2", !bGetFlg_Tiles[ 1 ]);
			BgZm_Enabled_ItemObj( "item_smallbox" );
			return ;
		}
		if ( strZoomName.CompareTo( "bg_osotodark1_zmdesk" ) == 0 ) {
			set_zmdesk_Sprite();
			return ;
		}
		if ( strZoomName.CompareTo( "bg_osotodark2_zmbone" ) == 0 ) {
			BgZm_Enabled_ItemObj( "item_bonekey" );
			return ;
		}
		if ( strZoomName.CompareTo( "bg_osotodark1_zmmado" ) == 0 ) {
			BgZm_Enabled_Obj( "item_tile3", !bGetFlg_Tiles[ 2 ]);
			return ;
		}
	}
	/// <summary>
	/// Every listed item only sets bCloseNonText, and tiles also record their pickup flag. Any
	/// unlisted name falls through to the last line, so this always returns false.
	/// </summary>
	protected override bool vir_ctrlGetItem( string strTargetBg )
	{
		if ( strTargetBg.CompareTo( "item_tong" ) == 0 ) {
			bCloseNonText = true;
			return false;
		}
		if ( strTargetBg.CompareTo( "item_bar" ) == 0 ) {
			bCloseNonText = true;
			return false;
		}

		if ( strTargetBg.CompareTo( "item_tile1" ) == 0 ) {
			bGetFlg_Tiles[ 0 ] = true;
			bCloseNonText = true;
			return false;
		}
		if ( strTargetBg.CompareTo( "item_tile2" ) == 0 ) {
			bGetFlg_Tiles[ 1 ] = true;
			bCloseNonText = true;
			return false;
		}
		if ( strTargetBg.CompareTo( "item_tile3" ) == 0 ) {
			bGetFlg_Tiles[ 2 ] = true;
			bCloseNonText = true;
			return false;
		}
		if ( strTargetBg.CompareTo( "item_tile4" ) == 0 ) {
			bGetFlg_Tiles[ 3 ] = true;
			bCloseNonText = true;
			return false;
		}

		if ( strTargetBg.CompareTo( "item_smallbox" ) == 0 ) {
			bCloseNonText = true;
			return false;
		}
		if ( strTargetBg.CompareTo( "item_hammer" ) == 0 ) {
			bCloseNonText = true;
			return false;
		}

		if ( strTargetBg.CompareTo( "item_bonekey" ) == 0 ) {
			bCloseNonText = true;
			return false;
		}

		if ( strTargetBg.CompareTo( "item_kassya" ) == 0 ) {
			bCloseNonText = true;
			return false;
		}

		if ( strTargetBg.CompareTo( "item_board" ) == 0 ) {
			bCloseNonText = true;
			return false;
		}

		if ( strTargetBg.CompareTo( "item_rope" ) == 0 ) {
			bCloseNonText = true;
			return false;
		}

		return false;
	}



	/// <summary>
	/// Combining the small box with the bone key is refused while a talk or an item pickup is in
	/// progress. On success both items leave the list, the SA2 talk starts and the overlay goes to
	/// depth 60.
	/// </summary>
	protected override void setItemGousei() {
		if ( bTalkingFlg ) {
			return;
		}
		if ( bCtrlGetItem ) {
			return;
		}

		string strGotItemTexName = Get_SelectItemTextureName;

		if ( Item_GouseiCheck( strGotItemTexName, "item_smallbox", "item_bonekey", true ) ) {

			bNonDeleteItemBgZm = true;
			AudioManager.instance._Play("get");

			listStrItem.Remove( "item_smallbox" );
			listStrItem.Remove( "item_bonekey" );

			ctrAdvTalk("SA2",-1);

			SetOverRayDepth_60();
			return;
		}
	}

	/// <summary>
	/// Returning true ends the tap here. Cases that return false leave the tap to other handling;
	/// yukaita, for example, still changes state first.
	/// </summary>
	protected override bool chkSpecialAction( string strTarget )
	{
		// Applies only before the small box is held: with the tong selected the SA2 talk plays,
		// otherwise the plain SA talk. Once the box is held the tap falls through to the final
		// false.
		if ( strTarget.CompareTo( "item_smallbox" ) == 0 ) {
			if ( !Item_GetCheck( "item_smallbox" ) ) {
				if ( Item_SelectCheck( "item_tong" ) ) {
					ctrAdvTalk("SA2_bg_osotodark1_zmstew",-1);
					SetOverRayDepth_60();
					return true;
				}
				ctrAdvTalk("SA_bg_osotodark1_zmstew",-1);
				return true;
			}
		}
		if ( strTarget.CompareTo( "item_rope" ) == 0 ) {
			ctrAdvTalk("SE_item_rope",-1);
			return true;
		}
		if ( strTarget.CompareTo( "item_hammer" ) == 0 ) {
			ctrAdvTalk("SE_item_hammer",-1);
			return true;
		}
		// Only reachable at stage 1, because yukaita is shown only when iAction_honndana is 1; the
		// tap raises progress to 2.
		if ( strTarget.CompareTo( "bg_osotodark1_yukaita" ) == 0 ) {
			iAction_honndana = 2;
			Bg_ObjUpdate();
			return false;
		}
		if ( strTarget.CompareTo( "bg_osotodark1_kumonosu" ) == 0 ) {
			return false;
		}

		if ( strTarget.CompareTo( "bg_osotodark1_chair" ) == 0 ) {
			if ( bflg_Movechair ) {
				ctrAdvTalk("SE2_bg_osotodark1_chair",-1);
				return true;
			}

			return false;
		}

		if ( strTarget.CompareTo( "bg_osotodark1_wheelchair" ) == 0 ) {
			return false;
		}

		// After the pulley is fitted, ceiling taps are absorbed. Fitting it uses up item_kassya,
		// and the rebuild then hides this tap area.
		if ( strTarget.CompareTo( "tap_bg_osotodark1_ceiling" ) == 0 ) {

			if ( bflg_Setkassya ) {
				return true;
			}
			if ( Item_SelectCheck( "item_kassya" ) ) {
				bflg_Setkassya = true;
				listStrItem.Remove( "item_kassya" );
				Bg_ObjUpdate();
				ctrAdvTalk("SE2_tap_bg_osotodark1_ceiling",-1);
				return true;
			}

			return false;

		}
		// Breaking the window needs item_bar selected; the bar is not removed from the list.
		if ( strTarget.CompareTo( "tap_bg_osotodark1_window" ) == 0 ) {
			if ( !bflg_Break_window ) {
				if ( Item_SelectCheck( "item_bar" ) ) {
					bflg_Break_window = true;
					Bg_ObjUpdate();
					ctrAdvTalk("SA2_tap_bg_osotodark1_window",-1);
					return true;
				}
			}

			return false;
		}

		if ( strTarget.CompareTo( "tap_bg_osotodark2_medicalinstrument" ) == 0 ) {
			return false;
		}
		if ( strTarget.CompareTo( "tap_bg_osotodark2_stretcher" ) == 0 ) {
			return false;
		}
		// The wall is broken with the selected hammer, which is kept; the redraw then shows the
		// bone zoom and hides this tap area.
		if ( strTarget.CompareTo( "tap_bg_osotodark2_bonewall" ) == 0 ) {
			if ( Item_SelectCheck( "item_hammer" ) ) {
				bflg_Break_osotodark2_bonewall = true;
				Bg_ObjUpdate();
				ctrAdvTalk("SA2_tap_bg_osotodark2_bonewall",-1);
				return true;
			}
			return false;
		}
		// The stew zoom tap is absorbed only once the small box is held; before that it reaches
		// the final false.
		if ( strTarget.CompareTo( "bg_osotodark1_zmstew" ) == 0 ) {
			if ( Item_GetCheck( "item_smallbox" ) ) {
				return true;
			}
		}
		// Before the desk is unlocked, only the first tap talks. After that, SE3 plays on every
		// tap. Either way the tap is absorbed.
		if ( strTarget.CompareTo( "bg_osotodark1_zmdesk" ) == 0 ) {
			if ( 0 == iAction_honndana ) {
				if ( !bFirstZmDeskTalk ) {
					ctrAdvTalk("SA_bg_osotodark1_zmdesk", -1);
					bFirstZmDeskTalk = true;
				}
			} else {
				ctrAdvTalk("SE3_bg_osotodark1_zmdesk", -1);
			}
			return true;
		}
		if ( strTarget.CompareTo( "bg_osotodark1_zmkabe" ) == 0 ) {
			// BGにetclick設定なし 故に、NOACTIONでreturn true
			return true;
		}

		// The rope only hangs on the pulley at stage 2. The rope is then used up, progress goes to
		// 3 and the rope fades in by its own TweenAlpha. Taps at any other time are absorbed
		// silently.
		if ( strTarget.CompareTo( "bg_osotodark1_kassya" ) == 0 ) {
			if ( Item_SelectCheck( "item_rope" ) && ( 2 == iAction_honndana ) ) {
				listStrItem.Remove( "item_rope");
				iAction_honndana = 3;
				Bg_Enabled_Obj( "bg_osotodark1_rope", true);
				goBackground.transform.Find( "bg_osotodark1_rope" ).GetComponent<TweenAlpha>().PlayForward();
				ctrAdvTalk("SA5",-1);
			}
			return true;
		}
		return false;
	}

	/// <summary>
	/// Finish callback added by CU1 to the honndana2 tween. It sets the final shelf stage, redraws,
	/// moves the talk to the next index and lifts the ray block that CU1 set.
	/// </summary>
	public void AmFinish_honndana2_Up() {
		iAction_honndana = 4;
		Bg_ObjUpdate();
		ctrAdvTalk( string.Empty, AdvtalkIndex+=1);

		RayBlock.instance.RayBlockActive( false );

		TapOK();
	}
	/// <summary>
	/// Finish callback of the S0 chair tween. It redraws so the cobweb collider turns on, moves the
	/// talk to the next index and lifts the ray block.
	/// </summary>
	public void AmFinish_chair_Move() {
		Bg_ObjUpdate();
		ctrAdvTalk( string.Empty, AdvtalkIndex+=1);
		TapOK();
		RayBlock.instance.RayBlockActive( false );
	}

	protected override void vir_tapFlg( string strTarget ) {

	}
	protected override void vir_InitCtrAdvTalk( string mSearchCommand ) {
		// Opens the closet zoom only when no zoom is open, so a zoom that is already open is not
		// replaced.
		if ( mSearchCommand.CompareTo( "SA1" ) == 0 ) {
			if ( goBgZm == null ) {
				NovelOption_BgZoom ( "bg_osoto1_zmcloset" ) ;
				setBgZmObj( "bg_osoto1_zmcloset1", true );
			}
		}
		if ( mSearchCommand.CompareTo( "CU2" ) == 0 ) {
			iCount_kumonosu = 2;
			Bg_ObjUpdate();

			return;
		}

		// Blocks input, then waits 1 s and crossfades over 2 s: rope and honndana1 fade from 1 to
		// 0 while honndana2 fades from 0 to 1. The honndana2 tween calls AmFinish_honndana2_Up
		// when it ends.
		if ( mSearchCommand.CompareTo( "CU1" ) == 0 ) {
			RayBlock.instance.RayBlockActive( true );
			Debug.Log( "vir_InitCtrAdvTalk CU1" );
			TweenAlpha ta_rope = goBackground.transform.Find( "bg_osotodark1_rope" ).GetComponent<TweenAlpha>();
			TweenAlpha ta_honndana1 = goBackground.transform.Find( "bg_osotodark1_honndana1" ).GetComponent<TweenAlpha>();
			TweenAlpha ta_honndana2 = goBackground.transform.Find( "bg_osotodark1_honndana2" ).GetComponent<TweenAlpha>();
			ta_rope.StopAllCoroutines();
			ta_honndana1.delay = ta_honndana2.delay = ta_rope.delay = 1f;
			ta_honndana1.duration = ta_honndana2.duration = ta_rope.duration = 2f;
			ta_honndana2.AddOnFinished( new EventDelegate.Callback(AmFinish_honndana2_Up) );
			ta_honndana1.from = ta_rope.from = ta_honndana2.to = 1f;
			ta_honndana1.to = ta_rope.to = ta_honndana2.from = 0f;
			ta_rope.ResetToBeginning();
			ta_honndana1.ResetToBeginning();
			ta_honndana2.ResetToBeginning();
			// honndana2 is enabled here before it plays, because setObjOpteBg shows it only once
			// stage 4 is set, and the fade-in would not be seen otherwise.
			Bg_Enabled_Obj( "bg_osotodark1_honndana2", true );
			ta_rope.PlayForward();
			ta_honndana1.PlayForward();
			ta_honndana2.PlayForward();

		}
		// Runs only on the first S0. The flag is set before the tween starts, so a later setup
		// already places the chair at its target. The chair moves from the origin to
		// vc3chairMovePos over 1 s, and then AmFinish_chair_Move runs.
		if ( mSearchCommand.CompareTo( "S0" ) == 0 ) {
			if ( !bflg_Movechair ) {
				RayBlock.instance.RayBlockActive( true );
				bflg_Movechair = true;
				TweenPosition tp = goBackground.transform.Find( "bg_osotodark1_chair" ).GetComponent<TweenPosition>();
				tp.StopAllCoroutines();
				tp.delay = 0f;
				tp.duration = 1f;
				tp.AddOnFinished( new EventDelegate.Callback(AmFinish_chair_Move) );
				tp.from = Vector3.zero;
				tp.to = vc3chairMovePos;
				tp.ResetToBeginning();
				tp.PlayForward();
			}
		}

	}

	protected override void vir_EndTalkOption( string strTarget )
	{

	}

	protected override void vir_NextTalk( string strTargetCommand )
	{

	}
	protected override void vir_MoveAutoTalkOpt( string strCommand ) {
		if ( strCommand.CompareTo( "CUZM1" ) == 0 ) {
			NovelOption_BgZoom( string.Empty );
		}
	}




	/// <summary>
	/// Sets the four sprites Tile1 to Tile4 of the open zoom, which must be the desk zoom. Slot i
	/// uses prefix a, b, c or d plus its value; for example, slot 2 holding 3 shows
	/// "bg_osotodark1_zmdesk_b-3". An empty slot hides its sprite.
	/// </summary>
	void set_zmdesk_Sprite() {
		for ( int i=0; i<4; i++ ) {
			string strTexture = string.Empty;
			switch ( i ) {
			case 0:
				strTexture = "bg_osotodark1_zmdesk_a-";
				break;
			case 1:
				strTexture = "bg_osotodark1_zmdesk_b-";
				break;
			case 2:
				strTexture = "bg_osotodark1_zmdesk_c-";
				break;
			case 3:
				strTexture = "bg_osotodark1_zmdesk_d-";
				break;
			}

			Debug.Log( "set_zmdesk_Sprite >> Tile" + ( i + 1 ).ToString() );
			UISprite uis = goBgZm.transform.Find( "Tile" + ( i + 1 ).ToString() ).GetComponent<UISprite>();

			if ( 0 != iLockNo_zmdesk[ i ] ) {
				Debug.Log( " SetData >> " + strTexture + iLockNo_zmdesk[ i ].ToString() );
				uis.enabled = true;
				uis.spriteName = strTexture + iLockNo_zmdesk[ i ].ToString();
			} else {
				Debug.Log( " Dont >> " + strTexture + iLockNo_zmdesk[ i ].ToString() );
				uis.enabled = false;
			}
		}
	}
	/// <summary>
	/// mObjName must be a slot number from "1" to "4", which is parsed to an index from 0 to 3.
	/// Nothing changes once the desk is unlocked.
	/// </summary>
	void click_zmdesk_No( string mObjName ) {
		if ( 0 != iAction_honndana ) {
			return;
		}
		int iIndex = int.Parse( mObjName ) - 1;
		// A filled slot is emptied and its tile handed back; for example, value 2 gives
		// item_tile3.
		if ( 0 != iLockNo_zmdesk[ iIndex ] ) {
			string mStrGetItem = string.Empty;
			switch ( iLockNo_zmdesk[ iIndex ] ) {
			case 1:
				mStrGetItem = "item_tile4";
				break;
			case 2:
				mStrGetItem = "item_tile3";
				break;
			case 3:
				mStrGetItem = "item_tile2";
				break;
			case 4:
				mStrGetItem = "item_tile1";
				break;
			}
			iLockNo_zmdesk[ iIndex ] = 0;
			set_zmdesk_Sprite();
			bCloseNonText = true;
			bNonDeleteItemBgZm = true;
			ctrlGetItem ( mStrGetItem );
			AudioManager.instance._Play("button");
			return;
		} else {
			// An empty slot takes the first selected tile in the order tile1 to tile4. If none is
			// selected, nothing happens.
			if ( Item_SelectCheck( "item_tile1" ) ) {
				iLockNo_zmdesk[ iIndex ] = 4;
				listStrItem.Remove( "item_tile1" );
				AudioManager.instance._Play("button");
			} else
			if ( Item_SelectCheck( "item_tile2" ) ) {
				iLockNo_zmdesk[ iIndex ] = 3;
				listStrItem.Remove( "item_tile2" );
				AudioManager.instance._Play("button");
			} else
			if ( Item_SelectCheck( "item_tile3" ) ) {
				iLockNo_zmdesk[ iIndex ] = 2;
				listStrItem.Remove( "item_tile3" );
				AudioManager.instance._Play("button");
			} else
			if ( Item_SelectCheck( "item_tile4" ) ) {
				iLockNo_zmdesk[ iIndex ] = 1;
				listStrItem.Remove( "item_tile4" );
				AudioManager.instance._Play("button");
			} else {
				return;
			}

			useItemAfterDestroy();

			Debug.Log( "iLockNo_zmdesk[ mIndex ]" + iLockNo_zmdesk[ iIndex ] );

			set_zmdesk_Sprite();

			// Any slot that differs from iLockNo_zmdesk_Correct stops here. Only the exact fill
			// {1,2,3,4} goes on to unlock.
			for ( int i=0; i<iLockNo_zmdesk.Length; i++ ) {
				if( !iLockNo_zmdesk[ i ].Equals( iLockNo_zmdesk_Correct[ i ] ) ) {
					return ;
				}
			}

			// Unlocking sets stage 1, which shows yukaita and blocks further slot changes, then
			// starts the unlock talk.
			iAction_honndana = 1;
			set_zmdesk_Sprite();

			Bg_ObjUpdate();
			ctrAdvTalk( "SA2_bg_osotodark1_zmdesk", - 1 );
		}
	}
}
