/*
 * Runs a timed presentation stage. Loading the time-limit UI starts a once-per-second countdown.
 * The timer stops, the UI is removed, the footer closes and a talk starts when either an item is
 * presented or the count reaches zero.
 */
using UnityEngine;

public class Stg_8_20 : StageBase {

	UILabel uilCount;
	GameObject goTimeLimitUI;
	public bool bCountDown=true;
	/// <summary>
	/// Starts at 11 because startCount decrements before displaying, so the first label shown is
	/// 0:10.
	/// </summary>
	int iTmp=11;
	
	
	// Use this for initialization
    protected override void vir_Start()
    {
       setPowerGauge();
    }

	void startCount(){

		iTmp--;
		uilCount.text="0:"+iTmp.ToString("00");
		if(iTmp>0){
			Invoke("startCount",1);
		}else if(iTmp<=0 && bCountDown){
			//終了
			MyLib.MyMethod.setDestroyObj(goTimeLimitUI);
			bCountDown=false;
			closeFooterMenu(new string[]{"File",""});
			bTeijiFlg =false;
			ctrAdvTalk("TeijiWrong",-1);
		}
	}

    protected override void vir_setTeijiItem(string strTargetItem, int iQuestionNum)
    {
		
		// The key joins the current command and the item name. Only TeijiSuccess with item_steal
		// gives the success talk; any other pair stops the timer and plays TeijiWrong.
		switch(strFileTeijiCommond+"_"+strTargetItem){
			
			case "TeijiSuccess_item_steal":
				bCountDown=false;
				CancelInvoke("startCount");
				MyLib.MyMethod.setDestroyObj(goTimeLimitUI);
				//正解カード
				closeFooterMenu(new string[]{"File",""});
				ctrAdvTalk("TeijiSuccess_item_steal",-1);
				break;
			default:
				bCountDown=false;
				CancelInvoke("startCount");
				MyLib.MyMethod.setDestroyObj(goTimeLimitUI);
				//ストーリー進まないので強制的に不正解処理
				bCountDown=false;
				closeFooterMenu(new string[]{"File",""});
				ctrAdvTalk("TeijiWrong",-1);
				break;
		}
    }

    protected override void vir_setTeijiOpt()
    {
        //定時化アイテムロード	
     	MyLib.MyMethod.setObj("Production/TimeLimitUI", "Top", ref goTimeLimitUI);
		uilCount=goTimeLimitUI.transform.Find("Label_Count").gameObject.GetComponent<UILabel>();
		
		startCount();
    }
	
}
