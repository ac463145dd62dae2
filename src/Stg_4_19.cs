/*
 * Shows the akari1 and akari2 objects each time bg_couple4 is entered. No other background changes
 * anything, and the start hook is empty.
 */
using UnityEngine;

//=========================================================================
//Ｓｔｇ_４_１９
//=========================================================================
public class Stg_4_19 : StageBase
{

	public Stg_4_19()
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
