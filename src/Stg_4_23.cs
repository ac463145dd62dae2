/*
 * Shows bg_couple4_tooru2 each time bg_couple4 is entered; other backgrounds change nothing.
 */
using UnityEngine;

//=========================================================================
//Ｓｔｇ_４_２３
//=========================================================================
public class Stg_4_23 : StageBase
{
	public Stg_4_23()
	{
		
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
}
