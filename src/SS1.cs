/*
 * Showing bg_waitroom2 hides the plain background and shows an extra layer, and the talk hook
 * CustomizeFunc00 shows a second layer. vir_Start does nothing.
 */
using UnityEngine;

public class SS1 : StageBase {
	protected override void vir_Start() {

	}

	protected override void setObjOpteBg ( string strTargetBg ) {
		switch ( strTargetBg ) {
		case "bg_waitroom2" :
			setBgObj ( "background" , false );
			setBgObj ( "bg_waitroom2_tirakari" , true );
			break;
		}
	}

	protected override void vir_NextTalk(string strText) {
		switch ( strText ) {
		case "CustomizeFunc00":
			setBgObj ( "bg_waitroom2_tirakari2" , true );
			break;
		}
	}
}
