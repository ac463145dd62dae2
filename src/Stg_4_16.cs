/*
 * Shows bg_couple4_tooru2 on entering bg_couple4 and reacts to three dialogue markers.
 * CustomizeFunc00 shows akari1 and akari2, and CustomizeFunc01 hides tooru2. CustomizeFunc02,
 * received during auto talk, shows tooru, kyoko and kyoko2.
 */
using UnityEngine;

//=========================================================================
//Ｓｔｇ_４_１６
//=========================================================================
public class Stg_4_16 : StageBase
{

	public Stg_4_16(){
	}

	protected override void vir_Start()
	{
	}

	protected override void setObjOpteBg(string strTargetBg)
	{
		switch (strTargetBg) {
		case "bg_couple4":
			setBgObj("bg_couple4_tooru2", true);
			break;
			
			default:
			break;
		}
	}
	
	protected override void vir_NextTalk (string strText)
	{
		// There is no default case; any other marker has no effect.
		switch (strText) {
		case "CustomizeFunc00":
			setBgObj("akari1", true);
			setBgObj("akari2", true);
			break;
			
		case "CustomizeFunc01":
			setBgObj("bg_couple4_tooru2", false);
			break;
		}
	}
	
	protected override void vir_MoveAutoTalkOpt (string strText)
	{
		switch (strText) {
		case "CustomizeFunc02":
			setBgObj("bg_couple4_tooru", true);
			setBgObj("bg_couple4_kyoko", true);
			setBgObj("bg_couple4_kyoko2", true);
			break;
		}
	}
}
