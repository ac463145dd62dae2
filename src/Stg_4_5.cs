/*
 * Dining-room stage built around three talk choices with character 06. Ending SA1 locks search and
 * places the character; ending Talk2 opens the larger choice set. When Talk1, Talk2 or Talk3 ends
 * and strOsotoTalkFlg holds exactly three '1's, the File button is ungrayed and SA2 plays.
 */
using System.Linq;

public class Stg_4_5 : StageBase
{
	private bool bFirstMoveLobby;
	private bool bFirstMoveDining;
	
	/// <summary>
	/// Set once Talk2 has ended; it switches the dining menu from set 39 to set 40.
	/// </summary>
	private bool bTalk3Open ;
	
	//コンストラクタ
	public Stg_4_5 ()
	{
		
	}
	
	//初期化
	protected override void vir_Start ()
	{
		bMoveInPossible = true;
	}
	
	//キャラ座標設定
	protected override void setObjOpteBg(string strTargetBg)
	{
		switch(strTargetBg)
		{
		case "bg_dining":
			break;
			
		default:
			break;
		
		}
	}
	
	protected override void vir_EndTalkOption(string mCommand)
	{
		switch(mCommand) {
		case "SA1":
			bSearchMenuLock = true;
			setStandCharaAllConfig("06","bg_dining");
			
			break;
			
		case "Talk2":
			bTalk3Open = true;
			// Exactly three '1's are needed; with only two, nothing happens until another talk
			// ends.
			if(strOsotoTalkFlg.Where((c) => c == '1').Count () == 3)
			{					
					setFileBtnGrayOff();
					bSearchMenuLock = true;
					ctrAdvTalk("SA2");
			}
			break;
			
		case "Talk1":
		case "Talk3":
			if(strOsotoTalkFlg.Where((c) => c == '1').Count () == 3)
			{					
					setFileBtnGrayOff();
					bSearchMenuLock = true;
					ctrAdvTalk("SA2");
			}
			break;
		
		default:
			break;
		}
	}
	
	//プレイヤー選択肢
	protected override void vir_makeTalkMenu(string strTargetChara)
	{
		if(strNowBg == "bg_dining")
		{
			if(bTalk3Open){
				// Set 40 is shown after Talk2 has ended, set 39 before that.
				splitTalkMenuText(40);
				
			}else{
				splitTalkMenuText(39);
			}
		}
	}
	
	//選択肢後、フラグをたてる。
	protected override void vir_SelectTalkMenu(string mNextCommond)
	{
		// Each choice passes its own position (1, 2 or 3) to setStatusChage.
		if(mNextCommond == "Talk1"){
			strOsotoTalkFlg = setStatusChage(strOsotoTalkFlg,1);
		}
		
		if(mNextCommond == "Talk2"){
			strOsotoTalkFlg = setStatusChage(strOsotoTalkFlg,2);
		}
		
		if(mNextCommond == "Talk3"){
			strOsotoTalkFlg = setStatusChage(strOsotoTalkFlg,3);
		}
	}
	protected override bool vir_chkComment(string strTargetChara)
	{
		
		switch(strTargetChara)
		{
		case "06":
			
			
			// Returns true only when the flag holds three '1's, the same count that triggers SA2.
			if (strOsotoTalkFlg.Where((c) => c == '1').Count () == 3) {
				return true;
			}else{
				return false;
			}
			
		default:
			return false;
		}
	}
	
	
}
