/*
 * Showing bg_bar also shows the bg_bar_menou and bg_bar_kiriko2 overlays.
 */
using UnityEngine;

public class SS6 : StageBase {
	protected override void setObjOpteBg (string strTargetBg) {
		switch (strTargetBg) {
		case "bg_bar":
			setBgObj ( "bg_bar_menou" , true );
			setBgObj ( "bg_bar_kiriko2" , true );
			break;
		}
	}
}
