/*
 * Stage logic that spawns the train production when talk SA1 ends. The production calls
 * gotoBadEnd, which starts the game-over coroutine with arguments 2 and one second.
 */
using UnityEngine;

public class Stg_8_12 : StageBase {
	private GameObject goTrainEnd;

	private bg_pmtrain trainMng;

	protected override void vir_Start(){

	}

	protected override void setObjOpteBg(string strTargetBg){
		switch(strTargetBg){
		case "bg_station":
			setBgObj("bg_station_atori", true);
			break;
		}
	}

	protected override void vir_EndTalkOption(string mCommand){
		switch(mCommand){
		case "SA1":
			bSearchMenuLock = true;
			MyLib.MyMethod.setObj("Production/bg_pmtrain", "Top", ref goTrainEnd);
			trainMng = goTrainEnd.GetComponent<bg_pmtrain>();

			break;
		}
	}

	public void gotoBadEnd(){
		StartCoroutine(scStartGameOver("2",1f));
	}
}
