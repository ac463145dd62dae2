/*
 * Makes the second picture visible when the "bg_osoto1" background is set up.
 */
using UnityEngine;

public class Stg_3_13 : StageBase {
	public Stg_3_13() {
		
	}


	protected override void setObjOpteBg(string strTargetBg) {
		switch (strTargetBg) {
		case "bg_osoto1":
			goBackground.transform.Find ("bg_osoto1_picture2").gameObject.SetActive (true);
			break;
		default:
			break;
		}
	}
}
