/*
 * Search puzzle on bg_couple4. Three flags record a tap on either kyoko object and taps on akari1
 * and akari2 made while item_bouennkyou is selected. When one of those scenes ends with all three
 * set, the search menu locks and SA2 starts. CustomizeFunc00 later hides the character objects.
 */
using UnityEngine;

//=========================================================================
//Ｓｔｇ_４_１７
//=========================================================================
public class Stg_4_17 : StageBase
{
	bool bTalk1;
	bool bTalk2;
	bool bTalk3;


	public Stg_4_17()
	{
		
	}

	protected override void vir_Start()
	{
		// Movement is allowed from the start of this stage.
		bMoveInPossible = true;
	}

	protected override void setObjOpteBg(string strTargetBg)
	{
		switch (strTargetBg) {
		case "bg_couple4":
			setBgObj("akari1", true);
			setBgObj("akari2", true);
			setBgObj("bg_couple4_tooru", true);
			setBgObj("bg_couple4_kyoko", true);
			setBgObj("bg_couple4_kyoko2", true);
			break;
			
			default:
			break;
		}
	}

	protected override bool chkSpecialAction (string strTarget)
	{
		switch (strTarget) {
			
		case "bg_couple4_tooru":
			ctrAdvTalk("SE_bg_couple4_tooru", -1);
			return true;
			
		case "bg_couple4_kyoko":
		case "bg_couple4_kyoko2":
			bTalk1 = true;
			ctrAdvTalk("SE_bg_couple4_kyoko", -1);
			return true;
			
		case "akari1":
			// strSelectItemName holds the instantiated object name, hence the "(Clone)" suffix;
			// tapping without this item plays the SE scene and leaves the flag unset.
			if (strSelectItemName == "item_bouennkyou(Clone)") {
				bTalk2 = true;
				ctrAdvTalk("SA2_tap_bg_couple4_light1", -1);
			} else {
				ctrAdvTalk("SE_tap_bg_couple4_light1", -1);
			}
			return true;
			
		case "akari2":
			if (strSelectItemName == "item_bouennkyou(Clone)") {
				bTalk3 = true;
				ctrAdvTalk("SA2_tap_bg_couple4_light2", -1);
			} else {
				ctrAdvTalk("SE_tap_bg_couple4_light2", -1);
			}
			return true;
			
		default:
			break;
		}
		return false;
	}
	
	protected override void vir_EndTalkOption (string strCommand)
	{
		switch (strCommand) {
		case "SE_bg_couple4_kyoko":
		case "SA2_tap_bg_couple4_light1":
		case "SA2_tap_bg_couple4_light2":
			// For example, with kyoko and light1 done, tapping light2 with the item sets bTalk3
			// before its scene, so SA2 starts when that scene ends.
			if (bTalk1 && bTalk2 && bTalk3) {
				bSearchMenuLock = true;
				ctrAdvTalk("SA2", -1);
			}
			break;
		}
	}
	
	protected override void vir_NextTalk (string strText)
	{
		switch (strText) {
		case "CustomizeFunc00":
			setBgObj("bg_couple4_tooru", false);
			setBgObj("bg_couple4_kyoko", false);
			setBgObj("bg_couple4_kyoko2", false);
			break;
		}
	}

}
