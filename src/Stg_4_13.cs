/*
 * Shows the four bar character objects whenever the bar background is entered. It hides
 * bg_bar_kyoko when the dialogue reaches the "CustomizeFunc00" marker passed to vir_NextTalk.
 */
using UnityEngine;

//=========================================================================
//Ｓｔｇ_４_１３
//=========================================================================
public class Stg_4_13 : StageBase
{
	public Stg_4_13(){
	}

	protected override void vir_Start()
	{
	}

	protected override void setObjOpteBg(string strTargetBg)
	{
		switch (strTargetBg) {
		case "bg_bar":
			setBgObj("bg_bar_kyoko", true);
			setBgObj("bg_bar_menou", true);
			setBgObj("bg_bar_oosoto", true);
			setBgObj("bg_bar_kiriko", true);
			break;
		default:
			break;
		}
	}
	
	protected override void vir_NextTalk (string strText)
	{
		// Any other dialogue text leaves the bar objects as they are.
		switch (strText) {
		case "CustomizeFunc00":
			setBgObj("bg_bar_kyoko", false);
			break;
		default:
			break;
		}
	}
}
