/*
 * Offers a coin reward for sharing a stage completion on social networks. ViewDialog fills the
 * texts from CSV, replacing %A with the chapter text and %C with the coin amount, then branches on
 * the state returned by ShareMissionController. State 0 shows the share button, 1 grants the
 * reward at once and shows the completed text, and 2 or 3 cancel and close without opening.
 * Sharing passes StageCompSNSshare as the completion callback, which grants the reward and swaps
 * the view.
 */
using UnityEngine;


public class PopUp_StageCompSNSshare : PopUpManager
{
	//参照variable============
	[SerializeField]
	private ShareMissionController GC_ShareMissionController;

	//オリジナル変数============
	const int	iSNSshareGetCoin	= 100;
	int	iGetCoin = 0;
	private	string	stShareText = string.Empty;
	private	string	stShareImg = string.Empty;



	public void MissionView(bool mEnable) {
		ClickFlg = true;
		Object_Enable("PopUpBase/Common/Btn_Share",			mEnable);
		Object_Enable("PopUpBase/Common/confirm_Comp",		!mEnable);

	}

	public void ViewDialog(int mChallengeChapterNo) {
		CsvData_Load();
		int iCsvLineNo		= mChallengeChapterNo -1;

		iGetCoin = iSNSshareGetCoin;
		int iShowFlg = GC_ShareMissionController.SetShareMissionInitData("Common.StageCompSNSshare", iCsvLineNo);

		//説明文の表示
		string	strChapterNo	= AppManager.instance.GC_EarlyClearManager.GetText_ChapterNoText(mChallengeChapterNo);
		string	strInfoText		= CsvData_Get(0,	"MissionInfo",		2);
		string	strComp	  		= CsvData_Get(0,	"CompInfo",			2);
		strInfoText	= strInfoText.Replace("%A", strChapterNo);
		strInfoText	= strInfoText.Replace("%C", iGetCoin.ToString());

		strComp		= strComp.Replace("%C", iGetCoin.ToString());

		CsvData_SetLabel	("PopUpBase/Common/confirm_Title",	0, "MissionInfo",		1);
		TextData_SetLabel	("PopUpBase/Common/confirm_Info",	strInfoText);
		TextData_SetLabel	("PopUpBase/Common/confirm_Comp",	strComp);


		switch(iShowFlg){
			case 0:
					//SNSシェアまだポップアップを表示する
					stShareText = CsvData_Get(0,	"ShareTextStage"+mChallengeChapterNo.ToString(),	1);
					stShareImg = CsvData_Get(0,	"ShareTextStage"+mChallengeChapterNo.ToString(),	2);
					MissionView(true);
					Play_OpenPopupAnimation();
					break;
			case 1:
					//シェアミッションの達成を申告する
					ShareMissionEvent(1);
					MissionView(false);
					Play_OpenPopupAnimation();
					break;

			case 2:
			case 3:
					//シェアミッション達成済み / SNS連携機能オフ　＝＞申告不要
					ShareMissionEvent(2);
					break;

		}
	}

	private void ShareMissionEvent(int mEventNo) {
		switch(mEventNo){
			case 0:
					//SNSshareする
					GC_ShareMissionController.StartShareMission(StageCompSNSshare,	stShareText, stShareImg);
					break;

			case 1:
					//シェアミッション達成を申告する
					GC_ShareMissionController.ShareMissionComplete();
					AudioManager.instance._Play("get");
					// The reward goes through CoinManager and Evcallbacks_Int receives 1; the
					// popup stays open showing the completed text.
					AppManager.instance.GC_CoinManager.CoinUpdate (iGetCoin);
					if(Evcallbacks_Int != null) {
						Evcallbacks_Int(1);
					}
					break;

			case 2:
					//シェアミッション飛ばす->ポップアップを閉じる
					GC_ShareMissionController.MissionCancel();
					if(Evcallbacks_Int != null) {
						Evcallbacks_Int(0);
					}
					DestroyPopup();
					break;
		}
	}

	private void StageCompSNSshare() {
		//申告する
		ShareMissionEvent(1);
		MissionView(false);
	}

	private void Btn_Share_Click() {
		AudioManager.instance._Play("button");
		ShareMissionEvent(0);
	}

	/// <summary>
	/// Closing always goes through event 2, which cancels the mission, reports 0 and destroys the
	/// popup.
	/// </summary>
	protected override void Btn_Close_Click() {
		AudioManager.instance._Play("cancel");
		ShareMissionEvent(2);
	}
}
