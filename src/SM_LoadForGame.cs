/*
 * Runs after a stage ends and decides which popup, if any, appears before the ticket popup for the
 * next stage. NextGameCheck reads the completed and next stage names from PPManager and then walks
 * a priority chain: mission result, review requests, early clear, SNS share, first-end return
 * home, true-end info and the special story offer. Each branch that shows a popup returns, and the
 * popup's callback usually calls NextGameCheck again, so the chain reruns until it falls through.
 * Stored counters advance before their popups open, so a rerun skips steps already shown.
 */
using UnityEngine;
using System;

public class SM_LoadForGame : CommonSceneManager
{
	/// <summary>
	/// NextGameCheck can run many times, so this guard limits the ticket popup to one creation.
	/// </summary>
	private bool mViewticketPopup = false;
	private string CompleteCsvName = string.Empty;
	private string NextCsvName = string.Empty;
	/// <summary>
	/// Both stay -1 until GetStageData runs.
	/// </summary>
	private int CompleteChapterNo = -1;
	private int NextChapterNo = -1;
	
	void Start()
	{
		AudioManager.instance._SetData_SE("get", 1.0f, false, false);
		NextGameCheck();
	}


	void GetStageData()
	{
		CompleteCsvName = PPManager.instance.GetString("Playing.CompleteCsvName", string.Empty);
		NextCsvName     = PPManager.instance.GetString("Playing.NextCsvName", string.Empty);
		CompleteChapterNo = StageDataManager.instance.GetChapterNo(CompleteCsvName);
		NextChapterNo     = StageDataManager.instance.GetChapterNo(NextCsvName);
	}

	
	public void NextGameCheck()
	{
		Common_header_Enable(false);

		GetStageData();

		// Mission ver
		if (StageDataManager.instance.bMissionChallengeFlg)
		{
			// Returns at once and skips every other step. The mission popup's callback runs the
			// chain again.
			CreatePopUp_PopUp_Mission(NextCsvName, true);
			StageDataManager.instance.MissionComplete ();
			return;
		}

		if (StageDataManager.instance.StageClearEvent(CompleteCsvName) == true)
		{
			Debug.Log ("StageClearEvent");
			// Stage Clear Event
			bool bEndStage = StageDataManager.instance.StageCheck_Target(CompleteCsvName, "3_18");
			bool bTrueEndStage = StageDataManager.instance.TrueEndStageCheck(CompleteCsvName);
			// Review Popup
			if (GlobalData.StoreShareURL_OPEN) 
			{
				// Review modes are tried in the order 1, 2, 4. OpenReviewDialog opens one only
				// when the mode exceeds the stored count. After mode 1 is shown and Yes is
				// pressed, the count is 2, so the end-stage mode 2 prompt is skipped.
				if (StageDataManager.instance.TutorialEndFlg == true &&
				    OpenReviewDialog(1) == true) 
				{
					Debug.Log ("OpenReviewDialog");
					return;
				}

				if (bEndStage == true &&
				    OpenReviewDialog(2) == true) 
				{
					Debug.Log ("OpenReviewDialog");
					return;
				}

				if (bTrueEndStage == true &&
				    OpenReviewDialog(4) == true) 
				{
					Debug.Log ("OpenReviewDialog");
					return;
				}
			}

			// Early Clear
			if (Check_EarlyClearFinish(CompleteChapterNo))
			{
				Debug.Log ("EarlyClearFinish");
				return;
			}
			// SNS Share
			if (Check_StageCompSNSshare(CompleteChapterNo))
			{
				Debug.Log ("StageCompSNSshare");
				return;
			}
			// First End Stage Clear
			if (StageDataManager.instance.TutorialEndFlg == true)
			{
				Open_FirstStageEndInfo();
				return;
			}
			// True End Stage Clear
			if (bTrueEndStage == true) 
			{
				// Progress key: below 2 shows the info and stores 2. The close callback reruns the
				// chain, which then stores 3 and offers the special story unless it is bought. At
				// 3, both branches are skipped.
				if (PPManager.instance.GetInt("TrueEnd.FirstClear", 0) < 2)
				{
					PPManager.instance.SetInt ("TrueEnd.FirstClear", 2, true);
					Open_TrueEndClearInfo();
					return;
				}
				else
				if (PPManager.instance.GetInt("TrueEnd.FirstClear", 0) < 3)
				{
					PPManager.instance.SetInt ("TrueEnd.FirstClear", 3, true);
					// Special Story Buy Check
					if (PPManager.instance.GetInt("Purchased.SpecialSet", 0) == 1 ||
					    PPManager.instance.GetInt("Purchased.SpecialStory", 0) == 1)
					{
						// When the story is already bought, the chain falls through to the ticket
						// popup.
						Debug.Log ("Buy SpecialStory");
					}
					else
					{
						AboutSpesialStory(false);
						return;
					}
				}
			}
			
		}

		// Reached when no higher-priority popup returned early.
		if (!mViewticketPopup)
		{
			mViewticketPopup = true;
			CreateTicketPopUp(NextCsvName);
		}
	}

	/// <summary>
	/// Only iFlg 0 reruns the chain; other values do nothing here.
	/// </summary>
	protected override void Ver_specialStoryBtnEvent(int iFlg)
	{
		if (iFlg == 0) 
		{// OK
			NextGameCheck ();
			return;
		}

	}
	/// <summary>
	/// When the shop list is not opened, the chain continues at once.
	/// </summary>
	protected override void Ver_CreatePaidShop(bool OpenFlg)
	{
		// No Open Shoplist...
		if (OpenFlg == false)
		{
			NextGameCheck();
		}
	}
	

	//--------------------
	// Open First Stage End Info Popup
	private void Open_FirstStageEndInfo()
	{
		Popup_HomeReturn ScPopUp = CreatePopup<Popup_HomeReturn>("Popup_HomeReturn");
		// Pressing Yes fires this callback, which leaves for the home scene instead of showing the
		// ticket popup.
		ScPopUp.AddEventCallback(Event_Open_FirstStageEndInfo_Event, true);
		ScPopUp.ViewDialog();
		ScPopUp=null;
	}
	private void Event_Open_FirstStageEndInfo_Event()
	{
		SceneLoadManager.Instance.LoadScene_Home();
	}

	//--------------------
	// Open Review Popup
	private bool OpenReviewDialog(int mReviewMode)
	{
		int mCount = PPManager.instance.GetInt ("Common.Review", 0);
		// With a stored count of 1, mode 2 opens and mode 1 does not.
		if (mReviewMode > mCount) 
		{
			// The mode is stored before showing, so a rerun of the chain does not show the same
			// prompt again.
			PPManager.instance.SetInt ("Common.Review", mReviewMode, true);

			// SE
			AudioManager.instance._Play("button");
			
			PopUp_ReviewView ScPopUp = CreatePopup<PopUp_ReviewView>("PopUp_ReviewView");
			ScPopUp.AddEventCallback(PoUpButtonEvent, true);
			ScPopUp.ViewDialog(mReviewMode);
			ScPopUp=null;
			return true;
		}
		return false;
	}

	//--------------------
	// Open True End Clear Info Popup
	private void Open_TrueEndClearInfo()
	{
		// SE
		AudioManager.instance._Play("button");

		PopUp_TrueEndClearInfo ScPopUp = CreatePopup<PopUp_TrueEndClearInfo>("PopUp_TrueEndClearInfo");
		ScPopUp.AddEventCallback(PoUpButtonEvent, true);
		ScPopUp.ViewDialog();
		ScPopUp=null;
	}
	
	/// <summary>
	/// false, sent on No or Close, reruns the chain. true, sent by the review Yes button, does
	/// nothing, so that popup stays open until it is closed.
	/// </summary>
	private void PoUpButtonEvent(bool bFlg)
	{
		bool bNextStage = true;
		
		//--------
		if (bFlg == !bNextStage) 
		{// Back Home
			NextGameCheck ();
		}
		else if (bFlg == bNextStage) 
		{// Next Stage
			// next Ver No Action...
		}
		
		return;
	}


	//--------------------
	// Mission
	protected override void CreatePopUp_PopUp_Mission(string mStageCsv, bool mMissionComp)
	{
		PopUp_Mission ScPopUp = CreatePopup<PopUp_Mission>("PopUp_Mission");
		ScPopUp.ViewDialog(mStageCsv, mMissionComp);
		// The callback is attached only for the completed-mission case, so other mission popups do
		// not rerun the chain.
		if(mMissionComp) ScPopUp.AddEventCallback(NextGameCheck, true);
		ScPopUp=null;
	}

	//--------------------
	// Stage Comp SNS
	protected override void CreatePopUp_StageCompSNSshare(int mTargetChapterNo)
	{
		Common_header_Enable(true);
		Common_header_RefreshData(3);
		Common_header_Frontt();
		
		PopUp_StageCompSNSshare ScPopUp = CreatePopup<PopUp_StageCompSNSshare>("PopUp_StageCompSNSshare");
		ScPopUp.ViewDialog(mTargetChapterNo);
		ScPopUp.AddEventCallback(StageCompSNSshareEvent, true);
		ScPopUp=null;
	}
	/// <summary>
	/// Event 0 continues the chain. Event 1 only refreshes the header data.
	/// </summary>
	private void StageCompSNSshareEvent(int EvNo)
	{
		switch (EvNo) 
		{
		case 0:
			NextGameCheck();
			break;
		case 1:
			Common_header_RefreshData();
			break;
		}
	}

	//--------------------
	// Early Clear
	protected override void CreatePopUp_EarlyClearMini(int mTargetChapterNo)
	{
		// The popup's callback reruns NextGameCheck when it fires.
		PopUp_EarlyClearMini ScPopUp = CreatePopup<PopUp_EarlyClearMini>("PopUp_EarlyClearMini");
		ScPopUp.ViewDialog(0, mTargetChapterNo);
		ScPopUp.AddEventCallback(NextGameCheck, true);
		ScPopUp=null;
	}

}
