/*
 * Shows the second picture when the "bg_osoto1" background is set up.
 */
using UnityEngine;

public class Stg_3_1 : StageBase {
	public Stg_3_1() {
		
	}

	protected override void vir_Start () {
		
	}
	
	
	protected override void setObjOpteBg(string strTargetBg) {
		switch (strTargetBg) {
		case "bg_osoto1":
			setBgObj("bg_osoto1_picture2", true);
			break;
		default:
			break;
		}
	}
}
