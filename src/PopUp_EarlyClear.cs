/*
 * A pop-up with three views chosen by index: a status page, a list of eight clear bonuses and a
 * help page. Each view first switches the visible base object and loads CSV text through BaseView,
 * then fills labels from CSV keys and finally clears the CSV dictionary, so lookups only work
 * between those calls. Button handlers ignore repeated taps through ClickFlg and play a sound
 * before invoking callbacks and destroying the pop-up. Closing from the status view while more
 * than one view is recorded returns to the status view instead of closing.
 */
using UnityEngine;

/*
オープニングの先へ
*/
public class PopUp_EarlyClear : PopUpManager
{
    [SerializeField]
    private GameObject[] BaseList;

	/// <summary>
	/// Chapter returned by the early-clear manager, -1 when there is none; StatusInit reads it for
	/// the bonus text and the second stage line.
	/// </summary>
	protected int ChallengeChapterNo;

	public void ViewDialog( int mViewIndex )
    {
		ChallengeChapterNo = AppManager.instance.GC_EarlyClearManager.Check_ChallengeChapterNo();
        Play_OpenPopupAnimation();

        // Indices other than 0 to 2 only play the open animation and fill no view.
        switch (mViewIndex)
        {
            case 0://ゲーム内でサーチメニューを開いた時の表示
                StatusInit();
                break;
            case 1://クリアリストの表示
                ClearListInit();
                break;
            case 2://遊び方の表示
                HelpInit();
                break;
        }
    }

    /// <summary>
    /// 表示用BaseObj切り替え
    /// </summary>
    /// <param name="ViewIndex">View番号</param>
    private void BaseView( int ViewIndex )
    {
        // Records the view for Btn_Close_Click and activates only the BaseList entry whose index
        // matches, deactivating all the others.
        AddViewIndex(ViewIndex);
        CsvData_Load();
        for (int i = 0; i < BaseList.Length; i++)
        {
            BaseList[i].SetActive(i == ViewIndex ? true : false);
        }
    }

    //ステータス表示（サーチメニューから）
    protected void StatusInit()
    {
        BaseView(0);

        CsvData_SetLabel("PopUpBase/Label/confirm_Title", 0, "Status_Title", 1);
        CsvData_SetLabel("PopUpBase/StatusBase/confirm_Info", 0, "Status_Info", 1);

        string strInfo1 = CsvData_Get(0, "Status_StageData1", 1, true) + AppManager.instance.GC_EarlyClearManager.GetText_EarlyClearChapter();

        TextData_SetLabel("PopUpBase/StatusBase/EarlyClear/Status_StageData1",strInfo1);
        TextData_SetLabel("PopUpBase/StatusBase/EarlyClear/Label_TimeLimit", AppManager.instance.GC_EarlyClearManager.GetText_EarlyClearTime());

        // The second stage line appears only when the early-clear time limit check passes and a
        // challenge chapter exists.
        if ( AppManager.instance.GC_EarlyClearManager.CheckTimeLimit_EarlyClear() && ChallengeChapterNo != -1)
        {
            Object_Enable("PopUpBase/StatusBase/EarlyClear/Status_StageData2", true);
            CsvData_SetLabel("PopUpBase/StatusBase/EarlyClear/Status_StageData2", 0, "Status_StageData2", 1);
        }
        else
        {
            Object_Enable("PopUpBase/StatusBase/EarlyClear/Status_StageData2", false);
        }

        string strInfo2 = string.Empty;
        string strInfo3 = string.Empty;

        // The key pads the chapter to two digits, e.g. chapter 3 reads columns 1 and 2 of
        // "ClearList_Bonus03"; with no chapter both stay empty and the label holds only a line
        // break.
        if( ChallengeChapterNo != -1)
        {
            strInfo2 = CsvData_Get(0, "ClearList_Bonus" + ChallengeChapterNo.ToString("00"), 1, true);
            strInfo3 = CsvData_Get(0, "ClearList_Bonus" + ChallengeChapterNo.ToString("00"), 2, true);
        }

        TextData_SetLabel("PopUpBase/StatusBase/EarlyClear/ClearList_Bonus", strInfo2 + System.Environment.NewLine + strInfo3);

        CsvData_DictionaryClear();
    }

    //ステータス表示（クリアリストを見る）
    protected void Btn_Click_ClearListInit()
    {
        AudioManager.instance._Play("button");
        ClearListInit();
    }
    private void ClearListInit()
    {
        BaseView(1);

        // z from 1 to 8 maps the keys ClearList_Bonus01 to ClearList_Bonus08 onto the labels
        // ClearList_Bonus_01 to ClearList_Bonus_08.
        int BaseCount = 8;

        CsvData_SetLabel("PopUpBase/Label/confirm_Title", 0, "ClearList_Title", 1);

        for (int z = 1; z <= BaseCount; z++)
        {
            string strTitle = CsvData_Get(0, "ClearList_Bonus" + z.ToString("00"), 1, true);
            string strInfo = CsvData_Get(0, "ClearList_Bonus" + z.ToString("00"), 2, true);
            TextData_SetLabel("PopUpBase/ClearListBase/EarlyClearLabelList/ClearList_Bonus_" + z.ToString("00"), strTitle + System.Environment.NewLine + strInfo);
        }

        CsvData_DictionaryClear();
    }

	//ステータス表示（遊び方）
    protected void Btn_Click_HelpInit()
    {
        AudioManager.instance._Play("button");
        HelpInit();
    }
    private void HelpInit()
    {
        BaseView(2);

        CsvData_SetLabel("PopUpBase/Label/confirm_Title", 0, "Help_Title", 1);
        CsvData_SetLabel("PopUpBase/HelpBase/confirm_Info", 0, "Help_Info", 1);
        CsvData_SetLabel("PopUpBase/HelpBase/confirm_Info2", 0, "Help_Info2", 1);

        CsvData_SetLabel("PopUpBase/HelpBase/still/Title/Label_Title", 0, "Help_still", 1);
        CsvData_SetLabel("PopUpBase/HelpBase/still/Label_Info", 0, "Help_still", 2);

        CsvData_SetLabel("PopUpBase/HelpBase/Gallery/Title/Label_Title", 0, "Help_Gallery", 1);
        CsvData_SetLabel("PopUpBase/HelpBase/Gallery/Label_Info", 0, "Help_Gallery", 2);

        CsvData_DictionaryClear();
    }

	/// <summary>
	/// Btn_Yes_Clickオーバーライド
	/// </summary>
	protected override void Btn_Yes_Click()
	{
		// ClickFlg is cleared before anything else, so a second tap during the callback or
		// teardown is ignored.
		if(!ClickFlg)
			return;
		
		ClickFlg = false;
		AudioManager.instance._Play( "button" );
		
		if( Evcallbacks != null ){
			Evcallbacks();
		}
		
		DestroyPopup();
	}
	
	/// <summary>
	/// Btn_No_Clickオーバーライド
	/// </summary>
	protected override void Btn_No_Click()
	{
		if(!ClickFlg)
			return;
		
		ClickFlg = false;
		AudioManager.instance._Play( "cancel" );
		DestroyPopup();	
	}
	
	/// <summary>
	/// Btn_Close_Clickオーバーライド
	/// </summary>	
	protected override void Btn_Close_Click()
	{
		if(!ClickFlg)
			return;
		
		ClickFlg = false;
		AudioManager.instance._Play( "cancel" );
		
		// ClickFlg is set back to true on this path because the pop-up stays open on the status
		// view.
		if( GetFastViewIndex == 0 && 1 < GetViewCount ){//ステータスand他ビューの状態は、遊び方ののViewIndexを一度ResetAll、１番上のステータス画面についた状態にする。
			ResetALLViewIndex();
			StatusInit();
			ClickFlg = true;
		}else{
			ResetALLViewIndex();
            // Only this close path reports false through Evcallbacks_Bool; the Yes and No handlers
            // do not use it.
            if (Evcallbacks_Bool != null) Evcallbacks_Bool(false);
			DestroyPopup();	
		}
	}
}
