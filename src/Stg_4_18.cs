/*
 * On entering bg_couple4, shows akari1 and akari2. Other backgrounds leave objects unchanged, and
 * vir_Start does nothing.
 */
using UnityEngine;

//=========================================================================
//Ｓｔｇ_４_１８
//=========================================================================
public class Stg_4_18 : StageBase
{

	public Stg_4_18()
	{
		
	}

	protected override void vir_Start()
	{
	}
	
	protected override void setObjOpteBg(string strTargetBg)
	{
		switch (strTargetBg) {
		case "bg_couple4":
			setBgObj("akari1", true);
			setBgObj("akari2", true);
			break;
			
			default:
			break;
		}
	}
}
