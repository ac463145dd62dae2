/*
 * Shows bg_couple4_tooru2 on entering bg_couple4. It hides the object again when vir_NextTalk
 * receives the "CustomizeFunc00" marker.
 */
using UnityEngine;

//=========================================================================
//Ｓｔｇ_４_２４
//=========================================================================
public class Stg_4_24 : StageBase
{
	public Stg_4_24()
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
	
	protected override void vir_NextTalk (string strText)
	{
		// Other dialogue text leaves the object as it is.
		switch (strText) {
		case "CustomizeFunc00":
			setBgObj("bg_couple4_tooru2", false);
			break;
		default:
			break;
		}
	}
}
