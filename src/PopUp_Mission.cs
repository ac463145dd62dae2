/*
 * Shows either a mission-challenge view or a mission-complete view by toggling which child object
 * is active. For a challenge, it asks StageDataManager which mission applies to the stage CSV: 1
 * uses this stage's target points, 2 uses the next stage's, and -1 closes the popup at once. It
 * then fills the point labels and picks the navigation buttons from the point shortfall, whether
 * the target stage is open, and the current scene. Button clicks report through Evcallbacks_Bool,
 * run the chosen event and destroy the popup.
 */
using UnityEngine;


public class PopUp_Mission : PopUpManager
{
	//オリジナル変数============
	private int		iMissionNo = -1;
	private	string stTargetCsv = string.Empty;


	public void ViewDialog(string mStageCsv, bool mMissionComp) {
		AudioManager.instance._SetData_SE("pera", 1, false, false);
		CsvData_Load();

		if ( !mMissionComp ) {
			int iMyExp		= AppManager.instance.GC_ExpManager.GetExp();
			int iTargetExp	= 0;
			stTargetCsv		= mStageCsv;
			// The mission number is kept in a field because MissionStart reads it to choose
			// banners; any value other than 1, 2 or -1 leaves the target at 0.
			iMissionNo		= StageDataManager.instance.CheckMissionChallenge(mStageCsv);
			switch( iMissionNo )
			{
				case 1: iTargetExp = StageDataManager.instance.This_MissionPoint;	break;
				case 2: iTargetExp = StageDataManager.instance.Next_MissionPoint;	break;
				// Destroys the popup and returns before the open animation, so nothing is shown
				// for this stage.
				case -1:
							DestroyPopup();
							return;
			}
			
			MissionStart(iMyExp, iTargetExp);
			AudioManager.instance._Play("pera");

		} else {
			MissionComplete();
		}

		Play_OpenPopupAnimation();
	}

	private void MissionViewSetting(bool mMissionChallenge) {
		Object_Enable("PopUpBase/MissionChallenge",	mMissionChallenge);
		Object_Enable("PopUpBase/MissionComplete",	!mMissionChallenge);
	}

	private void MissionStart(int mExp, int mTargetExp) {
		string			strPoint	= mExp.ToString();
		// Example: 120 points against a 150 target leaves 30 missing, so the third label shows 30
		// and the clear image stays hidden; at 150 or more the label is blank and the image shows.
		int			iMineLessPoint	= mTargetExp - mExp;
		string			strCell		= CsvData_Get(0, "Mission_Challenge", 1);
		strCell = strCell.Replace("%P", mTargetExp.ToString());

		MissionViewSetting(true);
		TextData_SetLabel("PopUpBase/MissionChallenge/Label_Challenge",				strCell );
		TextData_SetLabel("PopUpBase/MissionChallenge/PointList/mission_clearpoint1/Label",	strPoint );
		TextData_SetLabel("PopUpBase/MissionChallenge/PointList/mission_clearpoint2/Label",	mTargetExp.ToString() );
		TextData_SetLabel	("PopUpBase/MissionChallenge/PointList/mission_clearpoint3/Label",	(0 < iMineLessPoint)? iMineLessPoint.ToString() : string.Empty );
		Object_Enable("PopUpBase/MissionChallenge/PointList/mission_clearpoint3/ImgClear", (0 >= iMineLessPoint) );

		bool bFlg_NextRock = false;
		bool bFlg_NextStage = false;
		bool bFlg_MyRoom = false;
		bool bFlg_CompMission = false;

		//バナーの表示ON/OFF
		if( iMissionNo == 1 ) {
			// When the target stage is open, reaching the target sets the next-stage flag and
			// falling short sets NextRock; when it is not open, both the NextRock and MyRoom flags
			// are set.
			if( StageDataManager.instance.GetTagetStageOpenFlg( stTargetCsv ) ) {
				bFlg_NextStage = (0 >= iMineLessPoint);
				bFlg_NextRock  = (0 <  iMineLessPoint);
				bFlg_MyRoom    = false;
			}else{
				bFlg_NextStage = false;
				bFlg_NextRock  = true;
				bFlg_MyRoom    = true;
			}

			if( !bFlg_MyRoom ) {
				// In the MyRoom scene, a pending NextRock flag is moved to the MyRoom flag and
				// cleared.
				if( 0 == SingletonMB<SceneLoadManager>.Instance.GetActiveSceneName.CompareTo("MyRoom") ){
					bFlg_MyRoom   = bFlg_NextRock;
					bFlg_NextRock = false;
				}
			}
		} else {
			bFlg_NextStage	=  false;
			bFlg_NextRock	=  false;
			bFlg_MyRoom		=  true;
		}

		if( bFlg_MyRoom || bFlg_NextRock ) {
			string strAttention  = CsvData_Get(0, "Mission_Attention", 1);
			TextData_SetLabel("PopUpBase/MissionChallenge/Label_Attention", strAttention);
		} else {
			TextData_SetLabel("PopUpBase/MissionChallenge/Label_Attention", string.Empty);
		}

		// Flags and object names cross over here: BtnNextRock follows bFlg_MyRoom and BtnMyRoom
		// follows bFlg_NextRock.
		Object_Enable("PopUpBase/MissionChallenge/BtnNextRock",	bFlg_MyRoom);
		Object_Enable("PopUpBase/MissionChallenge/BtnNext",	bFlg_NextStage);
		Object_Enable("PopUpBase/MissionChallenge/BtnMyRoom",	bFlg_NextRock);

		// The close button is hidden only when the active scene is LoadForGame.
		bFlg_CompMission = (0 != SingletonMB<SceneLoadManager>.Instance.GetActiveSceneName.CompareTo("LoadForGame"));

		Object_Enable("PopUpBase/MissionChallenge/Btn_Close",	bFlg_CompMission);


	}

	private void MissionComplete() {
		MissionViewSetting(false);
		//Cell
		CsvData_SetLabel("PopUpBase/MissionComplete/Label_Complete", 0, "Mission_Complete", 1);
		AudioManager.instance._Play("get");
	}

	protected void Btn_Event_Click(int mEventNo) {
		if (!ClickFlg)	return;	//2度押し防止
		ClickFlg = false;
		AudioManager.instance._Play("button");

		if(Evcallbacks_Bool != null) {
			Evcallbacks_Bool(true);
		}

		// Evcallbacks_Bool(true) has already fired, if set, for any event number. Event 1 plays
		// the mission challenge animation, 2 invokes Evcallbacks, and 3 loads MyRoom after 0.5 s.
		switch (mEventNo) {
			case 1:		StageDataManager.instance.MissionChallengeAnimationPlay();			break;
			case 2:		Evcallbacks();																break;
			case 3:		SingletonMB<SceneLoadManager>.Instance.LoadScene_MyRoom(0.5f);		break;
		}

		DestroyPopup();
	}

	//ポップアップを終了する
	protected override void Btn_Close_Click() {
		if (!ClickFlg)	return;	//2度押し防止
		ClickFlg = false;
		AudioManager.instance._Play("cancel");

		if(Evcallbacks_Bool != null) {
			Evcallbacks_Bool(false);
		}

		DestroyPopup();
	}

}
