/*
 * Runs a board-reading stage. The SA1 talk opens the wall zoom through a local setBgZm, and each
 * item on that zoom starts its own talk. After every talk, vir_EndTalkOption checks whether the
 * atori area has been tapped and all five items are held; if so, it locks the search menu and
 * plays SA7. The CU_ek and CU_sk commands show and hide the zoom while it stays loaded, and CU1
 * and CU2 remove the photo and the diary.
 */
using UnityEngine;

public class Stg_6_15 : StageBaseExtended_S6
{
	/// <summary>
	/// Set by the first tap on the atori area of the wall zoom; this is one of the conditions for
	/// SA7.
	/// </summary>
	bool bFlg_bg_tap_bg_osotodark1_zmkabe_atori;

	protected override void vir_Start()
	{
		bMoveInPossible = true;
		Init_ViewChangeBg_osotodark(0);
		SetupChangeViewBtn();
	}

	protected void setBgZm( string strZoomName ) {

		Debug.Log( "Zoom2");

		// Any open zoom is destroyed before the new one is loaded into goBgZm.
		Destroy_goBgZm();

		setMiddleObj( "ZoomBg/" + strZoomName, ref goBgZm );

		chkBgZmOnItem();

		GC_GameManager.goOverRay.SetActive( true );
		// The overlay is shown at depth 60 and the zoom is marked as selected. The search menu
		// "allow" object is hidden if it is active.
		GC_GameManager.goOverRay.GetComponent<UISprite>().depth = 60;
		GC_GameManager.bZmBgSelect = true;

		if ( GC_GameManager.goSearchMenu.transform.Find( "allow" ).gameObject.activeSelf ) {
			GC_GameManager.goSearchMenu.transform.Find( "allow" ).gameObject.SetActive( false );
		}

		// Options are applied last, so the loaded zoom's children can be found.
		vir_setBgZmOpt( strZoomName );
	}

	protected override void setObjOpteBg( string strTargetBg ) {



		switch ( strTargetBg ) {
		case "bg_osotodark1" :
			Bg_Enabled_Obj( "tap_bg_osotodark1_wheelchair", true) ;
			Bg_Enabled_Obj( "bg_osotodark1_zmstew", true );
			Bg_Enabled_Obj( "bg_osotodark1_kabe2", true);
			Bg_Enabled_Obj( "bg_osotodark1_yukashita", true);
			Bg_Enabled_Obj( "bg_osotodark1_honndana2", true);
			Bg_Enabled_Obj( "bg_osotodark1_kassya", true);
			break;
		case "bg_osotodark2" :
			Bg_Enabled_Obj( "bg_osotodark2_zmbone", true);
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
		// The close button is hidden, so this zoom cannot be closed by it.
		if ( strZoomName.CompareTo( "bg_osotodark1_zmkabe" ) == 0 ) {
			BgZm_Enabled_Obj( "bg_tap_bg_osotodark1_zmkabe_atori", true );
			BgZm_Enabled_Obj( "item_oosotomemo", true );
			BgZm_Enabled_Obj( "item_map", true );
			BgZm_Enabled_Obj( "item_atoripicture", true );
			BgZm_Enabled_Obj( "item_shifttable2", true );
			BgZm_Enabled_Obj( "item_resume", true );
			BgZm_Enabled_Obj( "bg_osotodark1_zmkabe_Photo", true );
			BgZm_Enabled_Obj( "bg_osotodark1_zmkabe_nikki", true );
			BgZm_Enabled_Obj( "close", false );
			return ;
		}
	}

	protected override bool vir_ctrlGetItem( string strTargetBg )
	{
		// The broken diary keeps both the background item and the zoom; bCloseNonText is cleared.
		if ( strTargetBg.CompareTo( "item_brokendiary" ) == 0 ) {
			bCloseNonText = false;
			bDeleteItemBg = false;
			bNonDeleteItemBgZm = true;
			return false;
		}
		return false;
	}

	protected override bool chkSpecialAction( string strTarget )
	{
		// Turns the menu reset sprite on at each tap. vir_EndTalkOption may turn it off again.
		GC_GameManager.goMenuReset.transform.GetComponent<UISprite>().enabled = true;

		// Hides the tap area after its first use and returns false, so the tap is not absorbed
		// here.
		if ( strTarget.CompareTo( "bg_tap_bg_osotodark1_zmkabe_atori" ) == 0 ) {
			bFlg_bg_tap_bg_osotodark1_zmkabe_atori = true;
			BgZm_Enabled_Obj( "bg_tap_bg_osotodark1_zmkabe_atori", false );
			return false;
		}

		if ( strTarget.CompareTo( "item_oosotomemo" ) == 0 ) {
			ctrAdvTalk( "SA2", -1 );
			return true;
		}

		if ( strTarget.CompareTo( "item_map" ) == 0 ) {
			ctrAdvTalk( "SE3", -1 );
			return true;
		}

		if ( strTarget.CompareTo( "item_atoripicture" ) == 0 ) {
			ctrAdvTalk( "SA4", -1 );
			return true;
		}

		if ( strTarget.CompareTo( "item_shifttable2" ) == 0 ) {
			ctrAdvTalk( "SA5", -1 );
			return true;
		}

		if ( strTarget.CompareTo( "item_resume" ) == 0 ) {
			ctrAdvTalk( "SA6", -1 );
			return true;
		}

		return false;
	}

	/// <summary>
	/// Each command returns at once; CU1 and CU2 each remove one object from the open wall zoom.
	/// </summary>
	protected override void vir_InitCtrAdvTalk( string mSearchCommand ) {
		if ( mSearchCommand.CompareTo( "SA1" ) == 0 ) {
			setBgZm( "bg_osotodark1_zmkabe" );
			return;
		}
		if ( mSearchCommand.CompareTo( "CU1" ) == 0 ) {

			BgZm_Enabled_Obj( "bg_osotodark1_zmkabe_Photo", false );
			return ;
		}
		if ( mSearchCommand.CompareTo( "CU2" ) == 0 ) {

			BgZm_Enabled_Obj( "bg_osotodark1_zmkabe_nikki", false );
			return ;
		}
	}

	protected override void vir_TapOption( string mCommand )
	{
	}


	protected override void vir_ChangeData( string strCommand )
	{
		// Shows or hides the open zoom without destroying it; goBgZm must exist.
		if ( strCommand.CompareTo( "CU_ek" ) == 0 ) {
			goBgZm.SetActive(true);
			return;
		}

		if ( strCommand.CompareTo( "CU_sk" ) == 0 ) {
			goBgZm.SetActive(false);
			return;
		}
	}

	protected override void vir_EndTalkOption( string strTarget )
	{
		// Ending the broken-diary talk changes no menu state.
		if ( strTarget.CompareTo( "SA_item_brokendiary" ) == 0 ) {
			return;
		}

		GC_GameManager.goOverRay.GetComponent<UISprite>().depth = 60;
		// SA7 needs the atori tap and all five items to be held. Once that holds, the check wins
		// over the SA1 case, and the reset sprite stays on.
		if ( bFlg_bg_tap_bg_osotodark1_zmkabe_atori && Item_GetCheck( "item_map" ) && Item_GetCheck( "item_oosotomemo" ) && Item_GetCheck( "item_atoripicture" ) && Item_GetCheck( "item_shifttable2" ) && Item_GetCheck( "item_resume" ) ) {
			bSearchMenuLock = true;
			GC_GameManager.goMenuReset.transform.GetComponent<UISprite>().enabled = true;
			ctrAdvTalk( "SA7", -1 );
		} else if ( strTarget.CompareTo( "SA1" ) == 0 ) {
			// After SA1 the search menu is opened and the talk and file menus are cleared.
			bSearchMenuLock = false;
			bTalkMenuOpen = false;
			bFileMenuPush = false;
			bSearchMenuOpen = true;
			GC_GameManager.goMenuReset.transform.GetComponent<UISprite>().enabled = false;
		} else {
			GC_GameManager.goMenuReset.transform.GetComponent<UISprite>().enabled = false;
		}
	}
}
