/*
 * Whenever bg_osotodark1 is set up, turns on its yukashita, honndana2 and kassya objects; the
 * stage has no other logic.
 */
using UnityEngine;

public class Stg_6_13 : StageBase
{
	protected override void vir_Start()
	{

	}
	protected override void setObjOpteBg( string strTargetBg ) {



		switch ( strTargetBg ) {
		case "bg_osotodark1" :
			setBgObj( "bg_osotodark1_yukashita", true );
			setBgObj( "bg_osotodark1_honndana2", true );
			setBgObj( "bg_osotodark1_kassya", true );
			break;
		default :
			break;
		}
	}
}
