/*
 * Two-room investigation stage (lobby and dining). The first visit to each room plays an intro
 * talk without characters, and the characters are placed when that talk ends; later visits place
 * them at once. Presenting an item to a character sets one of six flags before the matching talk
 * plays. When any of those talks ends with all six flags set, SA5 plays.
 */
using System.Linq;

public class Stg_4_4 : StageBase
{
	/// <summary>
	/// Each of these is false until the first visit to its room, which triggers that room's intro
	/// talk.
	/// </summary>
	private bool bFirstMoveLobby;
	private bool bFirstMoveDining;
	
	/// <summary>
	/// bTalk_1 to bTalk_6 each record one of the six presentation combinations listed in
	/// vir_setTeijiItemAtBg.
	/// </summary>
	private bool bTalk_1 ;
	private bool bTalk_2 ;
	private bool bTalk_3 ;
	private bool bTalk_4 ;
	private bool bTalk_5 ;
	private bool bTalk_6 ;
	
	//コンストラクタ
	public Stg_4_4 ()
	{
		
	}
	
	//初期化
	protected override void vir_Start ()
	{
		setMovePossible();
	}
	
	//移動可能場所追加。	
	private void setMovePossible()
	{
		listStrMovePossiblePlace.Add("button_floor_bg_dining");
		listStrMovePossiblePlace.Add("button_floor_bg_lobby");
		// Adds the current background's button, so the room the stage starts in is also reachable.
		listStrMovePossiblePlace.Add("button_floor_" + strNowBg);
	}
	
	//キャラ座標設定
	protected override void setObjOpteBg(string strTargetBg)
	{
		switch(strTargetBg)
		{
		
		case "bg_lobby":
			
			if(!bFirstMoveLobby){
				bFirstMoveLobby = true;
				//キャラが居ない状態でトークSA2
				ctrAdvTalk("SA2");
			}else{
				// Character set 29 is the lobby configuration, also placed when SA2 ends.
				setStandCharaAllConfig("29","bg_lobby");
			}
			break;
		

		case "bg_dining":
			if(!bFirstMoveDining)
			{
				bFirstMoveDining = true;
				//キャラが居ない状態でトークSA4
				ctrAdvTalk("SA4");
			}else{
				setStandCharaAllConfig("31","bg_dining");
			}
			break;
		
		default:
			break;
		}
	}
	
	protected override void vir_EndTalkOption(string mCommand)
	{
		switch(mCommand) {
		case "SA2":
			// Locks the search menu and puts the lobby characters in place once the characterless
			// intro is over.
			bSearchMenuLock = true;
			setStandCharaAllConfig("29","bg_lobby");
			break;
			
		case "SA4":
			bSearchMenuLock = true;
			setStandCharaAllConfig("31","bg_dining");
			break;
			
		case "TeijiTansaku-chara_29_kyoko-item_konintodoke":
		case "TeijiTansaku-chara_29_kyoko-item_prettynotebook":
		case "TeijiTansaku-chara_29_kyoko-item_theaterscript":
		case "TeijiTansaku-chara_31_tooru-item_konintodoke":
		case "TeijiTansaku-chara_31_tooru-chara_kyoko":
		case "TeijiTansaku-chara_31_tooru-item_theaterscript":
			// The talk being ended has already set its own flag, so the sixth and last
			// presentation triggers SA5.
			if(bTalk_1&&bTalk_2&&bTalk_3&&bTalk_4&&bTalk_5&&bTalk_6)
			{
				bSearchMenuLock = true;
				ctrAdvTalk("SA5");
			}
			break;
			
		default:
			break;
			
		}
	}
	
	//プレイヤー選択肢
	protected override void vir_makeTalkMenu(string strTargetChara)
	{
		if(strNowBg == "bg_lobby")
		{
			// 35 and 36 select the menu text sets for the lobby and the dining room; any other
			// background builds no menu.
			splitTalkMenuText(35);
		}
		
		if(strNowBg == "bg_dining")
		{
			splitTalkMenuText(36);
		}
	}
	
	//選択肢後、フラグをたてる。
	protected override void vir_SelectTalkMenu(string mNextCommond)
	{
		//京子１
		if(mNextCommond == "Talk1"){
			strKyokoTalkFlg = setStatusChage(strKyokoTalkFlg,1);
		}
		
		//徹１
		if(mNextCommond == "Talk2"){
			strToruTalkFlg = setStatusChage(strToruTalkFlg,1);
		}
	}
	
	protected override bool vir_chkComment(string strTargetChara)
	{
		
		switch(strTargetChara)
		{
		case "29":
			
			
			// True only for exactly one '1' in the flag string: "1000" gives true, "0000" or
			// "1100" give false.
			if (strKyokoTalkFlg.Where((c) => c == '1').Count () == 1) {
				return true;
			}else{
				return false;
			}
			
		case "31":
			
			
			if (strToruTalkFlg.Where((c) => c == '1').Count () == 1) {
				return true;
			}else{
				return false;
			}
			
		default:
			return false;
		}
	}
	
	//メニュー後アクション
	protected override void vir_setTeijiItemAtBg(string strTargetChara , string strTargetItem)
	{
		
		string strKey = "TeijiTansaku-" + strTargetChara + "-" +strTargetItem;
		switch (strKey) 
		{
		// The flag is set before the talk starts, so the end check in vir_EndTalkOption counts
		// this presentation.
		case "TeijiTansaku-chara_29_kyoko-item_konintodoke":
			bTalk_1 = true;
			break;

		case "TeijiTansaku-chara_29_kyoko-item_prettynotebook":
			bTalk_2 = true;
			break;

		case "TeijiTansaku-chara_29_kyoko-item_theaterscript":
			bTalk_3 = true;
			break;

		case "TeijiTansaku-chara_31_tooru-item_konintodoke":
			bTalk_4 = true;
			break;

		case "TeijiTansaku-chara_31_tooru-chara_kyoko":
			bTalk_5 = true;
			break;

		case "TeijiTansaku-chara_31_tooru-item_theaterscript":
			bTalk_6 = true;
			break;

			default:
			break;
		}

		string strTalkCD = "TeijiTansaku-" + strTargetChara + "-" +strTargetItem;
		closeFooterMenu(new string[]{"File",string.Empty});
		// The talk code equals the key, so every pair gets its own talk, and the six flagged ones
		// are the keys vir_EndTalkOption listens for.
		ctrAdvTalk(strTalkCD);
	}
	
	
}
