/*
 * Runs a four-room stage (dining, kitchen, lobby, bar). The first entry into a room plays that
 * room's scene, and later entries only place its characters. Talk choices mark progress as '1'
 * characters in per-character flag strings. vir_chkComment and vir_EndTalkOption count those
 * characters to gate comments and scene SA2. The dining room's scenes depend on SA1 and Talk6
 * having ended.
 */
using System.Linq;

public class Stg_3_4 : StageBase
{
	/// <summary>
	/// Each first-visit flag is set when its room's opening scene starts. After that, entering the
	/// room only restores its characters.
	/// </summary>
	private bool bFirstKitchen;
	private bool bFirstLobby;
	private bool bFirstBar;
	private bool bFirstDining;
	/// <summary>
	/// Set when SA1 ends. The first dining scene SA3 needs it.
	/// </summary>
	private bool bAllFirstTalkEnd;
	/// <summary>
	/// Set when Talk6 ends. From then on, each dining entry that skips SA3 plays SA8.
	/// </summary>
	private bool bMenouOtukai;
	protected override void vir_Start()
	{
		bMoveInPossible = true;
		setMovePossible();
		SetupChangeViewBtn();
	}
	protected override void setObjOpteBg(string strTargetBg)
	{
		switch (strTargetBg)
		{
			case ("bg_kitchen"):
				if (!bFirstKitchen) {
					bFirstKitchen = true;
					StartCoroutine(scMoveAndTalk("SE4"));
				} else {
					setStandCharaAllConfig("05","bg_kitchen");
				}
				break;
			case ("bg_lobby"):
				if (!bFirstLobby) {
					StartCoroutine(scMoveAndTalk("SA5"));
					bFirstLobby = true;
				} else {
					setStandCharaAllConfig("03","bg_lobby");
				}
				break;
			case ("bg_bar"):
				if (!bFirstBar) {
					StartCoroutine(scMoveAndTalk("SE7"));
					bFirstBar = true;
				}	else {
					setStandCharaAllConfig("04","bg_bar");
				}
				break;
			case ("bg_dining"):
				// SA3 plays at most once. It needs SA1 to have ended and the bar's first scene not
				// yet started. Otherwise SA8 plays on every entry once Talk6 has ended.
				if (!bFirstDining&&bAllFirstTalkEnd && !bFirstBar) {
					bFirstDining = true;
					StartCoroutine(scMoveAndTalk ("SA3"));
				} else if(bMenouOtukai){
					StartCoroutine(scMoveAndTalk ("SA8"));
				}
				break;
			default:
				break;
		}
	}
	private void SetupChangeViewBtn(){
		UIEventListener.Get (GC_GameManager.goSearchMenu.transform.Find ("allow/right").gameObject).onClick = (sender) => {
			changeViewObj ("right");
		};
		UIEventListener.Get (GC_GameManager.goSearchMenu.transform.Find ("allow/left").gameObject).onClick = (sender) => {
			changeViewObj ("left");
		};
	}
	private void setMovePossible(){
		// The room current at setup time is added first, alongside the three fixed rooms.
		listStrMovePossiblePlace.Add ("button_floor_"+strNowBg);
		listStrMovePossiblePlace.Add ("button_floor_bg_kitchen");
		listStrMovePossiblePlace.Add ("button_floor_bg_lobby");
		listStrMovePossiblePlace.Add ("button_floor_bg_bar");
	}
	protected override void vir_EndTalkOption(string mCommand)
	{
		switch (mCommand) {
		case "SA1":
			setStandCharaAllConfig("06","bg_dining");
			bAllFirstTalkEnd = true;
			bSearchMenuLock = true;
			break;
		case "SE1_bg_gambler3_zmtoolsput1":
			StartCoroutine ("scOpenZmToolPut");
			break;
		case "Talk1":
		case "Talk2":
		case "Talk3":
			// Shared by Talk1 to Talk3. SA2 fires when the Osoto string holds exactly three '1'
			// characters, so the check passes only after the talk that brings the count to three.
			if (strOsotoTalkFlg.Where (c => c == '1').Count() == 3) {
				setFileBtnGrayOff ();
				bSearchMenuLock = true;
				ctrAdvTalk ("SA2",-1);
			}
			break;
		case "SE4":
			bSearchMenuLock = true;
			setStandCharaAllConfig("05","bg_kitchen");
			break;
		case "SA5":
			bSearchMenuLock = true;
			setStandCharaAllConfig("03","bg_lobby");
			break;
		case "SE7":
			bSearchMenuLock = true;
			setStandCharaAllConfig("04","bg_bar");
			break;
		case "Talk6":
			bMenouOtukai = true;
			break;
		default:
			break;
		}
	}
	protected override void vir_makeTalkMenu (string strTargetChara)
	{
		// The current room picks the menu text index: dining 11, kitchen 12, lobby 13, bar 14. Any
		// other room builds no menu here.
		if(strNowBg == "bg_dining"){
			splitTalkMenuText (11);
		}else if(strNowBg == "bg_kitchen"){
			splitTalkMenuText (12);
		}else if(strNowBg == "bg_lobby"){
			splitTalkMenuText (13);
		}else if(strNowBg == "bg_bar"){
			splitTalkMenuText (14);
		}
	}
	protected override void vir_SelectTalkMenu (string mNextCommond)
	{
		// Talk1 to Talk3 write positions 1 to 3 of the Osoto string. Talk4 to Talk6 each write
		// position 1 of their own string. vir_chkComment counts these strings.
		if(mNextCommond == "Talk1"){
			strOsotoTalkFlg = setStatusChage (strOsotoTalkFlg, 1);
		}else if(mNextCommond == "Talk2"){
			strOsotoTalkFlg = setStatusChage (strOsotoTalkFlg, 2);
		}else if(mNextCommond == "Talk3"){
			strOsotoTalkFlg = setStatusChage (strOsotoTalkFlg, 3);
		}else if(mNextCommond == "Talk4"){
			strRuriTalkFlg = setStatusChage (strRuriTalkFlg, 1);
		}else if(mNextCommond == "Talk5"){
			strSihaininTalkFlg = setStatusChage (strSihaininTalkFlg, 1);
		}else if(mNextCommond == "Talk6"){
			strMenouTalkFlg = setStatusChage (strMenouTalkFlg, 1);
		}
	}
	protected override bool vir_chkComment (string strTargetChara)
	{
		switch (strTargetChara) {
		case "05":
			if (strRuriTalkFlg.Where (c => c == '1').Count() == 1) {
				return true;
			}else{
				return false;
			}
		case "06":
			if (strOsotoTalkFlg.Where (c => c == '1').Count() == 3) {
				// Once the Osoto talks are done, checking character 06 also turns off
				// bMoveInPossible as a side effect.
				bMoveInPossible = false;
				return true;
			}else{
				return false;
			}
		case "04":
			if (strMenouTalkFlg.Where (c => c == '1').Count() == 1) {
				return true;
			}else{
				return false;
			}
		case "03":
			if (strSihaininTalkFlg.Where (c => c == '1').Count() == 1) {
				return true;
			}else{
				return false;
			}
		default:
			return false;
		}
	}
}
