/*
 * Dining-room stage with character 06. Ending Talk1 and presenting characters to 06 each set a
 * bTalk flag. When SA1 or one of the listed talk commands ends and bTalk_1 to bTalk_7 are all
 * true, SA2 plays. Ending SA1 also sets bFirstTalk, after which entering the dining room places
 * the characters at once.
 */
using System.Linq;

public class Stg_4_6 : StageBase
{
	private bool bFirstBg_couple2_Move;
	private bool bTalk_1 ;
	private bool bTalk_2 ;
	private bool bTalk_3 ;
	private bool bTalk_4 ;
	private bool bTalk_5 ;
	private bool bTalk_6 ;
	private bool bTalk_7 ;
	private bool bTalk_8 ;
	
	/// <summary>
	/// False until SA1 has ended, so earlier dining visits leave the room without characters.
	/// </summary>
	private bool bFirstTalk ;
	//コンストラクタ
	public Stg_4_6 ()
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
			if(bFirstTalk)
			{
				setStandCharaAllConfig("06","bg_dining");
			}			
			break;
		
		default:
			break;
		
		}
	}
	protected override void vir_setTeijiItemAtBg(string strTargetChara , string strTargetItem)
	{
		
		string strKey = "TeijiTansaku-" + strTargetChara + "-" +strTargetItem;
		switch (strKey) 
		{
		
		// bTalk_2 to bTalk_8 record presentations to 06; bTalk_1 is set only when Talk1 ends.
		case "TeijiTansaku-chara_06_oosoto-chara_kyoko":
			bTalk_2 = true;
			break;

		case "TeijiTansaku-chara_06_oosoto-chara_touru":
			bTalk_3 = true;
			break;

		case "TeijiTansaku-chara_06_oosoto-chara_shihainin":
			bTalk_4 = true;
			break;

		case "TeijiTansaku-chara_06_oosoto-chara_menou":
			bTalk_5 = true;
			break;
		
		case "TeijiTansaku-chara_06_oosoto-chara_atori":
			bTalk_6 = true;
			break;
		
		case "TeijiTansaku-chara_06_oosoto-chara_ruri":
			bTalk_7 = true;
			break;		

		case "TeijiTansaku-chara_06_oosoto-chara_neko":
			bTalk_8 = true;
			break;

			default:
			break;
		}
		
		string strTalkCD = "TeijiTansaku-" + strTargetChara + "-" +strTargetItem;
		closeFooterMenu(new string[]{"File",string.Empty});
		ctrAdvTalk(strTalkCD);
	}
	
	protected override void vir_EndTalkOption(string mCommand)
	{
		switch(mCommand) {

		case "Talk1":
			bTalk_1 = true;
			break;
			
		case "SA1":
			
			// SA1 itself runs the completion check, so SA2 follows straight away if every
			// presentation was made beforehand.
			bFirstTalk = true;
			bSearchMenuLock = true;
			setStandCharaAllConfig("06","bg_dining");
			// The check covers bTalk_1 through bTalk_7; bTalk_8, set by the neko presentation, is
			// not part of it.
			if(bTalk_1&&bTalk_2&&bTalk_3&&bTalk_4&&bTalk_5&&bTalk_6&&bTalk_7 )
			{
				bSearchMenuLock = true;
				ctrAdvTalk("SA2");
			}
			break;
		
		case "ENTeijiTansaku-chara_06_oosoto-chara_kyoko":
		case "ENTeijiTansaku-chara_06_oosoto-chara_touru":
		case "TeijiTansaku-chara_06_oosoto-chara_shihainin":
		case "TeijiTansaku-chara_06_oosoto-chara_menou":
		case "TeijiTansaku-chara_06_oosoto-chara_atori":
		case "TeijiTansaku-chara_06_oosoto-chara_neko":
		case "TeijiTansaku-chara_06_oosoto-chara_ruri":
			
			if(bTalk_1&&bTalk_2&&bTalk_3&&bTalk_4&&bTalk_5&&bTalk_6&&bTalk_7 )
			{
				bSearchMenuLock = true;
				ctrAdvTalk("SA2");
			}
			break;
		
		default:
			break;
		}
	}
	
	//プレイヤー選択肢生成
	protected override void vir_makeTalkMenu(string strTargetChara)
	{
		if(strNowBg == "bg_dining")
		{
			// 28 selects the choice text set; backgrounds other than bg_dining get no menu.
			splitTalkMenuText(28);
		}
	}
	
	//選択肢後、フラグをたてる。
	protected override void vir_SelectTalkMenu(string mNextCommond)
	{
		if(mNextCommond == "Talk1"){
			strOsotoTalkFlg = setStatusChage(strOsotoTalkFlg,1);
		}
	}
	
	//メイン選択肢生成条件
	protected override bool vir_chkComment(string strTargetChara)
	{
		
		switch(strTargetChara)
		{
		case "06":
			
			
			// True only with exactly one '1' in the flag string: "1" gives true, while zero or two
			// '1's give false.
			if (strOsotoTalkFlg.Where((c) => c == '1').Count () == 1) {
				return true;
			}else{
				return false;
			}
			
		default:
			return false;
		}
	}
}
