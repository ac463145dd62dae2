/*
 * Scripts a cutscene in the middle room. Entering it shows the projection set-up, and the end of
 * each talk advances to the next one through ctrAdvTalk while the search menu stays locked.
 */
using UnityEngine;

public class Stg_5_32 : StageBase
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
			setBgObj("bg_idol1_kanekono",true);

			setBgObj("bg_idol1_projector",true);
			setBgObj("bg_idol1_jyouei",true);
			setBgObj("bg_idol1_screen",true);
			break;

		default:
			break;
		}
	}
	#endregion Set ObjOpeByBG


	#region 会話終了時のコマンド
	protected override void vir_EndTalkOption (string strCommand)
	{
		string txtCommand = strCommand;
		switch (txtCommand)
		{
		case "SA1":
			// SA1 hides kanekono and chains to SA2.
			setBgObj("bg_idol1_kanekono",false);

			bSearchMenuLock = true;

			ctrAdvTalk("SA2",-1);

			break;


			
		case "SA2":
			// SA2 switches to the dark background, swaps the projector and projection objects for
			// the dark projection, and chains to SA3.
			setBgObj("background",false);
			setBgObj("background_dark",true);
			setBgObj("bg_idol1_tirakari2",false);
			setBgObj("bg_idol1_dark_jyouei",true);
			setBgObj("bg_idol1_projector",false);
			setBgObj("bg_idol1_jyouei",false);

			bSearchMenuLock = true;
			ctrAdvTalk("SA3",-1);

			break;


		default:
			break;
		}
	}

	protected override void vir_NextTalk (string strText)
	{
		switch (strText) 
		{
		case "CustomizeFunc00":
			// CustomizeFunc00 removes the dark projection.
			setBgObj("bg_idol1_dark_jyouei",false);
			break;
		}

	}

	protected override void vir_MoveAutoTalkOpt (string strText)
	{
		switch (strText) 
		{
		case "SA3":
			setBgObj("bg_idol1_tirakari2",false);
			break;
		}

	}
		
	#endregion 会話終了時のコマンド


}
