/*
 * Toggles bg_couple4_tooru2 from dialogue markers. "CustomizeFunc00" during auto talk shows it,
 * and "CustomizeFunc01" in vir_NextTalk hides it.
 */
using UnityEngine;

//=========================================================================
//Ｓｔｇ_４_１５
//=========================================================================
public class Stg_4_15 : StageBase
{

	public Stg_4_15(){
	}

	protected override void vir_Start()
	{
	}

	protected override void vir_NextTalk (string strText)
	{
		switch (strText) {
		case "CustomizeFunc01":
			setBgObj("bg_couple4_tooru2", false);
			break;

			default:
			break;
		}
	}
	
	protected override void vir_MoveAutoTalkOpt (string stCommand)
	{
		// Any other auto-talk command leaves the object unchanged.
		switch (stCommand) {
		case "CustomizeFunc00":
			setBgObj("bg_couple4_tooru2", true);
			break;
			
			default:
			break;
		}
	}

}
