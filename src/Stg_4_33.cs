/*
 * Stage that sets up the power gauge on start and judges question 1 presentations of character
 * files. The key is strFileTeijiCommond plus the target, so only the two listed characters under a
 * TeijiSuccess prefix get their own talk.
 */
using UnityEngine;

public class Stg_4_33 : StageBase
{

	//コンストラクタ
	public Stg_4_33 ()
	{
		
	}
	
	//初期化
	protected override void vir_Start ()
	{
		setPowerGauge ();	
			
	}
	
	//手帳選択肢
	protected override void vir_setTeijiItem(string strTargetItem , int iQuestionNum)
	{
				//問１
		if(iQuestionNum == 1){
			setTeijiItem1(strTargetItem);
		
		//問２
		}else{
			
		}
	}
	
	private void setTeijiItem1(string strTargetItem)
	{
		// Logs the raw target so it can be compared against the case strings.
		Debug.Log ("strTargetItem: "+strTargetItem);
		
		string strKey = strFileTeijiCommond+"_"+strTargetItem;
		switch(strKey)
		{
			case "TeijiSuccess_chara_osoto2":
				closeFooterMenu(new string[]{"File",string.Empty});
				ctrAdvTalk("TeijiSuccess_chara_osoto2");
				break;
			
			case "TeijiSuccess_chara_gambler2":
				closeFooterMenu(new string[]{"File",string.Empty});
				ctrAdvTalk("TeijiSuccess_chara_gambler2");
				break;
			
			// Every unmatched key closes the File menu and plays TeijiWrong.
			default:
				closeFooterMenu(new string[]{"File",string.Empty});
				ctrAdvTalk("TeijiWrong");
				break;
		}
	}	
	
	
}
