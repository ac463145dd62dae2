/*
 * Runs the title screen: it starts the title audio and a delayed random voice, then, if the device
 * is online, adjusts the stored ticket and gacha state and makes the loading view's LoadMyPage
 * callback call LoadMyPage. Players who have not finished the stage-1 tutorial pass a server time
 * check into LoadGameScene, which picks the OP, chapter title or game scene; the rest go to the
 * home scene.
 */
using UnityEngine;
using System;

//--------------------------------------------
//■ TOP画面のスクリプト
//--------------------------------------------
public class SM_Title : CommonSceneManager
{
	//Common系
	GameObject mPrivacyPolicy;

    public GameLoading mLoadingView;

    public bool bTestPeriod;

    void Start()
    {
		AudioManager.instance.Set_PlayVoiceChangeVolume(false, 0.5f);
		AudioManager.instance._PlayBGM("title", "no", 0.5f);

		Invoke("Invoke_TitleCall_RandomVoice", 0.8f);

		// When offline, it returns early, so the ticket and gacha checks and the loading callback
		// are skipped on this pass.
		if (Application.internetReachability == NetworkReachability.NotReachable) {
			CheckInternet ();
			return;
		}
		
		// チケット/ガチャ 取り返し対応
		CheckTicket ();
		CheckGacha ();
		
        mLoadingView.Callback = (type) =>
        {
            switch(type)
            {
            case AssetBundleCallback.LoadMyPage:
                LoadMyPage();
                break;
			// ShowErrorInternet only logs, and any other callback type is ignored.
			case AssetBundleCallback.ShowErrorInternet:
				Debug.Log("--- ShowErrorInternet ---");
				break;
            }
        };
    }

    private void btn_DownloadCheckDialog_click()
    {
        // Reachability is checked again here, so an offline tap brings up the connection popup
        // instead of starting a load.
        if (Application.internetReachability == NetworkReachability.NotReachable) {
            CheckInternet ();
            return;
        }
        mLoadingView.StartLoading();
    }
    
	void CheckInternet ()
	{
		ShowPopupCheckInternet (RefreshSceneTitle);
	}
	void CheckTestPeriod ()
	{
		ShowPopupCheckTestPeriod (RefreshSceneTitle);
	}
	void RefreshSceneTitle ()
	{
		TapNG ();
		Call_MoveSceneTitle ();
	}

    private void ShowRestartApp ()
    {
        PopUp_Text mPopupText = NGUITools.AddChild(goMiddleObj, "PopUpView/PopUp_Text").GetComponent<PopUp_Text>();
        mPopupText.SetPanelDepth(100);
        mPopupText.ActiveButton(PopUp_Text.ButtonType.Button_Close, () => Application.Quit()); 
        mPopupText.ShowPopup("錯誤", "與伺服器連線失敗。請重新啟動程式，再次嘗試連接。");
    }
    
    public void LoadMyPage()
    {
        // A stored 0, or a missing key, which defaults to 0, marks the tutorial as unfinished;
        // those players need a server time reply before a scene loads.
        if (PPManager.instance.GetInt("TutorialEnd.Stage1", 0) == 0)
        {
            HotelTimeManager.instance.GetNow(TimeCheck =>
            {
                if (TimeCheck != null)
                {
					LoadGameScene ();
                }
                else
                {
                    // A null reply shows the popup with this same method as its retry, so the
                    // check repeats.
                    ShowPopupCheckInternet(LoadMyPage);
                }
            }, false);
            return;
        }
        
        AudioManager.instance._Play("button");
		SingletonMB<SceneLoadManager>.Instance.LoadScene_Home (0.5f);
    }

	// ゲーム開始
	// ガチャ済みor未ガチャののステージなら、OPイベントを実行.
	// 未ガチャの場合は、スタート時にガチャを誘導する演出が入る.
	void LoadGameScene ()
	{
		AudioManager.instance._SetData_SE ("start", 1.0f, false, false);

		// The current stage name comes first, and an empty one falls back to the next stage's
		// name.
		string strPlayCsvName = PPManager.instance.GetString("Playing.CsvName", string.Empty);
		if(string.IsNullOrEmpty(strPlayCsvName))
		{
			strPlayCsvName = PPManager.instance.GetString("Playing.NextCsvName", string.Empty);
		}
		
		// Once stage 1_5 is cleared, the tutorial flag is saved and popup code Title-0001 is shown
		// instead of any scene load.
		if (StageDataManager.instance.GetTagetStageClearFlg ("1_5")) 
		{
			// チュートリアル終了フラグをON
			PPManager.instance.SetInt ("TutorialEnd.Stage1", 1, true);

			PopUp_ERROR popup_error = this.CreatePopup<PopUp_ERROR>("PopUp_ERROR", InstPos.Middle);
			popup_error.ViewDialog("Title-0001");
		}
		

		else 
		{
			AudioManager.instance._Play ("start");

			StageDataManager.instance.MainStory_StartSetting (strPlayCsvName, 0);

			// This is the delay for each load below; for example, the OP scene loads 2.6 seconds
			// after the start sound.
			float f = 2.6f;

			// With a start event, the first stage opens with OP and the others with the chapter
			// title; without one, the game scene loads directly.
			if (StageDataManager.instance.Get_StageStartEvent) {
				if (StageDataManager.instance.FirstStageCheck (strPlayCsvName)) {
					SingletonMB<SceneLoadManager>.Instance.LoadScene_OP (f);
				} else {
					SingletonMB<SceneLoadManager>.Instance.LoadScene_ChapterTitle (f);
				}
			} else {
				SingletonMB<SceneLoadManager>.Instance.LoadScene_Game (f);
			}

		}
	}

	// プライバシーポリシー
    private void Btn_PrivacyPolicy_Clicked()
    {
		AudioManager.instance._Play("button");
		SocialManager.Instance.OpenURL_PrivacyPolicy ();
    }
	// お問い合わせ
	private void btn_inquiry_click()
	{	
		AudioManager.instance._Play("button");
		GameObject mPopup_Inquiry = null;
		InstantiateObj("PopUpView/Popup_Inquiry", InstPos.UIRoot, ref mPopup_Inquiry);
		UIEventListener.Get(mPopup_Inquiry.FindChild("PopUpBase/Button/Btn_Close")).onClick = (sender) =>
		{
			NGUITools.Destroy(mPopup_Inquiry);
			AudioManager.instance._Play("cancel");
		};
	}
	// アセットバンドル：キャッシュデータクリア
	private void Run_AssetBundleALLCleanCache()
	{
		AbdlManager.Instance.AssetBundleALLCleanCache ();

		PopUp_Text mPopupText = NGUITools.AddChild(goMiddleObj, "PopUpView/PopUp_Text").GetComponent<PopUp_Text>();
		mPopupText.SetPanelDepth(100);
        // After the cache clear, the only action offered quits the app.
        mPopupText.ActiveButton(PopUp_Text.ButtonType.Button_Yes, () => { Application.Quit(); }); 
		mPopupText.SetButtonPostion(PopUp_Text.ButtonType.Button_Yes, Vector3.zero);
		mPopupText.ShowPopup("キャッシュクリア完了", "アプリを終了します。\n\nアプリを再起動して頂き、追加データの\nダウンロードをお試しください。");
	}

	// ガチャ取り返し
	void CheckGacha()
	{
		// The stored int is cast straight to the enum, and only the two ad-watching states are
		// rewritten.
		GlobalData.GachaStatus GachaStatusLog = (GlobalData.GachaStatus)PPManager.instance.GetInt ("Gacha.Status", 0);
		if (GachaStatusLog == GlobalData.GachaStatus.FirstTimeWatchAds) 
		{
			// ０回目の広告視聴に戻す
			PPManager.instance.SetInt ("Gacha.Status", 2, true);
		} 
		else if(GachaStatusLog == GlobalData.GachaStatus.SecondTimeWatchAds)
		{
			// １回目の広告視聴に戻す
			PPManager.instance.SetInt ("Gacha.Status", 12, true);
		}
	}
	//--------------------------------
	//＜ ボイスを鳴らす処理
	void Invoke_TitleCall_RandomVoice ()
	{
		string[] mVoices = new string[] 
		{
			"neko_s_01",
			"shihai_s_01",
			"ruri_s_01",
			"osoto_s_01",
			"menou_s_01",
			"kiriko_s_01",
			"atori_s_01",
		};
		
		// The int overload of Random.Range excludes the maximum, so n runs from 0 to 6 and covers
		// all seven voices.
		int n = UnityEngine.Random.Range (0, mVoices.Length);
		
		AudioManager.instance._PlayVoice(mVoices[n],0.1f);
    }
}
