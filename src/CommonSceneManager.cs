/*
 * Scene base class that builds the shared popups on top of MainSceneManager: the paid shop,
 * ticket, mission, special-story help, settings, answers and speed-clear popups. It also keeps the
 * common header in step with them. Most popups are created under the UI root and report back
 * through a callback into a private handler here, which then calls a protected virtual Ver_ hook
 * so a subclass can add its own handling. State shared between calls is kept in fields: the open
 * shop object, the last ticket popup, the stage name to retry after a network error, and the
 * chapter whose speed-clear bonus is pending. Persistent progress is read through PPManager, and
 * the speed-clear rules are left to AppManager's EarlyClearManager.
 */
using UnityEngine;
using MyLib;
using System;

public class CommonSceneManager : MainSceneManager
{
	[SerializeField] protected Common_header			GC_Common_header;					// 共通ヘッダーUI
	        /// <summary>
	        /// Non-null exactly while the paid shop is open; CreatePaidShop returns early when it
	        /// is set, so only one shop exists at a time, and DestroyPopUp_PaidShop clears it
	        /// again.
	        /// </summary>
	        public GameObject goPopUp_PaidShop;		// 課金ショップUI
	/// <summary>
	/// Help popup object for the special story; filled by InstantiateObj through a ref and
	/// destroyed from specialStoryBtnEvent.
	/// </summary>
	protected GameObject goHelp_SpecialStory;
			/// <summary>
			/// Chapter whose speed-clear bonus would be skipped by opening the chosen stage (2, 4
			/// or 5), or 0 when none; set inside the time callback of CreateTicketPopUp and read
			/// later by SkipEarlyClearBonus.
			/// </summary>
			int SkipEarlyClearBonusChapter;
	
	/// <summary>
	/// Kept so the ticket popup can be refreshed when the shop closes and told to load the next
	/// stage after a date sync; cleared when the player answers 0 or 1.
	/// </summary>
	PopUp_Ticket mGC_PopUpTicket;
	/// <summary>
	/// Last visibility passed to Common_header_Enable, so Common_header_Default can restore it
	/// after Common_header_Frontt has forced the header visible.
	/// </summary>
	bool	headerEnable = true;

	#region NetworkError再読み込みパターン
	//内部最適化のためにメンバ変数にしてるが、挙動について考察する必要があるためひとかたまりにして配置する
	string RefreshCsvData = string.Empty;
	#endregion
	
	/// <summary>
	/// NGUIポップアップ生成
	/// </summary>
	/// <param name="mCreatePopupName">生成対象のPrefab名</param>
	/// <param name="mCreatePos">生成場所</param>
	/// <returns></returns>
	public T CreatePopup<T>(string mCreatePopupName,InstPos mCreatePos = InstPos.Middle) where T : class
	{
		// Loads the prefab "PopUpView/" plus the given name at the given position and returns its
		// component of type T. GetComponent returns null when the prefab lacks that component, and
		// no caller here checks for it.
		GameObject goPopup = null;
		// Input is blocked by RayBlock while the object is built and released before returning.
		RayBlock.instance.RayBlockActive(true);
		// ポップアップ
		string sTargetViewName = "PopUpView/" + mCreatePopupName;
		InstantiateObj(sTargetViewName,mCreatePos,ref goPopup);

		T script = goPopup.GetComponent<T>();
		
		goPopup = null;
		RayBlock.instance.RayBlockActive(false);
		
		return script;
	}
	
	/// <summary>
	/// ヘッダー無効処理
	/// </summary>
	/// <param name="mEnable"></param>
	public void Common_header_Enable(bool mEnable)
	{
		if(null != GC_Common_header)
		{
			// Stores the value before applying it, so later default and front calls know what
			// state to return to; without a header assigned nothing is stored at all.
			headerEnable = mEnable;
			GC_Common_header.DefaultHeaderEnable = mEnable;
			GC_Common_header.thisObjectEnable = mEnable;
		}
	}
	/// <summary>
	/// ヘッダーデフォルト処理
	/// </summary>
	public void Common_header_Default()
	{
		if(null != GC_Common_header)
		{
			// Restores the remembered visibility, but lowers the panel depth only while no popup
			// view is flagged in GlobalData, so a header raised for an open popup stays in front.
			GC_Common_header.thisObjectEnable = headerEnable;
			if(false == GlobalData.PopUpView)
			{
				GC_Common_header.ChangeHederPanelDepth(false);
			}
		}
	}
	/// <summary>
	/// ヘッダー前面処理
	/// </summary>
	public void Common_header_Frontt()
	{
		if(null != GC_Common_header)
		{
			// Shows the header regardless of headerEnable and raises its panel depth above popups;
			// Common_header_Default reverses this.
			GC_Common_header.thisObjectEnable = true;
			GC_Common_header.ChangeHederPanelDepth(true);
		}
	}
	/// <summary>
	/// ヘッダー情報更新
	/// </summary>
	public void Common_header_RefreshData()
	{
		if(null != GC_Common_header)
		{
			GC_Common_header.RefreshHeaderData();
		}
	}
	/// <summary>
	/// ヘッダーボタンのクリック可否
	/// </summary>
	/// <param name="mBlock"></param>
	public void Common_header_ButtonClickBlock(bool mBlock)
	{
		if(null != GC_Common_header)
		{
			GC_Common_header.ButtonClickBlock = mBlock;
		}
	}
	/// <summary>
	/// ヘッダータイプ設定
	/// </summary>
	/// <param name="mHeaderType"></param>
	public void Common_header_RefreshData(int mHeaderType = 0)
	{
		// Unlike the parameterless overload, this one changes the header layout type rather than
		// reloading its data.
		if(null != GC_Common_header)
		{
			GC_Common_header.Setting_HeaderObj(mHeaderType);
		}
	}

	/// <summary>
	/// 課金ショップオープン Func_Event/Ticket
	/// </summary>
	protected void CreatePaidShop_Ticket()
	{
		// These three wrappers open the shop on category 0, 1 and 2; category 2 is also the one
		// used for the special story.
		CreatePaidShop(0);
	}
	/// <summary>
	/// 課金ショップオープン Func_Event/Charm
	/// </summary>
	protected void CreatePaidShop_Coin()
	{
		CreatePaidShop(1);
	}
	/// <summary>
	/// 課金ショップオープン Func_Event/Special
	/// </summary>
	protected void CreatePaidShop_Special()
	{
		CreatePaidShop(2);
	}
	/// <summary>
	/// 課金ショップオープン
	/// </summary>
	/// <param name="miFastategory">開くカテゴリ</param>
	public void CreatePaidShop(int miFastategory)
	{
		// A second request while the shop is open is ignored.
		if(null != goPopUp_PaidShop)
		{
			return;
		}

		// オフライン時はポップアップだけ開いて終了
		if(NetworkReachability.NotReachable == Application.internetReachability)
		{
			// Offline, only the connection popup is shown; passing null gives it no retry action,
			// so the shop is not opened afterwards.
			ShowPopupCheckInternet(null);
			return;
		}

		RayBlock.instance.RayBlockActive(true);

		// The shop is added straight under the UI root rather than through CreatePopup, so the
		// field holds the GameObject that DestroyPopUp_PaidShop destroys later.
		goPopUp_PaidShop = NGUITools.AddChild(goUIRootObj,"PopUpView/PopUp_PaidShop");
		PopUp_PaidShop GC_PaidShop = goPopUp_PaidShop.GetComponent<PopUp_PaidShop>();
		
		// The callback is wired before SetupShopView, so events raised while the view is set up
		// already reach PopUp_PaidShopEvent.
		GC_PaidShop.EventCallback = PopUp_PaidShopEvent;
		GC_PaidShop.SetupShopView(miFastategory);

		Common_header_Frontt();//ヘッダー前面処理
		// GC_Common_header is used directly here without the null check the header wrappers make.
		GC_Common_header.Setting_HeaderObj(3);//ヘッダータイプ設定

		// Subclasses get true here on open and false after the shop is destroyed on Close.
		Ver_CreatePaidShop(true);
		RayBlock.instance.RayBlockActive(false);
	}
	/// <summary>
	/// バージョン別課金ショップ表示前処理
	/// </summary>
	/// <param name="OpenFlg">開いているか</param>
	protected virtual void Ver_CreatePaidShop(bool OpenFlg)
	{
		/* バージョン別処理 */
	}

	/// <summary>
	/// イベントコールバック用
	/// </summary>
	/// <param name="miEventNo"></param>
	protected virtual void PopUp_PaidShopEventCallback(ShopEventEnum miEventNo)
	{
		/* バージョン別イベント処理 */
	}

	/// <summary>
	/// 課金ショップイベント
	/// </summary>
	/// <param name="miEventNo"></param>
	private void PopUp_PaidShopEvent(ShopEventEnum miEventNo)
	{
		// The subclass hook runs before the switch, so on Close it still sees the shop object
		// before it is destroyed.
		PopUp_PaidShopEventCallback(miEventNo);// バージョン別処理

		switch (miEventNo)
		{
			case ShopEventEnum.Close:// 閉じるボタン押下
			{
				// The shop is destroyed first and the subclass is told it closed afterwards.
				DestroyPopUp_PaidShop();
				Ver_CreatePaidShop(false);// バージョン別処理
				break;
			}
			case ShopEventEnum.RefreshHeader:// ヘッダー部更新
			{
				// Header totals are reloaded after a purchase, then the subclass may refresh its
				// own views.
				Common_header_RefreshData();
				Ver_PaidShopRefreshEvent();// バージョン別処理
				break;
			}
			case ShopEventEnum.SpecialStoryAbout:// 特別な新章ってなあに？
			{
				AboutSpesialStory(true);
				break;
			}
		}
	}
	/// <summary>
	/// バージョン別課金ショップ更新イベント
	/// </summary>
	protected virtual void Ver_PaidShopRefreshEvent()
	{
		/* バージョン別課金ショップ更新イベント */
	}


	/// <summary>
	/// 課金ショップを閉じる処理
	/// </summary>
	private void DestroyPopUp_PaidShop()
	{
		// Header state is restored before the object goes away, returning it to the depth and
		// height used before the shop raised it.
		if(null != goPopUp_PaidShop)
		{
			Common_header_Default();//ヘッダーデフォルト処理
			GC_Common_header.AutoHeadeSetting();//高さデフォルト処理
			
			// An open ticket popup is told the shop closed before destruction, so it can reflect
			// any tickets just bought.
			RefreshTicketPopup();
			Destroy(goPopUp_PaidShop);
			// Clearing the field lets CreatePaidShop open the shop again.
			goPopUp_PaidShop = null;
		}
	}
	
	/// <summary>
	/// 「特別な新章ってなあに？」ボタン処理
	/// </summary>
	/// <param name="bThroughShopFlg">ショップを経由するか</param>
	protected void AboutSpesialStory(bool bThroughShopFlg)
	{
		// Input is blocked while the help view is instantiated and wired, then released.
		RayBlock.instance.RayBlockActive(true);
		AudioManager.instance._Play("button");
		
		InstantiateObj("SpecialStory/Help_SpecialStory",InstPos.Middle,ref goHelp_SpecialStory);
		Help_SpecialStoryCtrl script = goHelp_SpecialStory.GetComponent<Help_SpecialStoryCtrl>();
		// The flag passed in is given to ShopButtonHide; the shop path passes true.
		script.ShopButtonHide(bThroughShopFlg);
		script.AddEventCallback(specialStoryBtnEvent);

		RayBlock.instance.RayBlockActive(false);
	}
	/// <summary>
	/// 特殊な新章説明ボタン処理
	/// </summary>
	/// <param name="iFlg">ID：0＝閉じる、1＝特別な新章ショップ、2＝特別な新章</param>
	private void specialStoryBtnEvent(int iFlg)
	{
		// 0 closes the help; 1 opens the shop on category 2 and then closes the help; 2 starts
		// side story "SS3" and leaves the help object in place.
		switch(iFlg)
		{
		case 0:
			MyLib.MyMethod.setDestroyObj(goHelp_SpecialStory);
			break;
		case 1:
			CreatePaidShop(2);// 課金ショップ（特殊な新章）
			MyLib.MyMethod.setDestroyObj(goHelp_SpecialStory);
			break;
		case 2:
			SideStory_Start("SS3",true);
			break;
		default:
			break;
		}

		// The subclass hook runs after the base handling for every value, including ones the
		// switch ignores.
		Ver_specialStoryBtnEvent(iFlg);
	}
	/// <summary>
	/// バージョン別特別な新章説明イベント
	/// </summary>
	protected virtual void Ver_specialStoryBtnEvent(int iFlg)
	{
		/* バージョン別特別な新章説明イベント */
	}

	/// <summary>
	/// サイドストーリー開始
	/// </summary>
	/// <param name="mLoadCsv">a csvFileName</param>
	protected void SideStory_Start(string mLoadCsv, bool mTryReadingFlg = false)
	{
		// Stage data is prepared before the chapter title scene is requested with a 0.5 delay, so
		// the new scene finds the side story already set.
		StageDataManager.instance.SideStory_StartSetting(mLoadCsv, mTryReadingFlg);
		SceneLoadManager.Instance.LoadScene_ChapterTitle(0.5f);
	}


	/// <summary>
	/// 通信のリトライに対応
	/// </summary>
	void CreateTicketPopUp_Refresh() { CreateTicketPopUp(RefreshCsvData); }
	/// <summary>
	/// チケットポップアップ
	/// </summary>
	/// <param name="mCsvName">行ってみたいステージのCSV名</param>
	protected void CreateTicketPopUp(string mCsvName)
	{
		// Remembered first so CreateTicketPopUp_Refresh can repeat the same request if the time
		// fetch fails; it is cleared again once the time arrives.
		RefreshCsvData = mCsvName;	// 通信エラー対応

		// Mission stages bypass the time check and the ticket flow entirely.
		if(StageDataManager.instance.MissionChallenge( mCsvName ))
		{
			Debug.Log("CreatePopUp_PopUp_Mission >> " + mCsvName);

			CreatePopUp_PopUp_Mission( mCsvName, false );
			return;
		}
		
		// TapNG is called before the asynchronous time request and TapOK on each path out of the
		// callback, including the early return after the speed-clear popup.
		TapNG();
		HotelTimeManager.instance.GetNow(TimeCheck =>
	    {
			if(TimeCheck.HasValue)
			{
				// The pending chapter is reset and then set by the first matching check. Each
				// check passes false for mDataUpdate, so nothing is written yet; it only asks
				// whether opening that first stage of the next chapter would cut short a running
				// challenge.
				RefreshCsvData = string.Empty;

				// 念のためリセットしておく
				SkipEarlyClearBonusChapter = 0;


				// 「3_0」を開いてもチャプター2は進んだことにはならない！
				if( AppManager.instance.GC_EarlyClearManager.SkipEarlyClearBonus(mCsvName, 2, "3_0", false) )
				{
					// Example: choosing "3_0" while chapter 2's challenge is still running within
					// its limit sets 2 here, and the ticket popup is postponed until the player
					// answers the warning.
					SkipEarlyClearBonusChapter = 2;
				}
				// 「5_0」を開いてもチャプター4は進んだことにはならない！
				else if( AppManager.instance.GC_EarlyClearManager.SkipEarlyClearBonus(mCsvName, 4, "5_0", false) )
				{
					SkipEarlyClearBonusChapter = 4;
				}
				// 「6_0」を開いてもチャプター5は進んだことにはならない！
				else if( AppManager.instance.GC_EarlyClearManager.SkipEarlyClearBonus(mCsvName, 5, "6_0", false) )
				{
					SkipEarlyClearBonusChapter = 5;
				}


				// チャレンジスタートしてて報酬獲得の条件を満たしていたら
				if( 0 != SkipEarlyClearBonusChapter )
				{
					// 特定のステージクリア時に報酬を管理する変数を更新しているか確認して処理をスキップする
					PopUp_EarlyClearMini mGC_EarlyClearManager = CreatePopup<PopUp_EarlyClearMini>("PopUp_EarlyClearMini");
					// View mode 1 is the warning form; its answer comes back through
					// SkipEarlyClearBonus, which still knows the chapter through the field.
					mGC_EarlyClearManager.ViewDialog(1, SkipEarlyClearBonusChapter);
					mGC_EarlyClearManager.AddEventCallback(SkipEarlyClearBonus);
					mGC_EarlyClearManager = null;
					TapOK();
					return;
				}
				

				Debug.Log("CreatePopUp_PopUp_Ticket >> " + mCsvName);
				CreatePopUp_PopUp_Ticket(mCsvName);
			}
			else
			{
				// When no time could be read, the connection popup retries the whole request with
				// the remembered stage name.
				ShowPopupCheckInternet(CreateTicketPopUp_Refresh);
			}
			TapOK();
	    } );
	}

	/// <summary>
	/// 通常の処理はスキップして特別な処理に進むか
	/// </summary>
	/// <param name="flg"></param>
	private void SkipEarlyClearBonus(bool flg)
	{
		if( flg )
		{
			// On acceptance the ticket popup opens for the first stage of the chapter after the
			// pending one, so 2, 4 and 5 map to "3_0", "5_0" and "6_0"; any other value opens
			// nothing.
			switch( SkipEarlyClearBonusChapter )
			{
			case (2):
				{
					CreatePopUp_PopUp_Ticket("3_0");	// 対象チャプター2
				}break;

			case (4):
				{
					CreatePopUp_PopUp_Ticket("5_0");	// 対象チャプター4
				}break;

			case (5):
				{
					CreatePopUp_PopUp_Ticket("6_0");	// 対象チャプター5
				}break;
			}
		}
		else
		{
			// ゲームシーンからの場合はステージセレクトに移動
			if(SceneLoadManager.Instance.GetActiveSceneName.CompareTo("LoadForGame") == 0)
			{
				// On refusal the player is sent to stage select, but only from the "LoadForGame"
				// scene; elsewhere the warning simply closes.
				SceneLoadManager.Instance.LoadScene_StageSelect(0.5f);
            }
		}
	}

	/// <summary>
	/// チケットポップアップ
	/// </summary>
	/// <param name="mCsvName">行ってみたいステージのCSV名</param>
	protected void CreatePopUp_PopUp_Ticket(string mCsvName)
	{
		// The reference is stored before the callback is attached, so TicketButtonEvent and
		// RefreshTicketPopup can reach the same popup.
		mGC_PopUpTicket = CreatePopup<PopUp_Ticket>("PopUp_Ticket");
		mGC_PopUpTicket.ViewDialog(mCsvName);
		mGC_PopUpTicket.AddEventCallback(TicketButtonEvent);
	}
	/// <summary>
	/// チケットポップアップイベント
	/// </summary>
	/// <param name="EventNo"></param>
	private void TicketButtonEvent(int EventNo)
	{
		switch (EventNo)
		{
			// 0 and 1 drop the reference; 1 also returns to the home scene when shown during the
			// game scene.
			case 0:{mGC_PopUpTicket = null;break;}//いいえ
			case 1:
			{
				mGC_PopUpTicket = null;
				bool nowGameFlg = (0 == SceneLoadManager.Instance.GetActiveSceneName.CompareTo("LoadForGame"));
				if(nowGameFlg)
				{
					// HOMEに移動
					SceneLoadManager.Instance.LoadScene_Home(0.5f);
				}
				
				break;
			}
			// The reference is kept while the shop is open, so closing the shop can refresh this
			// popup.
			case 2:{CreatePaidShop(0);break;}//ショップング
			// 9 re-syncs the date and, on success, lets the popup load the next stage.
			case 9:{CheckDayAndTime_Ticket();break;}//再読み込み
		}
	}
	/// <summary>
	/// NTPに日時をリクエスト、日付変更ダイアログ
	/// </summary>
	public void CheckDayAndTime_Ticket()
	{
		// オフライン時はポップアップだけ開いて終了
		if(NetworkReachability.NotReachable == Application.internetReachability)
		{
			// Offline, the connection popup retries this same check.
			ShowPopupCheckInternet(CheckDayAndTime_Ticket);
			return;
		}
		// No new sync starts while a connection or confirm popup is open, so repeated taps do not
		// stack dialogs.
		if(null != goPopUp_InternetConfirm || null != goPopUp_Confirm)
		{
			return;
		}
		// The date is requested from the time manager, and NTPDataComplete_Ticket runs when it
		// answers.
		HotelTimeManager.instance.SyncDate( this.NTPDataComplete_Ticket );
	}
	/// <summary>
	/// 現在日時取得完了後の処理（チケット用）
	/// </summary>    
	public void NTPDataComplete_Ticket()
	{
		// If OpenChangeDayDialog reports true, the stored ticket popup moves to the next stage and
		// no dialog is shown.
		if(OpenChangeDayDialog())
		{
			mGC_PopUpTicket.LoadNextStage();
			return;
		}
		// With the date fetched but no day change ready, the change-day dialog is built instead;
		// with no date at all, the connection popup retries this method.
		if(true == HotelTimeManager.instance.GetDataComplete)
		{
			Instantiate_ChangeDayDialog();
			return;
		}
		ShowPopupCheckInternet(NTPDataComplete_Ticket);
	}
	
	/// <summary>
	/// チケットポップアップの更新処理
	/// ショップが閉じられた際の更新処理
	/// </summary>
	void RefreshTicketPopup()
	{
		// Does nothing when no ticket popup is currently tracked.
		if(null != mGC_PopUpTicket)
		{
			mGC_PopUpTicket.RefreshTicketPopupSetting_ShopClose();
		}
	}

	
	/// <summary>
	/// ミッションステージか判断後、ミッションポップアップ生成に入る
	/// </summary>
	/// <param name="mStageCsv">ミッションステージか判定したいステージCSV名</param>
	/// <param name="mMissionComp">ミッションクリア状態か</param>
	protected virtual void CreatePopUp_PopUp_Mission(string mStageCsv, bool mMissionComp)
	{
		// The popup is given the stage name and the completion flag; callers here pass false.
		PopUp_Mission GC_Popup = CreatePopup<PopUp_Mission>("PopUp_Mission");
		GC_Popup.ViewDialog( mStageCsv, mMissionComp );
		GC_Popup = null;
	}


	/// <summary>
	///　共有お願いしますポップアップ生成
	/// </summary>
	/// <param name="mTargetChapterNo">現在のチャプター（プレイヤーが想定しているチャプター）</param>
	/// <returns>共有ポップアップを開いたか</returns>
	protected bool Check_StageCompSNSshare( int mTargetChapterNo )
	{
		// The stored string holds one character per chapter, read at chapter number minus one, so
		// chapter 3 reads index 2.
		string sStageCompSNSshare = PPManager.instance.GetString("Common.StageCompSNSshare", string.Empty);
		int iIdx = (mTargetChapterNo - 1);

		// すでに共有しているかどうかの判定（共有済みならポップアップは開かない）
		if( 0 == sStageCompSNSshare[iIdx].CompareTo('0') || 0 == sStageCompSNSshare[iIdx].CompareTo('1') )
		{
			// The popup opens only when that character is '0' or '1', and true tells the caller it
			// was shown.
			CreatePopUp_StageCompSNSshare( mTargetChapterNo );
			return true;
		}
		return false;
	}
	/// <summary>
	/// 共有お願いしますポップアップ生成
	/// </summary>
	/// <param name="mTargetChapterNo"></param>
	protected virtual void CreatePopUp_StageCompSNSshare( int mTargetChapterNo )
	{
		PopUp_StageCompSNSshare GC_Popup = CreatePopup<PopUp_StageCompSNSshare>("PopUp_StageCompSNSshare");
		GC_Popup.ViewDialog( mTargetChapterNo );
		GC_Popup = null;
	}


	/// <summary>
	/// 　早解きミニポップアップ終了チェック
	/// </summary>
	/// <param name="mTargetChapterNo">現在のチャプター（プレイヤーが想定しているチャプター）</param>
	/// <returns>成否</returns>
	protected bool Check_EarlyClearFinish( int mTargetChapterNo )
	{
		// Checking with GameEndView also clears the stored end-of-challenge chapter, so this popup
		// opens at most once per recorded clear.
		if( AppManager.instance.GC_EarlyClearManager.ChallengeFinish_EarlyClearGameEndView(mTargetChapterNo) )
		{
			CreatePopUp_EarlyClearMini( mTargetChapterNo );
			return true;
		}
		return false;
	}
	/// <summary>
	/// 早解きミニポップアップ生成
	/// </summary>
	/// <param name="mTargetChapterNo"></param>
	protected virtual void CreatePopUp_EarlyClearMini( int mTargetChapterNo )
	{
		// View mode 0 is the result form, unlike the warning form with mode 1 used from the ticket
		// flow.
		PopUp_EarlyClearMini GC_Popup = CreatePopup<PopUp_EarlyClearMini>("PopUp_EarlyClearMini");
		GC_Popup.ViewDialog( 0, mTargetChapterNo );
		GC_Popup = null;
	}


	/// <summary>
	/// 設定をタップした時の処理（設定ポップアップ）
	/// </summary>
	protected void click_Btn_PopUpSetting()
	{
		// ボタンタップ
		AudioManager.instance._Play("button");
		// 設定ポップアップ
		CreatePopUp_Setting();
	}
	/// <summary>
	/// 設定ポップアップ生成
	/// </summary>
	protected void CreatePopUp_Setting()
	{
		// Built directly under the UI root rather than through CreatePopup.
		GameObject goPopupSetting = NGUITools.AddChild(goUIRootObj, "PopUpView/PopUp_Setting");				// 設定
		Popup_Setting setting = goPopupSetting.GetComponent<Popup_Setting>();
		// The close callback reports 0 after a reset, which returns to the title scene; 1 does
		// nothing.
		setting.CloseCallback = this.PopUpSettingEvent;
		setting.ShowPopup();
	}
	/// <summary>
	/// 設定ポップアップアイベント
	/// </summary>
	/// <param name="EventNo"></param>
	void PopUpSettingEvent(int EventNo)
	{
		switch (EventNo)
		{
			case 0: {SceneLoadManager.Instance.LoadScene_Title(0.5f);break;}	// リセットしたのでタイトルへ移動
			case 1: {break;}
		}
	}
	
	/// <summary>
	/// 回答ポップアップ生成（ポップアップの分岐処理）
	/// </summary>
	protected void CreatePopUp_Answer()
	{
		// ゲームシーンではない
		if("Game" != SceneLoadManager.Instance.GetActiveSceneName)
		{
			// ステージセレクト（デバッグメニューからステージを進める）
			GameObject testView = NGUITools.AddChild( goUIRootObj, "PopUpView/PopUp_PleaseDeleteWhenRelease" );
			// Outside the "Game" scene an intermediate popup is shown first; its CallBack destroys
			// it and only then opens the answers list, while CloseCallBack just destroys it.
			PopUp_PleaseDeleteWhenRelease script = testView.GetComponent<PopUp_PleaseDeleteWhenRelease>();
            script.CallBack = (str) => 
            {
                NGUITools.Destroy(testView);
				GameObject AnswerView = NGUITools.AddChild(goUIRootObj,"PopUpView/PopUp_Answers");
				PopUp_Answers GC_PopUp_Answers = AnswerView.GetComponent<PopUp_Answers>();
				GC_PopUp_Answers.ShowPopup(StageDataManager.instance.AnswerDict);
			};
            script.CloseCallBack = () => 
			{
				NGUITools.Destroy(testView);
			};
		}
		else
		{
			// ゲーム画面
			string sPlayingCsvName = PPManager.instance.GetString("Playing.CsvName",string.Empty);
			// In the game scene the answers list opens at once with the same answer data.
			GameObject AnswerView = NGUITools.AddChild(goUIRootObj,"PopUpView/PopUp_Answers");
			PopUp_Answers GC_PopUp_Answers = AnswerView.GetComponent<PopUp_Answers>();
			GC_PopUp_Answers.ShowPopup(StageDataManager.instance.AnswerDict);
		}
	}

	/// <summary>
	/// （デバッグメニュー）ステージから直接ステージセレクト移行
	/// </summary>
	protected void CreateDebugPopUp_StageSelect()
	{
	}

	/// <summary>
	/// （デバッグメニュー）デバッグメニュー
	/// </summary>
	protected void CreateDebugPopUp_DebugMenu()
	{
	}
}
