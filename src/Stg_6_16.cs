/*
 * Shows bg_osoto1_zmpics on bg_osoto1, and the yukashita, honndana2, kassya and kabe2 objects on
 * bg_osotodark1, whenever either background is set up.
 */
using UnityEngine;

public class Stg_6_16 : StageBase
{
	protected override void vir_Start()
	{

	}
	protected override void setObjOpteBg( string strTargetBg ) {



		switch ( strTargetBg ) {
		case "bg_osoto1" :
			setBgObj( "bg_osoto1_zmpics", true );
			break;
		case "bg_osotodark1" :
			setBgObj( "bg_osotodark1_yukashita", true );
			setBgObj( "bg_osotodark1_honndana2", true );
			setBgObj( "bg_osotodark1_kassya", true );
			setBgObj( "bg_osotodark1_kabe2", true);
			break;
		default :
			break;
		}
	}
}
