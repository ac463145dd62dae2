/*
 * Dining room stage where repeated taps on kanekono step through up to three talks unless the
 * second Polaroid photo is selected; the end of the SA1 talk makes kanekono appear.
 */
using UnityEngine;

public class Stg_5_34 : StageBase
{
	private int iKanekonoTapNo;

	#region Start
	protected override void vir_Start () 
	{
		bMoveInPossible = true;
	}
	#endregion Start

	#region Set ObjOpeByBG
	protected override void setObjOpteBg(string strTargetBg)
	{
		switch (strTargetBg) 
		{
		//食堂
		case "bg_dining":
			break;

		default:
			break;
		}
	}
	#endregion Set ObjOpeByBG

	#region 特定タップ
	protected override bool chkSpecialAction (string strTarget)
	{
		switch (strTarget)
		{
		//bg_dining_kanekono
		case "bg_dining_kanekono":
			// The counter is clamped at 3, so the first tap plays SA2, the second SE3, and the
			// third and every later tap SA4. With item_Polaroidphoto2 selected, SA5 plays instead,
			// though the tap still counts.
			iKanekonoTapNo++;

			if (iKanekonoTapNo > 3) 
			{
				iKanekonoTapNo = 3;
			}
			switch (iKanekonoTapNo) 
			{
			case 1:
				if (strSelectItemName == "item_Polaroidphoto2(Clone)") 
				{
					ctrAdvTalk ("SA5_bg_dining_kanekono",-1);
				}
				else
				{
					ctrAdvTalk ("SA2_bg_dining_kanekono",-1);
				}
				break;
			case 2:
				if (strSelectItemName == "item_Polaroidphoto2(Clone)") 
				{
					ctrAdvTalk ("SA5_bg_dining_kanekono",-1);
				}
				else
				{
					ctrAdvTalk ("SE3_bg_dining_kanekono",-1);
				}
				break;
			case 3:
				if (strSelectItemName == "item_Polaroidphoto2(Clone)") 
				{
					ctrAdvTalk ("SA5_bg_dining_kanekono",-1);
				}
				else
				{
					ctrAdvTalk ("SA4_bg_dining_kanekono",-1);
				}
				break;

			}
			return true;
		default:
			break;
		}
		return false;
	}
	#endregion 特定タップ


	#region 会話終了時のコマンド
	protected override void vir_EndTalkOption (string mCommand)
	{
		string txtCommand = mCommand;

		switch (txtCommand)
		{
		case "SA1":
			setBgObj ("bg_dining_kanekono", true);
			break;

		default:
			break;
		}
	}

	#endregion 会話終了時のコマンド


}
