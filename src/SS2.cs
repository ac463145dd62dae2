/*
 * Showing bg_bar adds two overlays. Talk hooks CustomizeFunc00 and 03 show and hide bg_bar_ruri,
 * and CustomizeFunc01 and 02 show and hide bg_bar_shihainin.
 */
using UnityEngine;

public class SS2 : StageBase {
	protected override void setObjOpteBg (string strTargetBg) {
		switch (strTargetBg) {
		case "bg_bar":
			setBgObj ( "bg_bar_menou" , true );
			setBgObj ( "bg_bar_kiriko" , true );
			break;
		}
	}

	protected override void vir_NextTalk(string strText) {
		switch (strText) {
		case "CustomizeFunc00":
			setBgObj("bg_bar_ruri", true);
			break;
		case "CustomizeFunc01":
			setBgObj("bg_bar_shihainin", true);
			break;
		case "CustomizeFunc02":
			setBgObj("bg_bar_shihainin", false);
			break;
		case "CustomizeFunc03":
			setBgObj("bg_bar_ruri", false);
			break;
		}
	}
}
