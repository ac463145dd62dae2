/*
 * Shows kanekono in the dining room on entry; other rooms get nothing extra here.
 */
using UnityEngine;

public class Stg_5_35 : StageBase
{

	#region Start
	protected override void vir_Start () 
	{
	}
	#endregion Start

	#region Set ObjOpeByBG
	protected override void setObjOpteBg(string strTargetBg)
	{
		switch (strTargetBg) 
		{
		//食堂
		case "bg_dining":
			setBgObj("bg_dining_kanekono",true);
			break;

		default:
			break;
		}
	}
	#endregion Set ObjOpeByBG

}
