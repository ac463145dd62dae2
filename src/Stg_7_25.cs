/*
 * Stage logic for the ground crack. When talk SA1 ends, it spawns the ground-crack production and
 * chains into talk SA3. When SA3 ends, the production is removed and SA2 starts. The talk cue
 * CustomizeFunc00 makes the production play its hand attack.
 */
using UnityEngine;

public class Stg_7_25 : StageBase {
	private GameObject goProduction;

	private GameObject goFadeEffect;

	protected override void vir_Start(){

	}

	protected override void vir_EndTalkOption(string mCommand){
		switch(mCommand){
		case "SA1":
			resetStill();
			bSearchMenuLock = true;
			bSELeave = true;
			MyLib.MyMethod.setObj("Production/bg_pmgroundcrack", "Top", ref goProduction);
			ctrAdvTalk("SA3", -1);
			break;
		case "SA3":
			if(goProduction){
				MyLib.MyMethod.setDestroyObj(goProduction);
			}

			bSearchMenuLock = true;

			ctrAdvTalk("SA2", -1);
			break;
		}
	}

	public void startAfterProduction(){
		ctrAdvTalk("SA2", -1);
	}

	public void setFade7_25(){
		goFadeEffect = MyLib.MyMethod.setInstantiate("Effect/FadeInOut1.0b");
		MyLib.MyMethod.setParrent (ref goFadeEffect, ref GC_GameManager.goBottomObj_Fade);
	}

	protected override void vir_NextTalk(string strText){
		switch(strText){
		case "CustomizeFunc00":
			if(goProduction){
				// Acts only while the production spawned at SA1 still exists.
				goProduction.GetComponent<bg_pmgroundcrack>().attackHand();
			}
			break;
		}
	}
}
