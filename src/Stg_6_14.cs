/*
 * Shows the two dark backgrounds with the shelf already raised, using a fixed set of enabled
 * objects. The CU1 talk command fades kabe2 in on top of kabe1 while input is blocked. The tween's
 * finish callback then hides kabe1, moves the talk on by one and unblocks input.
 */
using UnityEngine;

public class Stg_6_14 : StageBaseExtended_S6
{
	protected override void vir_Start()
	{
		bMoveInPossible = true;
		Init_ViewChangeBg_osotodark(0);
		SetupChangeViewBtn();
		bSearchMenuLock = false;
	}
	protected override void setObjOpteBg( string strTargetBg ) {

		switch ( strTargetBg ) {
		case "bg_osotodark1" :
			Bg_Enabled_Obj( "tap_bg_osotodark1_wheelchair", true) ;
			Bg_Enabled_Obj( "bg_osotodark1_zmstew", true );
			Bg_Enabled_Obj( "bg_osotodark1_kabe1", true);
			Bg_Enabled_Obj( "bg_osotodark1_yukashita", true);
			Bg_Enabled_Obj( "bg_osotodark1_honndana2", true);
			// The raised shelf is shown but cannot be tapped.
			Bg_Enabled_Collider( "bg_osotodark1_honndana2", false );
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
		if ( strZoomName.CompareTo( "bg_osotodark2_zmbone" ) == 0 ) {
			BgZm_Enabled_Collider( "bg_osotodark2_zmbone", true );
			return ;
		}
	}
	protected override bool vir_ctrlGetItem( string strTargetBg )
	{
		// Picking up the diary keeps the current zoom open; every item still returns false.
		if ( strTargetBg.CompareTo( "item_oosotodiary" ) == 0 ) {
			bNonDeleteItemBgZm = true;
			return false;
		}
		return false;
	}



	protected override void vir_InitCtrAdvTalk( string mSearchCommand ) {
		if ( mSearchCommand.CompareTo( "CU1" ) == 0 ) {
			RayBlock.instance.RayBlockActive( true );
			// kabe2 fades from 0 to 1 over 1 s after a 0.5 s delay. It is enabled before playing
			// so the fade can be seen.
			TweenAlpha ta = goBackground.transform.Find( "bg_osotodark1_kabe2" ).GetComponent<TweenAlpha>();
			ta.delay = 0.5f;
			ta.duration = 1f;
			ta.AddOnFinished( new EventDelegate.Callback(AmFinish_kabe2) );
			ta.from = 0f;
			ta.to = 1f;
			ta.ResetToBeginning();
			Bg_Enabled_Obj( "bg_osotodark1_kabe2", true );

			ta.PlayForward();
		}
	}
	/// <summary>
	/// kabe1 is hidden only after kabe2 is fully opaque, so no gap shows during the fade.
	/// </summary>
	public void AmFinish_kabe2() {
		Bg_Enabled_Obj( "bg_osotodark1_kabe1", false );
		Bg_Enabled_Obj( "bg_osotodark1_kabe2", true );
		ctrAdvTalk( string.Empty, AdvtalkIndex+=1);
		RayBlock.instance.RayBlockActive( false );
		TapOK();
	}
	/// <summary>
	/// Taps on honndana1 are absorbed; all other taps return false.
	/// </summary>
	protected override bool chkSpecialAction( string strTargetName )
	{
		switch ( strTargetName ) {
		case "bg_osotodark1_honndana1" :
			return true;
		}
		return false;
	}
}
