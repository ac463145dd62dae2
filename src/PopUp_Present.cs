/*
 * Runs the present popup: three reward missions (follow, share, campaign), each with a button, a
 * confirm step and a result view. CheckData reads which missions are done from GiftControl. It
 * dims each finished button, shows its mark and clears the flag that lets the click handler
 * through. A click on an open mission swaps the main view for the confirm view and stores the
 * mission type on the confirm button. Button_Comfirm_Clicked later receives that type as its
 * index, grants the reward and shows the result view. The owner is told what happened through
 * Evcallbacks_Int with 0, 1 or 2.
 */
using UnityEngine;

public class PopUp_Present : PopUpManager
{

	public GameObject mMainView;
	public GameObject mConfirmView;
	public GameObject mResultView;

	/// <summary>
	/// Each flag is true while its mission is still open. The matching click handler returns at
	/// once when the flag is false, so taps on finished buttons do nothing.
	/// </summary>
	private bool mFlagFollow;
	private bool mFlagShare;
	private bool mFlagCampaign;

	/// <summary>
	/// The values also serve as indices (Follow 0, Share 1, Campaign 2). They match the positions
	/// in the results array and in the Common.PresentMission string array.
	/// </summary>
	private enum EnumShareType
	{
		Follow, Share,Campaign
	};

	public void ViewDialog()
	{
		//CSVファイル読み込み
		CsvData_Load();
		AudioManager.instance._SetData_SE("get", 1.0f, false, false);
		CsvData_SetLabel("PopUpBase/Label/confirm_Title", 0, "PopUp_Present_Title", 1);
		CsvData_SetLabel("PopUpBase/MainView/ButtonFollow/Label", 0, "Item01", 1);
		CsvData_SetLabel("PopUpBase/MainView/ButtonShare/Label", 0, "Item02", 1);
		//PresentMissionデータを確認してグレー表示を行う
		CheckData();

		//ポップアップ表示用演出
		Play_OpenPopupAnimation();
	}

	private void CheckData()
	{
		GiftControl control = GetComponent<GiftControl> ();
		// Indices 0, 1 and 2 are read, so the returned array needs at least three entries. A false
		// entry only reopens the flag and leaves the alpha and mark as they were.
		bool[] results = control.Check_GiftMissionChallengeData ("Common.PresentMission");
		//フォローチェック
		if (results[0]) {
			transform.Find ("PopUpBase/MainView/ButtonFollow").GetComponent<UISprite> ().alpha = 0.7f;
			transform.Find ("PopUpBase/MainView/Sprite_FollowMark").gameObject.SetActive (true);
			mFlagFollow = false;
		} else {
			mFlagFollow = true;
		}
		//シェアチェック
		if (results[1]) {
			transform.Find ("PopUpBase/MainView/ButtonShare").GetComponent<UISprite> ().alpha = 0.7f;
			transform.Find ("PopUpBase/MainView/Sprite_ShareMark").gameObject.SetActive (true);
			mFlagShare = false;
		} else {
			mFlagShare = true;
		}

		//キャンペーンチェック
		if (results[2]) {
			transform.Find ("PopUpBase/MainView/ButtonCampaign").GetComponent<UISprite> ().alpha = 0.7f;
			transform.Find ("PopUpBase/MainView/Sprite_CampaignMark").gameObject.SetActive (true);
			mFlagCampaign = false;
		} else {
			mFlagCampaign = true;
		}

	}



	private void Button_Follow_Clicked() {
		if (!mFlagFollow) {
			return;
		}	
		AudioManager.instance._Play("button");		
		mMainView.SetActive (false);
		mConfirmView.SetActive (true);
		CsvData_SetLabel("PopUpBase/ConfirmInfo/Label", 0, "Item01", 2);
		CsvData_SetLabel("PopUpBase/ConfirmInfo/ButtonConfirm/Label", 0, "Item01",1);
		// The confirm button carries the chosen type as Argument_Int, which arrives as index in
		// Button_Comfirm_Clicked.
		transform.Find ("PopUpBase/ConfirmInfo/ButtonConfirm").GetComponent<BtnMng> ().Argument_Int = (int)EnumShareType.Follow;
	}
	
	private void Button_Share_Clicked() {
		if (!mFlagShare) {
			return;
		}
		AudioManager.instance._Play("button");
		mMainView.SetActive (false);
		mConfirmView.SetActive (true);
		CsvData_SetLabel("PopUpBase/ConfirmInfo/Label", 0, "Item02", 2);
		CsvData_SetLabel("PopUpBase/ConfirmInfo/ButtonConfirm/Label", 0, "Item02", 1);
		transform.Find ("PopUpBase/ConfirmInfo/ButtonConfirm").GetComponent<BtnMng> ().Argument_Int = (int)EnumShareType.Share;
	}

	private void Button_Campaign_Clicked() {
		if (!mFlagCampaign) {
			return;
		}
		AudioManager.instance._Play("button");
		mMainView.SetActive (false);
		mConfirmView.SetActive (true);
		CsvData_SetLabel("PopUpBase/ConfirmInfo/Label", 0, "Item03", 2);
		CsvData_SetLabel("PopUpBase/ConfirmInfo/ButtonConfirm/Label", 0, "Item03", 1);
		transform.Find ("PopUpBase/ConfirmInfo/ButtonConfirm").GetComponent<BtnMng> ().Argument_Int = (int)EnumShareType.Campaign;
	}

	private void Button_Comfirm_Clicked(int index) {
		AudioManager.instance._Play("get");
		// The campaign is granted here with no GiftControl call: slot 2 of Common.PresentMission
		// is written as "2", and the reward is 10 stock tickets plus 1000 coins.
		if(index == (int)EnumShareType.Campaign) {
			PPManager.instance.SetStringArrayPrefs("Common.PresentMission", index, "2");
			mConfirmView.SetActive (false);
			mResultView.SetActive (true);
			// The label key is built from the index; for example, Campaign 2 gives "Item03".
			CsvData_SetLabel("PopUpBase/Result/LabelResult", 0, "Item0"+(index + 1), 3);
			var tf = gameObject.FindChild("PopUpBase/Result/Item");
			tf.GetComponent<UISprite>().spriteName = "presentcampaign_3";
			tf.GetComponent<UISprite>().MakePixelPerfect();
			// Running CheckData again dims the mission just claimed, so it is shown as done when
			// the view returns to main.
			CheckData ();
			AppManager.instance.GC_TicketManager.AddStockTicket (10);
			AppManager.instance.GC_CoinManager.CoinUpdate (1000);
		} else {
			GiftControl control = GetComponent<GiftControl> ();
			control.GiftMissionChallenge (
				(int result) => {
					mConfirmView.SetActive (false);
					mResultView.SetActive (true);
					CsvData_SetLabel("PopUpBase/Result/LabelResult", 0, "Item0"+(index + 1), 3);
					var tf = gameObject.FindChild("PopUpBase/Result/Item");
					tf.GetComponent<UISprite>().spriteName = "presentcampaign_1";
					tf.GetComponent<UISprite>().MakePixelPerfect();
					CheckData ();
					AppManager.instance.GC_TicketManager.AddStockTicket (1);
				},"Common.PresentMission",index,(index == 0) ? enumGiftMissionType.Follow : enumGiftMissionType.Share);
		}
		// Reports 0 after either branch; the home scene's SetupPresentBox uses it to refresh the
		// header.
		if (Evcallbacks_Int != null) {
			Evcallbacks_Int.Invoke (0);
		}
	}
	//--------------------------------------------------------------------
	protected override void Btn_Close_Click()
	{
		// Close steps back one view: confirm goes back to main, and result goes back to main while
		// reporting 1. Only from the main view does it report 2 and destroy the popup.
		if (!mMainView.activeSelf && mConfirmView.activeSelf) {
			mMainView.SetActive(true);
			mConfirmView.SetActive(false);
		} else if(!mConfirmView.activeSelf && mResultView.activeSelf){
			mMainView.SetActive(true);
			mResultView.SetActive(false);
			if(Evcallbacks_Int != null)
			{
				Evcallbacks_Int.Invoke(1);
			}
		}else{

		if(Evcallbacks_Int != null)
		{
			Evcallbacks_Int.Invoke(2);
		}
		//破棄
		DestroyPopup();
		}
	}
	


}
