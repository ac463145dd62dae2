/*
 * Decides and shows the popup that comes before starting a story stage. TicketPopupSetting reads
 * ticket stock, tutorial state, stage completion, chapter progress and any suspended play, and
 * returns a PopupType value. It returns -1 on any failure, which sends the player to the title.
 * InitPopupData then fills labels from CSV and lays out the ticket icons, and LoadNextStage plays
 * the ticket animation before loading the next scene. Owners hear back through Evcallbacks_Int: 0
 * on start, 1 on close, 2 for shop, and 9 for yes on a playable stage.
 */
using System;
using UnityEngine;
using Sample.Util;
using HotelCalifornia;

public class PopUp_Ticket : PopUpManager {
	
	#region - Singleton -
	#endregion
	
	#region - Enum -
	#endregion
	
	#region - SerializeField -
	/// <summary>
	/// One transform per free ticket slot, each with Img and AmImg children. Slot i counts as
	/// filled when the free count is greater than i.
	/// </summary>
	[SerializeField]private Transform[] tfFreeTicket;
	#endregion
	
	
	#region - Public & Property -
	#endregion
	
	#region - Private & Protected -
	/// <summary>
	/// Filled from the ticket manager. Element 0 drives the free ticket slots, and elements 1 and 2
	/// are summed as the stock count.
	/// </summary>
	private int[] iTicketCount = new int[3];
	
	private bool bTutorial = false;
	/// <summary>
	/// bDeleteTicket and bViewTicketImg are rewritten by TicketPopupSetting and then read by the
	/// view and animation methods, so they describe the last evaluated stage.
	/// </summary>
	private bool bDeleteTicket = true;
	private bool bViewTicketImg = true;
	private bool bStageComp = false;
	private bool bReadBack = false;
	private bool bViewAttentionText = false;
	/// <summary>
	/// While true, a stored suspended stage overrides the normal ticket check. It is turned off
	/// after the shop closes and when a Tutorial-type popup is confirmed, and nothing turns it back
	/// on.
	/// </summary>
	private bool bCheckSuspendedStageConfirmation = true;
	private int iSelectPopupType = 0;
	private bool TicketNoConsumptionStage = false;
	/// <summary>
	/// Set once the stage start begins; after that, yes, close and TicketPopupClose do nothing.
	/// </summary>
	private bool MoveNextStage = false;
	
	private string SelectCsvName = string.Empty;
	private string PPdata_PlayingCsvName = string.Empty;
	
	#endregion
	
	#region - Function -
	#region - MonoBehaviour -
	#endregion
	
	#region - UI Mothod -
	private const string StartSound = "start";
	/// <summary>
	/// Registers the popup and start sounds before evaluating; a -1 result loads the title scene
	/// instead of opening the popup.
	/// </summary>
	public void ViewDialog(string mCsvName)
	{
		AudioManager.instance._SetData_SE("pera",1.0f,false,false); //popup
		AudioManager.instance._SetData_SE(StartSound,1.0f,false,false); //start
		
		int returnType = TicketPopupSetting(mCsvName);

		if(returnType == -1)
		{
			SceneLoadManager.Instance.LoadScene_Title(0.5f);
			return;
		}
		
		InitPopupData(returnType);
		ClickFlg = true;
		Play_OpenPopupAnimation();
		AudioManager.instance._Play("pera");
	}
	public void RefreshTicketPopupSetting_ShopClose()
	{
		bCheckSuspendedStageConfirmation = false;
		RefreshTicketPopupSetting();
	}
	/// <summary>
	/// Re-evaluates the stored stage and reopens the popup without the popup sound; with no stage
	/// stored, it closes instead.
	/// </summary>
	void RefreshTicketPopupSetting()
	{
		if (string.IsNullOrEmpty(SelectCsvName))
		{
			TicketPopupClose();
			return;
		}

		int returnType = TicketPopupSetting(SelectCsvName);
		
		if(returnType == -1)
		{
			SceneLoadManager.Instance.LoadScene_Title(0.5f);
			return;
		}
		
		InitPopupData(returnType);
		ClickFlg = true;
		Play_OpenPopupAnimation();
	}
	public int TicketPopupSetting(string mCsvName)
	{
		try 
		{

			// An empty name gives -1, so the caller goes to the title.
			if (string.IsNullOrEmpty(mCsvName))
			    return -1;
			
			SelectCsvName = mCsvName;
			PPdata_PlayingCsvName = string.Empty;
			
			int select_chapterNo = StageDataManager.instance.GetChapterNo(mCsvName);
			int select_stageNo = StageDataManager.instance.GetStageNo(mCsvName);
			
			PPdata_PlayingCsvName = PPManager.instance.GetString("Playing.CsvName" ,"");
			string PPdata_StageClearComp = PPManager.instance.GetString(PPKey.Stage_Comp(select_chapterNo) ,"");
			int nthStage = select_stageNo;

			
			string PPdata_OpenChapter = PPManager.instance.GetString("Stage.OpenChapter" ,"");
			int gitstageindex = select_chapterNo - 1;
			
			// チケットをストック状況とチュートリアルフラグの確認
			iTicketCount = AppManager.instance.GC_TicketManager.GetTicketQty();
			bTutorial = StageDataManager.instance.GetTutorialClearFlg();
			// The clear string is indexed by stage number, and a '2' at that index counts as
			// complete. A string too short for the index throws, and the catch below turns that
			// into -1.
			bStageComp = ('2' == PPdata_StageClearComp[nthStage]);
			
			// A suspended play record takes priority over the ticket check. The same stage gives
			// Disable in the Home scene and Restart elsewhere, and a different stage gives
			// Tutorial. None of these spend a ticket.
			if (bCheckSuspendedStageConfirmation && (!string.IsNullOrEmpty(PPdata_PlayingCsvName)))
			{
				bViewTicketImg		= false;
				bDeleteTicket		= false;
				
				if (PPdata_PlayingCsvName.CompareTo(mCsvName) == 0)
				{
				    if (SceneLoadManager.Instance.GetActiveSceneName.CompareTo("Home") == 0)
				    {
				        return (int)PopupType.Disable;
				    }
				    return (int)PopupType.Restart;
				}
				return (int)PopupType.Tutorial;
				
			}
			
			// Read-back needs the stage complete and a '2' in the open-chapter string at chapter
			// minus one, so chapter 3 checks index 2.
			if((bStageComp)&&('2' == PPdata_OpenChapter[gitstageindex])){
				bReadBack = true;
			}else{
				bReadBack = false;
			}
			TicketNoConsumptionStage = StageDataManager.instance.EndingTicketNoConsumption(this.SelectCsvName);
			
			// Tutorial, read-back and no-consumption stages are free and hide the ticket icons.
			if(bTutorial || bReadBack || TicketNoConsumptionStage){
				bDeleteTicket		= false;
				bViewTicketImg		= false;
			}else{
				bDeleteTicket		= true;
				bViewTicketImg		= true;
			}
			
			// チュートリアルでない場合、チケットの確認
			if(bDeleteTicket)
			{
				// The three counts are summed. For example, {0,0,0} gives DontEnough with the
				// icons shown, while {0,1,0} allows PlayStage when a ticket is needed.
				if(0 >= iTicketCount[0]+iTicketCount[1]+iTicketCount[2])
				{
					bViewTicketImg	= true;
					bDeleteTicket	= false;
					return (int)PopupType.DontEnough;
				}
			}
			
			return (bDeleteTicket)? (int)PopupType.PlayStage : (int)PopupType.PlayFreeStage;

		} catch (Exception e) 
		{
			Debug.Log("---------- TicketPopupSetting Exception ----------");
			Debug.Log("Exception >> "+e);
			Debug.Log("mCsvName >> "+mCsvName);
			return -1;
		}
	}
	
	/// <summary>
	/// The CSV must be loaded before the label setters and cleared after them, so these calls keep
	/// this order.
	/// </summary>
	private void InitPopupData(int mType)
	{
		CsvData_Load();
		iSelectPopupType = mType;
		ViewPopUpInfo();
		InfoTextAndTicketImageViewSetting();
		InitTicketView();
		CsvData_DictionaryClear();
	}
	
	/// <summary>
	/// Picks the CSV keys for the info and attention labels from the popup type. Play types get
	/// attention text only for tutorial or read-back; Disable and Tutorial get it as the suspended
	/// stage's title.
	/// </summary>
	private void ViewPopUpInfo()
	{
		string stackInfoText = string.Empty;
		string stackAttentionText = string.Empty;
		int idxCsvInfo = 1;
		int idxCsvAttention = 1;
		
		CsvData_SetLabel("PopUpBase/Title/Label_Title", 0, "Title", 1);//タイトル
		switch(iSelectPopupType)
		{
		case (int)PopupType.PlayStage: // Attension_Tutorial / Attension_ReadBack

			if(bTutorial)
			{
				stackAttentionText = "Attention_Tutorial";
			}
			else if(!TicketNoConsumptionStage && bReadBack)
			{
				stackAttentionText = "Attention_ReadBack";
				idxCsvAttention = (bStageComp)? 1 : 2;
			}
			break;
		case (int)PopupType.PlayFreeStage: // Attension_Tutorial / Attension_ReadBack
			if(bTutorial)
			{
				stackAttentionText = "Attention_Tutorial";
			}
			else if(!TicketNoConsumptionStage && bReadBack)
			{
				stackAttentionText = "Attention_ReadBack";  
				idxCsvAttention = (bStageComp)? 1 : 2;
			}
			break;
		}
		
		switch(iSelectPopupType)
		{
		case (int)PopupType.PlayStage:
			stackInfoText = "NextStage";		// 該当ステージへ行きますか？
			break;
		case (int)PopupType.PlayFreeStage:
			stackInfoText = "NextStage_Free";	// 無料で行きますか？
			break;
		case (int)PopupType.Restart:
			stackInfoText = "NextStage_Restart";
			break;
		case (int)PopupType.Disable:
			stackInfoText = "Info_Restart";
			stackAttentionText = "RestartStageTitle";
			break;
		case (int)PopupType.DontEnough:
			stackInfoText = "Info_DontEnoughTicket";	// チケットが足らない
			break;
		case (int)PopupType.Tutorial:
			stackInfoText = "Info_RestartDestroyed";
			stackAttentionText = "RestartStageTitle";
			break;
		}
		
		if(string.IsNullOrEmpty(stackInfoText))
		{
			TextData_SetLabel("PopUpBase/Info/Label_Info" ,string.Empty);
		}else{
			CsvData_SetLabel("PopUpBase/Info/Label_Info", 0, stackInfoText, idxCsvInfo);
		}
		
		
		if(string.IsNullOrEmpty(stackAttentionText))
		{
			bViewAttentionText = false;
			TextData_SetLabel("PopUpBase/Info/Label_Attention" ,string.Empty);
		}else{
			if (string.CompareOrdinal(stackAttentionText, "RestartStageTitle") == 0)
			{
				bViewAttentionText = true;
				string stageName = StageDataManager.instance.GetStageName(PPdata_PlayingCsvName);
				// %ST in the CSV text is replaced with the suspended stage's name, and each @ is
				// removed before the label is set.
				string tempbuffer = CsvData_Get(0, stackAttentionText, 1, false).Replace("%ST", stageName);
				TextData_SetLabel("PopUpBase/Info/Label_Attention" ,tempbuffer.Replace("@", string.Empty));
			}
			else
			{
				bViewAttentionText = true;
				CsvData_SetLabel("PopUpBase/Info/Label_Attention", 0, stackAttentionText, idxCsvAttention);
			}
		}
		
		
	}
	
	/// <summary>
	///  Tickets 表示設定
	/// </summary>
	private void InfoTextAndTicketImageViewSetting(){
		
		// Without ticket icons, the info block moves up 40 units. The info label sits at y -52
		// when attention text is shown and at -64 when it is not. Type 5 swaps the normal Button
		// for Button_Shop.
		goPopUpBase.transform.Find("Info").localPosition = (bViewTicketImg)? Vector3.zero : new Vector3(0,40,0);
		goPopUpBase.transform.Find("TicketsObj").gameObject.SetActive(bViewTicketImg);
		goPopUpBase.transform.Find("Info/Label_Info").localPosition = (!bViewAttentionText) ? new Vector3(0,-64,0) : new Vector3(0,-52,0);
		
		Object_Enable(goPopUpBase.transform, "Button", (iSelectPopupType != 5));
		Object_Enable(goPopUpBase.transform, "Button_Shop", (iSelectPopupType == 5));
		
	}
	/// <summary>
	/// チケットのUI初期化
	/// </summary>
	private void InitTicketView()
	{
		// Nothing is touched when the icons are hidden.
		if(!bViewTicketImg)return;
		
		Color mColor = new Color32(120,120,120,167);
		for (int idx = 0; idx < tfFreeTicket.Length; idx++) {
			tfFreeTicket[idx].Find("Img").GetComponent<UISprite>().color = mColor;
			// With a free count of 2 and five slots, slots 0 and 1 show AmImg and slots 2 to 4
			// show the greyed Img.
			tfFreeTicket[idx].Find("AmImg").gameObject.SetActive((iTicketCount[0] > idx));
			tfFreeTicket[idx].Find("Img").gameObject.SetActive((iTicketCount[0] <= idx));
		}
		
		// The add-time text appears only when no free tickets remain.
		string tpsrtA = (iTicketCount[0] <= 0)?CsvData_Get(0, "FreeTicketAddTiime", 1, true): string.Empty;
		TextData_SetLabel("PopUpBase/TicketsObj/Label_AddTiime" ,tpsrtA);
		
		int iTicketStock = iTicketCount[1]+ iTicketCount[2];
 		// Current stock and stock minus one are shown side by side, so a stock of 3 gives +3 and
 		// +2.
 		TextData_SetLabel("PopUpBase/TicketsObj/Stock_Ticket/Label_Ticket" ,iTicketStock.ToString("+0"));
		TextData_SetLabel("PopUpBase/TicketsObj/Stock_Ticket/Label_Ticket_Next" ,(iTicketStock-1).ToString("+0"));
	}
	
	
	/// <summary>
	/// チケット減給アニメーション
	/// </summary>
	private void DeleteTicket_Animation(){
		
		float StageStartDirectingTime = 1f;
		
		// Runs only when a ticket is spent. A free ticket animates the last filled slot, at index
		// count minus one, so 2 free tickets animate slot 1; otherwise the stock animation plays.
		// Either way, the next scene follows after 1 second.
		if(bDeleteTicket){
			if(iTicketCount[0]>0){
				for (int idx = 0; idx < tfFreeTicket.Length; idx++) {
					if(idx == (iTicketCount[0]-1)){	
						tfFreeTicket[idx].Find("AmImg").GetComponent<Animation>().Play("FreeTicketDelete");
						tfFreeTicket[idx].Find("Img").gameObject.SetActive(true);
						break;
					}
				}
			}else{ // StockTicketDelete
				goPopUpBase.transform.Find("TicketsObj/Stock_Ticket").GetComponent<Animation>().Play("StockTicketDelete");
			}
		}
		Wait(StageStartDirectingTime, NextScene);
	}
	
	/// <summary>
	/// 次の画面への準備
	/// </summary>
	private void	NextScene(){
		// Passes 1 when a ticket was spent and 0 otherwise. Stages with a start event go to the
		// opening for the first stage, or else to the chapter title; other stages go straight to
		// the game.
		StageDataManager.instance.MainStory_StartSetting(SelectCsvName, ((bDeleteTicket)? 1 : 0));
		if(StageDataManager.instance.Get_StageStartEvent){
			if(StageDataManager.instance.FirstStageCheck(SelectCsvName)){
				SceneLoadManager.Instance.LoadScene_OP(1.6f);
			}else{
				SceneLoadManager.Instance.LoadScene_ChapterTitle(1.6f);
			}
		}else{
			SceneLoadManager.Instance.LoadScene_Game(1.6f);
			
		}
	}
	/// <summary>
	/// Calls are compiled only when DEVELOPMENT_BUILD or UNITY_EDITOR is defined. It finds the
	/// playing stage's row by column 1 of the debug list and clears to the next row's stage. If
	/// that was the last row, it clears with an empty name and goes home.
	/// </summary>
	[System.Diagnostics.Conditional("DEVELOPMENT_BUILD"), System.Diagnostics.Conditional("UNITY_EDITOR")]
	private void DebugNextStage()
	{
		int idxNo = 1;
		string[,] mStageListAry = AppManager.instance.LoadCSV("Debug_StageMainList",true);
		string mCurrentEndingCSVName = PPManager.instance.GetString("Playing.CsvName", "");
		int idxRow = MyLibCSV.CSVMethod._GetIndex_Row(ref mStageListAry, mCurrentEndingCSVName, idxNo);
		Debug.Log("GetLength 0 >>" +mStageListAry.GetLength(0));
		Debug.Log("GetLength 1 >>" +mStageListAry.GetLength(1));
		Debug.Log("mStageList  "+mStageListAry[idxRow,1]);

		idxRow = idxRow + 1;
		if(mStageListAry.GetLength(0) > idxRow)
		{
			string nextStageCSVName = mStageListAry[idxRow, idxNo];
			StageDataManager.instance.MainStory_ClearSetting(nextStageCSVName);
			SceneLoadManager.Instance.LoadScene_StageClear (0.5f);
		}
		else
		{
			StageDataManager.instance.MainStory_ClearSetting(string.Empty);
			SceneLoadManager.Instance.LoadScene_Home(0.5f);
			return;
		}
	}
	#endregion
	
	#region - Button Method -
	/// <summary>
	/// Raises 0, then locks the popup through MoveNextStage before the animation starts the scene
	/// change.
	/// </summary>
	public void LoadNextStage(){
		if(null!=Evcallbacks_Int){
			Evcallbacks_Int(0);
		}
		MoveNextStage = true;
		AudioManager.instance._Play(StartSound);
		DeleteTicket_Animation();
	}
	
	/// <summary>
	/// ClickFlg blocks a repeat click while the callback runs and is restored afterwards.
	/// </summary>
	protected void Btn_Shop_Click()
	{
		if(!ClickFlg)return;
		ClickFlg = false;
		AudioManager.instance._Play("button");
		if(null!=Evcallbacks_Int){
			Evcallbacks_Int(2); 
		}
		ClickFlg = true;
	}
	
	/// <summary>
	/// ClickFlg is cleared here and not restored for DontEnough or the play types; in the Tutorial
	/// case the refresh sets it back. Tutorial re-evaluates with the suspended check off, so the
	/// normal ticket state is shown.
	/// </summary>
	protected override void Btn_Yes_Click()
	{
		if(!ClickFlg) return;
		ClickFlg = false;
		if (MoveNextStage) return;

		switch(iSelectPopupType)
		{
			case (int)PopupType.DontEnough: 			// PopupType.DontEnough : チケットが足らない　→　ショップ表示
				AudioManager.instance._Play("button");
				break;
				
			case (int)PopupType.Tutorial: 				// PopupType.Tutorial : 削除されているボタンで起動してた
                AudioManager.instance._Play("button");
				bCheckSuspendedStageConfirmation = false;
				RefreshTicketPopupSetting();
				break;
				
			default:
                if (null != Evcallbacks_Int)
                {
                    Evcallbacks_Int(9);	// PopupType.PlayStage & PopupType.PlayFreeStage :
                }
                break;
		}
	}
	
	protected override void Btn_Close_Click(){
		if (MoveNextStage) return;
		AudioManager.instance._Play("cancel");
		TicketPopupClose();
	}

	/// <summary>
	/// Raises 1 before the popup is destroyed.
	/// </summary>
	void TicketPopupClose(){
		if (MoveNextStage) return;
		if(null!=Evcallbacks_Int){
			Evcallbacks_Int(1);
		}
		DestroyPopup();
	}
	#endregion
	
	#region - UserFunction -
	#endregion
	#endregion
}
