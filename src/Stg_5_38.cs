/*
 * Shows the tirakari2 object in the middle room on entry, and swaps it for the normal one when the
 * CustomizeFunc01 step of an automatic talk runs.
 */
using UnityEngine;

public class Stg_5_38 : StageBase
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
		//iッズ仲間部屋
		case "bg_idol1":
			setBgObj("bg_idol1_tirakari2",true);


			break;
		default:
			break;
		}
	}
	#endregion Set ObjOpeByBG

	#region 会話終了時のコマンド
	protected override void vir_MoveAutoTalkOpt (string strText)
	{
		switch (strText) 
		{
		case "CustomizeFunc01":
			setBgObj("bg_idol1_tirakari2",false);
			setBgObj("bg_idol1_normal",true);


			break;
		}
	}
	#endregion 会話終了時のコマンド
}
