/*
 * Adds the race picture and the crowd when the "bg_gambler3" room is shown.
 */
using UnityEngine;

public class Stg_2_7 : StageBase {
	protected override void vir_Start() {
	
	}
	
	protected override void setObjOpteBg(string strTargetBg) {
		switch(strTargetBg) {
		case "bg_gambler3":
			setBgObj("bg_gambler3_racingpicture1", true);
			setBgObj("bg_gambler3_people", true);
			break;
		default:
			break;
		}
	}
}
