/*
 * Shows bg_osoto1_zmpics whenever bg_osoto1 is set up; the stage adds nothing else.
 */
using UnityEngine;

public class Stg_6_17 : StageBase
{
	protected override void vir_Start()
	{

	}
	protected override void setObjOpteBg( string strTargetBg ) {



		switch ( strTargetBg ) {
		case "bg_osoto1" :
			setBgObj( "bg_osoto1_zmpics", true );
			break;
		default :
			break;
		}
	}
}
