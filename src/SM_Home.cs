/*
 * Controls the home scene. Awake applies the stage-select lock look and wires the ads bonus
 * button. Start either opens the special story sample-end popup or runs HomeStartSetting straight
 * away. When the popup path is taken, the popup's close event or the paid shop's close finishes
 * setup instead, and InitHomeSetting keeps that to one run. OnHomeAnimationFinish leads into
 * CheckLoginBonus: the login/campaign bonus view, whose close chains into the ads bonus view, then
 * the gacha and banner state. Overlays raise the header with Setting_HeaderObj(2) and depth true,
 * and restore it with (4) and false on close.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MyLib;

public class SM_Home : CommonSceneManager {

	/// <summary>
	/// 引き継ぎ前：2016/12/21 ログインボーナス
	/// 引き継ぎ前：2017/01/04 キャンペーンログインボーナス追加
	/// </summary>

	//2016/12/21 ログインボーナス
	public GameObject LoginBonusPrefabsRef;
	//2020/12/24 太っ腹宣言広告視聴ログインボーナス
	public GameObject AdsLoginBonusPrefabsRef;

	//ガチャ
	public GameObject oGachaView;
	//広告見たら6連ガチャが引ける
	private GameObject oButtonAdsLabel;
	/// <summary>
	/// Needs at least two elements; ObjActive_myroom_max always sets them to opposite states.
	/// </summary>
	[SerializeField] private GameObject[] go_myroom_max;
	[SerializeField] private GameObject go_GachaOK;

	/// <summary>
	/// Set by SpecialStoryButtonSetting and read by click_MoveSpecialStory to choose between
	/// loading the scene and AboutSpesialStory.
	/// </summary>
	private bool SpecialStory_PlayFlg = false;
	
	private bool bStageSelectRock = false;

	/// <summary>
	/// Becomes true in HomeStartSetting. The sample-end and paid-shop close paths check it, so
	/// setup skipped by Start runs once.
	/// </summary>
	private bool InitHomeSetting = false;

	//右上の+ボタンを押しても1回しか反応させないための制御
	private bool bTutorialPopUp = true;

	//タッチ制御用スクリーン
	public GameObject goHomeRayBlock;

	public GameObject goAdsScroll;
	// 2月の月替わり 追加
	public GameObject ShogatsuBonusPrefabsRef;
	public GameObject goShogatsuBonusBanner;

    // 名定 
    public GameObject goMeiteiCm;

    //ホワイトデー 育成解放 告知 追加
    public GameObject gowhiteday_ikusei_txt;

    //====================================================================
    // ★★★★★★★ メソッド ★★★★★★★
    //====================================================================

    private bool HotelTimeManager_Nullcheck
	{
		get{
			// The getter returns true unconditionally.
			return true;
		}
	}


	private void Awake()
	{
		//--- ロックされていたらガワと動作を変更する ---
		if(StageDataManager.instance != null)
		{
			// The value comes from GetTutorialClearFlg. When StageDataManager.instance is null the
			// flag stays false and the stage button acts unlocked.
			bStageSelectRock = StageDataManager.instance.GetTutorialClearFlg ();
			Debug.Log ("--- bStageSelectRock : " + bStageSelectRock + " ---");
		}

		if (bStageSelectRock == true) {
			// While the flag is set, the stage button shows a lock icon and is tinted grey
			// (150,150,150). click_MoveStageSelect then opens the lock popup instead of loading.
			goMiddleObj.transform.Find ("HomeAnimatio_UI/ButtonS_1/button_stage/rock_icon").gameObject.SetActive (true);
			goMiddleObj.transform.Find ("HomeAnimatio_UI/ButtonS_1/button_stage").transform.GetComponent<UISprite> ().color = new Color32 (150, 150, 150, 255);
		}

		// The count badge sits under the bonus button; the click handler is attached to its
		// parent, so tapping the button opens the ads login bonus view.
		oButtonAdsLabel = goBottomObj.FindChild("Footer/buttonLeft/button_bonus/button_present_count");
		UIEventListener.Get (oButtonAdsLabel.transform.parent.gameObject).onClick = (GameObject sender) =>
		{
			SetupLogInAdsBonus ();
		};
	}


	private void Start()
	{
		//BGMを再生
		AudioManager.instance.Set_PlayVoiceChangeVolume(true, 0.5f);
		AudioManager.instance._PlayBGM( "title", "no", 0.5f);

		SpecialStoryButtonSetting ();
		
		//--- お試し終了ポップアップ起動チェック ---
		if(Check_CreatePopUp_SpecialStorySampleEnd() == true)
		{
			Debug.Log ("Open PopUp_SpecialStorySampleEnd ");
			// Returning here leaves HomeStartSetting to CreatePopUp_SpecialStorySampleEnd_Event or
			// Ver_CreatePaidShop, which run it on close.
			return;
		}

		//問題なければホーム画面を起動へ
		HomeStartSetting ();
	}


	private void HomeStartSetting()
	{
		//RayBlockを表示
		goHomeRayBlock.SetActive (true);

		//プレゼント箱の表示制御
		SetupPresentBox (1);

		Debug.Log (MyDebug.LogColor.Blue("HomeSetting OK"));
		InitHomeSetting = true;


		// **** 2月限定ポップアップ 月内のみ表示なので ね***
		viewBanner_ShogatsuBonus();
	}


	//====================================================================
	//Prefab → PopUpManager
	//====================================================================
	//6,スペシャルストーリー お試し終了ポップアップ						PopUp_SpecialStorySampleEnd
	//--------------------------------------------------------------------
	public bool Check_CreatePopUp_SpecialStorySampleEnd()
	{
		// bLookTryReading is cleared after the popup is made, so each setting of the flag opens
		// the popup once.
		if(StageDataManager.instance.bLookTryReading == true)
		{
			PopUp_SpecialStorySampleEnd create_dialog = CreatePopup<PopUp_SpecialStorySampleEnd>("PopUp_SpecialStorySampleEnd", InstPos.Middle);
			create_dialog.AddEventCallback(CreatePopUp_SpecialStorySampleEnd_Event, true);
			create_dialog.ViewDialog();
			create_dialog = null;

			//フラグをオフに
			StageDataManager.instance.bLookTryReading = false;
			return true;
		}

		return false;
	}
	//--------------------------------------------------------------------
	private void CreatePopUp_SpecialStorySampleEnd_Event(bool mflg)
	{
		// True means the shop was chosen. Home setup is then left to Ver_CreatePaidShop when the
		// shop closes.
		if(mflg == true)
		{
			CreatePaidShop_Special();
		}
		else
		{
			if(InitHomeSetting == false)
			{
				HomeStartSetting();
			}
		}
	}


	//====================================================================
	//ペイドショップ
	//====================================================================
	protected override void Ver_CreatePaidShop(bool OpenFlg)
	{
		// Opening the shop needs nothing here; only the close finishes any setup that was put off.
		if(OpenFlg == true)
		{
		}
		else
		{
			if(InitHomeSetting == false)
			{
				HomeStartSetting();
			}
		}
	}
	//------------------------------------------------------
	protected override void Ver_PaidShopRefreshEvent()
	{
		// A purchase can change whether the special story is open, so the lock look is worked out
		// again.
		SpecialStoryButtonSetting ();
	}
	//------------------------------------------------------
	public void SpecialStoryButtonSetting()
	{
		var tfObj = goMiddleObj.transform.Find ("HomeAnimatio_UI/ButtonS_2/button_story/img_button_story");
		// Open shows white with no lock icon; locked tints the button grey (150) and shows the
		// lock icon.
		if(AppManager.instance.CheckFlg_SpecialStoryOpne() == true)
		{
			tfObj.GetComponent<UIButtonColor>().defaultColor = new Color32 (255, 255, 255, 255);
			tfObj.GetComponent<UISprite> ().color = new Color32 (255, 255, 255, 255);
			goMiddleObj.transform.Find ("HomeAnimatio_UI/ButtonS_2/button_story/img_rock_icon").gameObject.SetActive (false);
			SpecialStory_PlayFlg = true;
		}
		else
		{
			tfObj.GetComponent<UIButtonColor>().defaultColor = new Color32 (150, 150, 150, 255);
			tfObj.GetComponent<UISprite> ().color = new Color32 (150, 150, 150, 255);
			goMiddleObj.transform.Find ("HomeAnimatio_UI/ButtonS_2/button_story/img_rock_icon").gameObject.SetActive (true);
			SpecialStory_PlayFlg = false;
		}
	}

	/// <summary>
	/// マイルームで置く用の画像
	/// 最大値を超えている場合は、非表示にする
	/// </summary>
	public void MyRoomFoodMAX_ViewSewtting()
	{
		//食材配置を許可する時間
		float FoodAdd_EnableTime = 11.0f;

		//今日配置可能な食材数
		int FoodEnableMaxNum = 20;

		string recordFoodAppearTime = PlayerPrefs.GetString("LastFoorAppearTime", string.Empty);
		float retTimerWatt = 0;
		if(string.IsNullOrEmpty(recordFoodAppearTime) == false)
		{
			//--- 食材も複数あるので、その合計を取る ---
			int nowFoodNum  = PPManager.instance.GetInt("Food1", 0);
			nowFoodNum += PPManager.instance.GetInt("Food2", 0);
			nowFoodNum += PPManager.instance.GetInt("Food3", 0);

			//--- 何時間経過してるかの割り出し計算 ---
			long ticks01  = System.Convert.ToInt64(recordFoodAppearTime);
			long nowticks  = HotelTimeManager.instance.DateTime.Ticks;
			// Elapsed whole seconds between the stored tick count and the current time from
			// HotelTimeManager.
			long subtraction_ticksTime_ = ( nowticks - ticks01 ) / System.TimeSpan.TicksPerSecond;

			// One food slot is counted per 11 elapsed seconds; for example, 100 seconds gives
			// sabun_ 9.
			int sabun_ = (int)((float)subtraction_ticksTime_ / FoodAdd_EnableTime);

			//20種以上出現しているかどうか
			//‐現在の食材置いている数を取得
			int pMaxNum = FoodEnableMaxNum;
			// Once slots already earned plus foods placed reach 20, the max image is shown at once
			// and no timer starts.
			if(pMaxNum <= (sabun_ + nowFoodNum))
			{
				ObjActive_myroom_max = true;
				return;
			}

			//--- 20種置かないと見えない ---
			int kariRecord  = pMaxNum - (sabun_ + nowFoodNum);
			retTimerWatt = subtraction_ticksTime_ - (sabun_ * FoodAdd_EnableTime);
			// The wait is the remainder of the current interval plus 11 seconds per missing slot.
			// For example, 100 s elapsed with 5 foods gives 9+5=14, so 6 are missing and the wait
			// is (100-99)+66 = 67 seconds.
			retTimerWatt = retTimerWatt + (kariRecord * FoodAdd_EnableTime);
		}
		// With no stored time, retTimerWatt stays 0, so the max image is switched on after a
		// zero-second wait.
		ObjActive_myroom_max = false;

		//指定の時間後は非表示に
		StartCoroutine(IE_MyRoomFoodMAXView(retTimerWatt));
	}

	private IEnumerator IE_MyRoomFoodMAXView(float WaitTime)
	{
		yield return new WaitForSeconds (WaitTime);
		ObjActive_myroom_max = true;
	}

	//--- ゲーム開始ボタン ---
	public void click_GameStart()
	{
		// A game in progress (Playing.CsvName) takes priority over the queued next one
		// (Playing.NextCsvName).
		string csvName  = PPManager.instance.GetString("Playing.CsvName", string.Empty);
		if(string.IsNullOrEmpty(csvName) == true)
		{
			csvName  = PPManager.instance.GetString("Playing.NextCsvName", string.Empty);
		}

		// Only when neither name is stored does the button go straight to stage select; otherwise
		// the ticket confirmation popup decides.
		if (string.IsNullOrEmpty(csvName) == true) {
			AudioManager.instance._Play("button");

			//ゲーム開始
			SingletonMB<SceneLoadManager>.Instance.LoadScene_StageSelect(0.5f);
		}
		else
		{
			//チケットを使うか確認
			CreateTicketPopUp(csvName);
		}
	}
	//--- スペシャルストーリー ---
	public void click_MoveSpecialStory()
	{
		AudioManager.instance._Play("button");
		if(SpecialStory_PlayFlg == true)
		{
			SingletonMB<SceneLoadManager>.Instance.LoadScene_SpecialStory(0.5f);
		}
		else
		{
			AboutSpesialStory(false);
		}
	}
	//--- ステージ ------
	public void click_MoveStageSelect()
	{
		AudioManager.instance._Play("button");
		if(bStageSelectRock == true)
		{

			Popup_HomeStageSelectRock create_dialog = CreatePopup<Popup_HomeStageSelectRock>("Popup_HomeStageSelectRock", InstPos.Middle);
			create_dialog.ViewDialog();
			create_dialog = null;
		}
		else
		{
			SingletonMB<SceneLoadManager>.Instance.LoadScene_StageSelect(0.5f);
		}
	}
	//--- ギャラリー ------
	public void click_MoveGallery()
	{
		AudioManager.instance._StopBGM(0.5f);
		AudioManager.instance._Play("button");

		SingletonMB<SceneLoadManager>.Instance.LoadScene_Gallery(0.5f);
	}
	//--- マイルーム -------
	public void click_MoveMyRoom()
	{
		AudioManager.instance._Play("button");

		SingletonMB<SceneLoadManager>.Instance.LoadScene_MyRoom(0.5f);
	}
	//--- 他アプリ一覧 -----
	public void click_AppList()
	{
		AudioManager.instance._Play("button");

		SocialManager.Instance.OpenURL_DevWeb();

	}

    /// <summary>
    /// Write-only: true shows element 1 and hides element 0, and false does the reverse.
    /// </summary>
    public bool ObjActive_myroom_max
	{
		set
		{
			go_myroom_max[0].SetActive(!value);
			go_myroom_max[1].SetActive(value);
		}
	}

	/// <summary>
	/// プレゼントボタン
	/// メインシーン専用処理がある
	/// </summary>
	public void click_CreatePopUp_Present()
	{
		GameObject objPop = null;
		// The ray block is only on while the popup is built and set up, then released straight
		// away.
		RayBlock.instance.RayBlockActive(true);
		GC_Common_header.Setting_HeaderObj(2);
		GC_Common_header.ChangeHederPanelDepth( true );
		AudioManager.instance._Play("button");
		base.InstantiateObj("PopUpView/PopUp_Present", InstPos.Middle, ref objPop);
		PopUp_Present script = objPop.GetComponent<PopUp_Present>();
		script.ViewDialog();
		// SetupPresentBox receives PopUp_Present's event numbers: 0 after a confirm, 1 after the
		// result view closes, 2 when the popup is destroyed.
		script.AddEventCallback(SetupPresentBox, true);
		RayBlock.instance.RayBlockActive(false);
	}


	public void SetupPresentBox(int mEvNo)
	{
		switch(mEvNo)
		{
		case 0:
			//ヘッダー数値更新
			Common_header_RefreshData();
			break;
		case 1:
			//ケースのアイコン更新
			string missionData = PPManager.instance.GetString("Common.PresentMission", string.Empty);
			// The badge shows the count CheckStrAryData returns for '0' in Common.PresentMission,
			// and it is hidden when that count is 0.
			int count = MyLib.MyMethod.CheckStrAryData(missionData, '0');
			goMiddleObj.FindChild("HomeAnimatio_UI/ButtonS_1/button_present/button_present_count").SetActive(0 < count);
			goMiddleObj.FindChild("HomeAnimatio_UI/ButtonS_1/button_present/button_present_count/Label_Count").GetComponent<UILabel>().text = count.ToString();
			break;
		case 2:
			//ヘッダー位置を戻す
			GC_Common_header.Setting_HeaderObj(4);
			GC_Common_header.ChangeHederPanelDepth( false );
			break;
		}
		// TapOK runs for every event number, including any not handled by the switch.
		TapOK();
	}

	//Item01=DL数キャンペーン
	private void SetupCampaignBonus()
	{
		GC_Common_header.Setting_HeaderObj(2);
		GC_Common_header.ChangeHederPanelDepth( true );
		int day = PPManager.instance.GetInt("Ntp.iCampaignDay",0);
		int login_id = PlayerPrefs.GetInt ("Ntp.iLoginBonusDay");
		var go_campaign = NGUITools.AddChild (goMiddleObj, LoginBonusPrefabsRef);
		var campaign = go_campaign.GetComponent<LoginViewController> ();
		// A campaign day of -1 means no campaign, so the regular login bonus for
		// Ntp.iLoginBonusDay is shown instead.
		if(day == -1){
			campaign.SetupView (login_id,false);
		}else{
			campaign.SetupView (day,true);
		}
		//閉じる時に行う処理を設定
		campaign.OnClose = () => {
			// 太っ腹宣言
			SetupLogInAdsBonus();
		};
		//ヘッダーの表示を更新
		campaign.OnUpdateHeader = () => {
			Common_header_RefreshData ();
		};

		// After the last campaign day is shown, the day is reset to -1; for example, with 7 rows
		// in mCampaignData, day 6 triggers the reset.
		if (day != -1 && day >= GlobalData.mCampaignData.GetLength (0) - 1) {
			PPManager.instance.SetInt("Ntp.iCampaignDay",-1,true);
		}

	}
	/// <summary>
	/// 2015/12/28
	/// 広告見てログインボーナス
	/// </summary>
	public void SetupLogInAdsBonus()
	{
		GC_Common_header.Setting_HeaderObj(2);
		GC_Common_header.ChangeHederPanelDepth( true );
		int loginadsdayId = PlayerPrefs.GetInt ("Ntp.iLoginBonusAdsDay");
		var go_campaign = NGUITools.AddChild (goMiddleObj, AdsLoginBonusPrefabsRef);
		var campaign = go_campaign.GetComponent<AdsLoginViewController> ();
		campaign.SetupAdsLoginBonus (loginadsdayId);
		//閉じる時に行う処理を設定
		campaign.OnClose = (flags) => {
			// The ads badge is hidden only when the view reports true and Ntp.bIsGetAdsLoginBonus
			// is no longer set.
			if(flags == true && PPManager.instance.GetBool("Ntp.bIsGetAdsLoginBonus") == false){
				oButtonAdsLabel.SetActive(false);
			}
			GC_Common_header.Setting_HeaderObj(4);
			GC_Common_header.ChangeHederPanelDepth( false );
		};
		//ヘッダーの表示を更新
		campaign.OnUpdateHeader = () => {
			Common_header_RefreshData ();
		};
		
	}

	private void showSeecAds()
	{
		// Ntp.iLoginSeecAdShow is set to 1 after the first showing, so the scroll ads play once
		// until that value is reset elsewhere.
		if(PPManager.instance.GetInt("Ntp.iLoginSeecAdShow",0) == 0)
		{
			AudioManager.instance._Play("pera");
			goAdsScroll.GetComponent<AdsScrollViewController>().showAds();
			PPManager.instance.SetInt("Ntp.iLoginSeecAdShow",1,true);
		}
	}

	public void SetupGachaOkSprite()
	{
		// HotelTimeManager decides whether the gacha-ready mark is visible.
		go_GachaOK.SetActive (HotelTimeManager.instance.isShowGacha);
	}

	public bool ObjActive_GachaOK
	{
		set{
			go_GachaOK.SetActive(value);
		}
	}

	/// <summary>
	///ガチャボタン ホームと同じ手法を使用 12/21
	/// </summary>
	private void ButtonGachaClicked()
	{
		AudioManager.instance._StopBGM(0.5f);
		AudioManager.instance._Play("button");
		oGachaView.SetActive(true);
		var script = oGachaView.GetComponent<GachaViewController>();
		//アニメを動かす
		script.PlayAnimation();
		//ヘッダーチケットのZダウン
		script.ShowHeader = () => {
			GC_Common_header.Setting_HeaderObj(2);
			GC_Common_header.ChangeHederPanelDepth( true );
		};
		//ヘッダーの表示を更新
		script.UpdateHeader = () => {
			GC_Common_header.RefreshHeaderData();
		};
		//ヘッダーチケットのZ上昇
		script.HideHeader = () => {
			GC_Common_header.Setting_HeaderObj(4);
			GC_Common_header.ChangeHederPanelDepth( false );
		};
	}

	public void OnHomeAnimationFinish()
	{
		CheckLoginBonus();
	}

	protected override void NTPData_NoChangeDay ()
	{
		// The food timer starts here and the home ray block is lifted, which ends the touch block
		// set in HomeStartSetting.
		MyRoomFoodMAX_ViewSewtting();

		goHomeRayBlock.SetActive (false);
	}

	private void CheckLoginBonus(){
		if(PPManager.instance.GetBool("Ntp.bIsGetLoginBonus")){
			// Writing 0 turns off the flag, so the login bonus path runs once for each time it is
			// granted.
			PPManager.instance.SetInt("Ntp.bIsGetLoginBonus",0,true);
			SetupCampaignBonus();
			//キャンペーンボーナスで3連ガチャが引けるように
			AppManager.instance.GC_TicketManager.AddFreeTicket ();
			Common_header_RefreshData ();
			// Runs the same finishing steps as a no-day-change update after the bonus view has
			// been placed.
			NTPData_NoChangeDay();

		}else{
			//ログインボーナスがない場合ここでチケットを再チェック 05/19
			//ガチャチケットの獲得方法を変更したので
			CheckTicket();
		}
		if(PPManager.instance.GetBool("Ntp.bIsGetAdsLoginBonus")){
			oButtonAdsLabel.SetActive(true);
		}
		//12/22 ガチャを隠したとき、ゲーム開始ボタンの背後に隠れるので、
		NotificationCenter.DefaultCenter.AddObserver(this,"SetupGachaOkSprite");
		SetupGachaOkSprite();
		
		//--- 月替わりチェック ------
		viewBanner_ShogatsuBonus();
	}

	// 2月パターン
	private void viewBanner_ShogatsuBonus() {
		// pp 0 off / 1 on 
		Debug.Log("viewBanner_ShogatsuBonus >> " + PPManager.instance.GetInt("Campaign.CPDuringTheEvent",0));
        // Campaign.CPDuringTheEvent equal to 1 shows both the banner and the text; any other value
        // hides them.
        if (PPManager.instance.GetInt("Campaign.CPDuringTheEvent",0) == 1)
        {
            // On Android the banner is moved to a fixed local position before being shown.
            if (UnityEngine.Application.platform == RuntimePlatform.Android)
            {
                // 大きさが異なるのでずらさないとくけいになるん
                goShogatsuBonusBanner.transform.localPosition = new Vector3(-236.3f, -236.03f, 0f);

            }
            gowhiteday_ikusei_txt.SetActive(true); //育成解放
            goShogatsuBonusBanner.SetActive(true);
			ShogatsuBonus_NewIconEnable ();
		} else {
            gowhiteday_ikusei_txt.SetActive(false); //育成解放
            goShogatsuBonusBanner.SetActive(false);
		}
	}
	private void ShogatsuBonus_NewIconEnable(){
		// The new-icon badge on the banner shows only while the stored value equals 1.
		var isNewCj = (1 == PPManager.instance.GetInt ("Ntp.bIsGetWhiteDayAnd15kDLBonus", 0));
		goShogatsuBonusBanner.transform.Find ("button_present_count").gameObject.SetActive (isNewCj);
	}
	public void SetupShogatsuBonus(){
		int shogatsuId = PlayerPrefs.GetInt("Ntp.WhiteDayAnd15kDL");
		GC_Common_header.Setting_HeaderObj(2);
		GC_Common_header.ChangeHederPanelDepth (true);
		var go = NGUITools.AddChild(goMiddleObj, ShogatsuBonusPrefabsRef);
		var campaign = go.GetComponent<CampaignViewController>();
		campaign.SetBonus(shogatsuId);
		//閉じる時に行う処理を設定
		campaign.OnClose = (tokusenAwarded) => {
			GC_Common_header.Setting_HeaderObj(4);
			GC_Common_header.ChangeHederPanelDepth( false );
				// Checking the badge again after closing hides it once the stored value is no
				// longer 1.
				ShogatsuBonus_NewIconEnable();
		};
		//ヘッダーの表示を更新
		campaign.OnUpdateHeader = () => {
			Common_header_RefreshData ();
		};
    }
    public void SetupMeitei()
    {
        //どこでも作れます 今回はここに作る
        var go = NGUITools.AddChild(goUIRootObj, goMeiteiCm);
    }
}
