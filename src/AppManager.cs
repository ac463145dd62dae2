/*
 * Sets up and holds the app-wide saved state. A single instance survives scene loads and is
 * reached through the static instance property. On Start it fills any missing saved keys with
 * defaults and migrates balances once for analytics. It then pushes stored volumes into
 * AudioManager, sets up stage data, loads the still-image index table and sends one Adjust event.
 * Chapter clears, gallery unlocks and the special-story check read strings of digit characters,
 * where '2' marks a complete state. Still unlocks are buffered in memory by SetStillData and
 * written only by SaveStillData, while profile unlocks are written at once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using MyLib;

/// <summary>
/// 全座標のAppManager
/// </summary>
public class AppManager : ExtendedMonoBehaviour
{
	/// <summary>
	/// AppManager設定中
	/// </summary>
	static AppManager AppManagerInstance = null;

	/// <summary>
	/// AppManagerのインスタンス.見難かったのでPropatyにしました
	/// </summary>
	public static AppManager instance {
		get {
			return AppManagerInstance;
		}
	}
	/// <summary>
	/// アプリ全体でのゲームモード
	/// </summary>
	private enumGameMode appgamemode;
	public enumGameMode AppGameMode {
		get {
			return appgamemode;
		}
		set {
			appgamemode = value;
		}
	}


	/// <summary>
	/// TicketManagerメモリ
	/// </summary>
	public TicketManager GC_TicketManager;
	
	/// <summary>
	/// CoinManagerメモリ
	/// </summary>
	public CoinManager GC_CoinManager;

	/// <summary>
	/// ExpManagerメモリ
	/// </summary>
	public ExpManager GC_ExpManager;
	
	/// <summary>
	/// EarlyClearManagerメモリ
	/// </summary>
	public EarlyClearManager GC_EarlyClearManager;



	/// <summary>
	/// インスタンス化パターンSingltonを利用する。
	/// </summary>
	void Awake(){
		
		// A second copy created by a later scene load finds the static already set and destroys
		// its own GameObject. Only the first AppManager persists, and the static never changes
		// after that.
		if( AppManagerInstance != null ) {
			Destroy( this.gameObject );
		}else{
			DontDestroyOnLoad( this.gameObject );
			AppManagerInstance = this;
		}
	}
	

	/// <summary>
	/// 最初に呼ばれる関数
	/// </summary>
	void Start() {
		
		// Turns off Unity's default logger for the rest of the session, so the Debug.Log calls in
		// these managers print nothing after this point.
		Debug.unityLogger.logEnabled = false;
		
		//PlayerPrefまわり
		InitPlayerPrefs();
		// InitPlayerPrefs runs before the volume reads below, so the stored volumes already exist
		// and the 0 fallbacks apply only if a key is still missing. It also calls
		// GC_TicketManager, GC_CoinManager and GC_ExpManager, which must be assigned before Start.
		UpDatePlayerPrefs();

		// アナリティクス用週データ初期化
		InitAnalyticsQtyData();

		// AudioManagerの初期化
		AudioManager.instance.Max_BGM_Volme = PPManager.instance.GetFloat( "Setting.BGMVolume", 0.0f );
		AudioManager.instance.Max_SE_Volme = PPManager.instance.GetFloat( "Setting.SEVolume", 0.0f );
		AudioManager.instance.Max_VOICE_Volme = PPManager.instance.GetFloat( "Setting.VOICEVolume", 0.0f );

		InitCommonAudioData();

		InitStageDataManager();

		// Fills the still-name index once. SetStillData depends on it, so still unlocks are
		// dropped until this has run.
		LoadStillPrefsIndex();
		
		//Adjust --- Start
		com.adjust.sdk.AdjustEvent
			adjustEvent = new com.adjust.sdk.AdjustEvent("YOUR_ADJUST_EVENT_TOKEN");
		// Sends one Adjust event on every launch, after all local setup has finished.
		com.adjust.sdk.Adjust.trackEvent(adjustEvent);

		//Adjust --- End
	}

	public void InitStageDataManager(){
		// Expects a StageDataManager component on the same GameObject as this manager.
		transform.GetComponent<StageDataManager>().InitStageDataManager();
	}

	// アプリ全体で使用するAudioDataを設定.
	private void InitCommonAudioData(){
		AudioManager.instance._SetData_SE("button", 1f, false, true);
		AudioManager.instance._SetData_SE("cancel", 1f, false, true);
	}

	/// <summary>
	/// PlayerPrefの初期化とPlayerPrefのキーのそんざいチェック等
	/// </summary>
	public void InitPlayerPrefs(){
		// 最初の実行時、次に読むCSV名が無ければ設定する
		if (!PPManager.instance.HasKey("Playing.NextCsvName")) {
			// Each key below is written only when absent, so rerunning this never overwrites saved
			// progress or settings. "1_0" is the first scenario read on a fresh install.
			PPManager.instance.SetString("Playing.NextCsvName", "1_0");
		}

		// 不存在の場合音量関するを初期化
		if (!PPManager.instance.HasKey("Setting.BGMVolume")) {
			PPManager.instance.SetFloat("Setting.BGMVolume", 1f);
		}

		if (!PPManager.instance.HasKey("Setting.SEVolume")) {
			PPManager.instance.SetFloat("Setting.SEVolume", 1f);
		}
		
		if (!PPManager.instance.HasKey("Setting.VOICEVolume")) {
			PPManager.instance.SetFloat("Setting.VOICEVolume", 1f);
		}

		// 振動モード
		if (!PPManager.instance.HasKey("Setting.VibeMode")) {
			PPManager.instance.SetInt("Setting.VibeMode", 1);
		}

		// アド再生モード
		if (!PPManager.instance.HasKey("Setting.AdsCMPlayMode")) {
			PPManager.instance.SetInt("Setting.AdsCMPlayMode", 1);
		}
		
		// クエスト関わり
		if (!PPManager.instance.HasKey("Common.PresentMission")) {
			// String arrays are created with one "0" entry per slot, and the slot count fixes
			// which indices later reads and writes can use.
			PPManager.instance.InitStringArray("Common.PresentMission", "0", PPKey.MAX_DATA_PresentMission);
		}

		// レビュー誘導関わり
		if (!PPManager.instance.HasKey("Common.Review")) {
			PPManager.instance.SetInt("Common.Review", 0);
		}
		
		// エンドクレジット
		if (!PPManager.instance.HasKey("Common.EndCredits")) {
			PPManager.instance.SetInt("Common.EndCredits", 0);
		}
		
		// ほかの報酬処理
		if( !PPManager.instance.HasKey("Ntp.bIsGetLoginBonus") ){
			PPManager.instance.SetInt("Ntp.bIsGetLoginBonus", 0);
		}
		if( !PPManager.instance.HasKey("Ntp.bIsGetAdsLoginBonus") ){
			PPManager.instance.SetInt("Ntp.bIsGetAdsLoginBonus", 0);
		}
		if( !PPManager.instance.HasKey("Ntp.bIsGetFirstPresentBox") ){
			// Unlike the other reward flags, this one starts at 1 on a fresh install.
			PPManager.instance.SetInt("Ntp.bIsGetFirstPresentBox", 1);
		}
		
		// ステージEarlyClear判定
		if( !PPManager.instance.HasKey("EarlyClearing.ChapterComp") ){
			// Eight slots, one per chapter, matching the eight chapters set up in
			// InitPlayerPrefs_Stage.
			PPManager.instance.InitStringArray("EarlyClearing.ChapterComp", "0", 8);
		}
		if( !PPManager.instance.HasKey("EarlyClearing.CompChapterGameEnd") ){
			PPManager.instance.SetInt("EarlyClearing.CompChapterGameEnd", 0);
		}
		if( !PPManager.instance.HasKey("EarlyClearing.TimeLimit") ){
			PPManager.instance.SetString("EarlyClearing.TimeLimit", string.Empty);
		}

		// SNSShare用
		if( !PPManager.instance.HasKey("Common.StageCompSNSshare") ){
			PPManager.instance.InitStringArray("Common.StageCompSNSshare", "0", 8);
		}
		
		// タイトルマークアニメーション
		if (!PPManager.instance.HasKey("Title.Animation")) {
			PPManager.instance.InitStringArray("Title.Animation", "0", 9);
		}

		// チュートリアル文字送り終了確認用
		if( !PPManager.instance.HasKey("TutorialEnd.Stage1") ){
			PPManager.instance.SetInt("TutorialEnd.Stage1", 0);
		}

		// The grouped initialisers run after the general keys. InitPlayerPrefs_Game creates
		// balances through the manager classes, so those references must already be set.
		InitPlayerPrefs_Purchased();
		InitPlayerPrefs_Gallery();
		InitPlayerPrefs_Game();
		InitPlayerPrefs_Stage();
		InitPlayerPrefs_GameFlg();
		InitPlayerPrefs_Shop();
	}

	/// <summary>
	/// PlayerPrefの初期化とPlayerPrefのキーのそんざいチェック等
	/// 課金してるかどうかで分かれる部分
	/// </summary>
	public void InitPlayerPrefs_Purchased(){
		/// 使用済み判定追加により必要
		if( !PPManager.instance.HasKey("Purchased.Usedaproduct") ){
			// Purchase flags default to CONST.ZERO, and later checks compare them against
			// CONST.ON.
			PPManager.instance.SetInt("Purchased.Usedaproduct", CONST.ZERO);
		}
		
		/// 初回チケット2つ商品
		if (!PPManager.instance.HasKey("Purchased.BeginnerTicker")) {
			PPManager.instance.SetInt("Purchased.BeginnerTicker", CONST.ZERO);	//0:未, 1:済
		}
		/// 期間限定チケット
		if (!PPManager.instance.HasKey("Purchased.LimitedTimeTicker")) {
			PPManager.instance.SetInt("Purchased.LimitedTimeTicker", CONST.ZERO);
		}
		
		///	初回コイン1
		if (!PPManager.instance.HasKey("Purchased.BeginnerCoinA")) {
			PPManager.instance.SetInt("Purchased.BeginnerCoinA", CONST.ZERO);
		}
		///	初回コイン2
		if (!PPManager.instance.HasKey("Purchased.BeginnerCoinB")) {
			PPManager.instance.SetInt("Purchased.BeginnerCoinB", CONST.ZERO);
		}
		/// 期間限定コイン
		if (!PPManager.instance.HasKey("Purchased.LimitedTimeCoin")) {
			PPManager.instance.SetInt("Purchased.LimitedTimeCoin", CONST.ZERO);
		}
		
		/// 特典ストーリー
		if (!PPManager.instance.HasKey("Purchased.SpecialStory")) {
			PPManager.instance.SetInt("Purchased.SpecialStory", CONST.ZERO);
		}
		/// 特典セット
		if (!PPManager.instance.HasKey("Purchased.SpecialSet")) {
			PPManager.instance.SetInt("Purchased.SpecialSet", CONST.ZERO);
		}
		
		/// 育成パワー投入パーツ
		if (!PPManager.instance.HasKey("Purchased.IkuseiPower")) {
			PPManager.instance.SetInt("Purchased.IkuseiPower", CONST.ZERO);
		}
		/// 答え確認投入パーツ
		if (!PPManager.instance.HasKey("Purchased.SeeAnswer")) {
			PPManager.instance.SetInt("Purchased.SeeAnswer", CONST.ZERO);	//0:未, 1:済
		}
		
		//復元用のフラグ
		if (!PPManager.instance.HasKey("Purchased.FirstIAP")) {
			PPManager.instance.SetInt("Purchased.FirstIAP", CONST.ZERO);
		}
		
		//クラウドセーブ用工作
		if (!PPManager.instance.HasKey("Purchased.SpecialSetForCloudSave")) {
			PPManager.instance.SetInt("Purchased.SpecialSetForCloudSave", CONST.ZERO);
		}
		//復元用にバグで間違えて特典商品が押された時の為にSpecialSetForCloudSave処理追加.
		if( PPManager.instance.GetInt("Purchased.SpecialSet",0) == CONST.ON ){
			// Runs on every call, not only on first launch: whenever the special set is owned, the
			// cloud-save copy is forced to ON so the two flags stay in step.
			PPManager.instance.SetInt("Purchased.SpecialSetForCloudSave", CONST.ON, true);
		}
	}

	/// <summary>
	/// PlayerPrefのギャラリーに関する部分のみ.
	/// </summary>
	public void InitPlayerPrefs_Gallery(){
		// ギャラリー
		if (!PPManager.instance.HasKey("Gallery.Profile")) {
			// The 11 profile slots line up with the 11 rows of ProfilePrefsIndexData. The 39 still
			// slots cover the indices read from the Gallery_Still table, and
			// AnalyticsData_GalleryComplete checks against exactly these lengths.
			PPManager.instance.InitStringArray("Gallery.Profile", "0", 11);
		}
		if (!PPManager.instance.HasKey("Gallery.Still")) {
			PPManager.instance.InitStringArray("Gallery.Still", "0", 39);
		}
		if (!PPManager.instance.HasKey("Gallery.BGM")) {
			PPManager.instance.SetInt("Gallery.BGM", 0);
		}
	}

	/// <summary>
	/// PlayerPrefのゲーム（チケット・コイン・経験値）に関する部分のみ.
	/// </summary>
	public void InitPlayerPrefs_Game(){
		/// チケット枚数
		if (!PPManager.instance.HasKey("Ticket.Free")) {
			// A fresh install starts with the full free allowance, MAX_FREE_TICKET in
			// TicketManager.
			GC_TicketManager.AddFreeTicket();		//フリーは保持数ではなくフリー時間で枚数が変わる
		}
		if (!PPManager.instance.HasKey("Ticket.Stock")) {
			// Adding zero creates the key through the manager, which also sends an Add event of 0
			// to analytics.
			GC_TicketManager.AddStockTicket(0);
		}
		if (!PPManager.instance.HasKey("Ticket.Present")) {
		}
		
		/// Game
		/// コイン
		if (!PPManager.instance.HasKey("Game.CoinPurchase")) {
			// Both coin keys are created through CoinManager. CoinUpdate(0) takes its add branch
			// and writes the stock value back.
			GC_CoinManager.AddPurchaseCoinUpdate(0);
		}
		if (!PPManager.instance.HasKey("Game.Coin")) {
			GC_CoinManager.CoinUpdate(0);
		}

		// 経験値.
		if( !PPManager.instance.HasKey("Game.Exp") ){
			GC_ExpManager.ExpUpdate(0);
		}
		
		// ステージでのクエスト
		if (!PPManager.instance.HasKey("Game.StageMission")) {
			PPManager.instance.InitStringArray("Game.StageMission", "0", 9);
		}
	}
	
	/// <summary>
	/// PlayerPrefのチャプター物語に関する部分のみ.
	/// </summary>
	public void InitPlayerPrefs_Stage(){
		// チャプター解放
		if (!PPManager.instance.HasKey("Stage.OpenChapter")) {
			// Chapter 1 is opened right after the array is created, and the other seven slots stay
			// "0".
			PPManager.instance.InitStringArray("Stage.OpenChapter", "0", 8);
			PPManager.instance.SetStringArrayPrefs("Stage.OpenChapter",0,"1");
		}

		// ステージ完了
		for (int i = 1; i <= 8; i++) {
			// Chapters are numbered 1 to 8, and each gets its own completion string sized by
			// PPKey.MAX_DATA_StageCount. Only chapter 1 has its first stage marked "1", so play
			// can begin there.
			if (!PPManager.instance.HasKey(PPKey.Stage_Comp(i))) {
				PPManager.instance.InitStringArray(PPKey.Stage_Comp(i), "0", PPKey.MAX_DATA_StageCount(i));
				
				// 解放
				if (i == 1) {
					PPManager.instance.SetStringArrayPrefs(PPKey.Stage_Comp(i),0,"1");
				}
			}
		}
		
		// 特別
		if (!PPManager.instance.HasKey("SpecialStory_Comp")) {
			// Builds "00000000" and sets index 0 to '1', storing "10000000": eight special-story
			// slots with the first one opened.
			string initCompData = new string('0', 8);
			MyMethod.StringChangeArray(ref initCompData, CONST.ZERO, '1');
			PPManager.instance.SetString("SpecialStory_Comp", initCompData);
		}
	}
	
	// バッドエンドの場合にダイアログ送りを解放する為のフラグ.
	public void InitPlayerPrefs_GameFlg(){
		if (!PPManager.instance.HasKey("Playing.EndFlg")) {
			PPManager.instance.InitStringArray("Playing.EndFlg", "0", 4);
		}
	}
	
	// 消費アイテム等、特殊な判定を行う時のフラグ.
	public void InitPlayerPrefs_Shop(){
		// 規約確認用のフラグ.
		if( !PPManager.instance.HasKey("Shop.iConfirmTerms") ){
			PPManager.instance.SetBool("Shop.iConfirmTerms",false);	
		}
	}
	
	// PlayerPrefをバージョンアップやシステム側の更新によって更新が必要になった時に使用.
	void UpDatePlayerPrefs(){
		// Each key is added only when missing, so existing saves gain these keys on the next
		// launch and keep their values. The bonus flag starts at -1 rather than 0.
		if( !PPManager.instance.HasKey("Ntp.WhiteDayAnd15kDL") ){
			PPManager.instance.SetInt("Ntp.WhiteDayAnd15kDL", 0);
		}
		if( !PPManager.instance.HasKey("Ntp.bIsGetWhiteDayAnd15kDLBonus") ){
			PPManager.instance.SetInt("Ntp.bIsGetWhiteDayAnd15kDLBonus", -1);
		}
		
		if( !PPManager.instance.HasKey("Campaign.CPDuringTheEvent") ){
			PPManager.instance.SetInt("Campaign.CPDuringTheEvent",0);
		}
	}

	#region 各章の完全クリアの状態。
	/// <summary>
	/// 指定したチャプターのステージがクリア済みかどうかを判定する処理.
	/// </summary>
	/// <returns><c>true</c>, if end flg was checked, <c>false</c> otherwise.</returns>
	bool CheckEndFlg(int mChapterNo, int mStageNo){
		// mStageNo is a zero-based character index into the chapter's completion string, so the
		// string must be longer than mStageNo. A '2' at that position returns true, and any other
		// character returns false.
		string stageCompStr = PPManager.instance.GetString( PPKey.Stage_Comp(mChapterNo) , string.Empty);
		
		return (stageCompStr[mStageNo].CompareTo('2') == CONST.ZERO) ? true:false;
	}

	// 一章.
	// クリア=>True, 未クリア=>False.
	public bool CheckEndFlg_Stage1_TrueRoute(){ return CheckEndFlg(1, 5); }
	// 二章.
	public bool CheckEndFlg_Stage2_TrueRoute(){ return CheckEndFlg(2, 20); }
	// 三章.
	public bool CheckEndFlg_Stage3_TrueRoute(){ return CheckEndFlg(3, 18); }
	// 四章.
	public bool CheckEndFlg_Stage4_TrueRoute(){ return CheckEndFlg(4, 42); }
	// 五章.
	public bool CheckEndFlg_Stage5_TrueRoute(){ return CheckEndFlg(5, 37); }
	// 六章.
	public bool CheckEndFlg_Stage6_TrueRoute(){ return CheckEndFlg(6, 17); }
	// 七章.
	public bool CheckEndFlg_Stage7_TrueRoute(){ return CheckEndFlg(7, 31); }
	// 八章.
	public bool CheckEndFlg_Stage8_TrueRoute(){ return CheckEndFlg(8, 24); }
	/// <summary>
	/// Chapter 8 tracks a second ending at stage index 17, alongside the true route at index 24.
	/// </summary>
	public bool CheckEndFlg_Stage8_AnotherEnd(){ return CheckEndFlg(8, 17); }
	
	// 特別ストーリーを開放できるかどうか。
	public bool CheckFlg_SpecialStoryOpne(){
		// Needs both chapter 8's true route cleared and either the special set or the special
		// story bought. Example: route cleared, SpecialSet 0 and SpecialStory ON returns true,
		// while an uncleared route returns false whatever was bought.
		if( CheckEndFlg_Stage8_TrueRoute() ){
			if( PPManager.instance.GetInt("Purchased.SpecialSet",CONST.ZERO) == CONST.ON || PPManager.instance.GetInt("Purchased.SpecialStory",CONST.ZERO) == CONST.ON ){
				return true;
			}	
		}
		return false;
	}
	#endregion CheckEndFlg


	#region SaveData
	// Still保存用データインデックス -----------------
	// GalleryのStillの保存は CSVのフラグから-1した数で保存.
	// ひとまずセーブの幅確保で全部39いれたが、Lockに上げるなら、構成を変える必要がある.
	Dictionary<string, int> StillPrefsIndex = new Dictionary<string, int>();

	/// <summary>
	/// Still tags already handled since the last SaveStillData, so a repeat call for the same still
	/// returns early.
	/// </summary>
	List<string> SaveStillList = new List<string>();

	/// <summary>
	/// In-memory copy of the Gallery.Still string. It is loaded by the first SetStillData after a
	/// save and written back by SaveStillData, and empty means no pending changes.
	/// </summary>
	string SttilPPdate = string.Empty;

	void LoadStillPrefsIndex(){
		// Returns at once when already loaded, so repeat calls never re-add keys, which
		// Dictionary.Add would reject.
		if( CONST.ZERO < StillPrefsIndex.Count ){ return; }

		// Row 0 is skipped as a header. Each later row maps column 0, the still tag, to column 1,
		// its slot in Gallery.Still, and int.Parse throws if that column is not a number.
		string[,] indexData = instance.LoadCSV("Gallery_Still");
		for (int i = CONST.ONE; i < indexData.GetLongLength(CONST.ZERO); i++) {
			StillPrefsIndex.Add(indexData[i,CONST.ZERO], int.Parse(indexData[i,CONST.ONE]));
		}
		indexData = null;
	}

	public int GetStillPrefsIndex(string mStillTag){
		// Returns -1 for an unknown tag, and callers check for -1 before indexing the string.
		return !StillPrefsIndex.ContainsKey(mStillTag) ? -1: StillPrefsIndex[mStillTag];
	}

	// Still Event Data 整形
	string ConvertStillName(string mStillName){
		string stillName = string.Empty;
		// Maps an event name to the first loaded tag found anywhere inside it. Example: with tag
		// "A1" loaded, "A1_end" gives "A1". Null, empty or unmatched names give an empty string.
		if( !string.IsNullOrEmpty(mStillName) ){
			foreach(string s in StillPrefsIndex.Keys){
				if(CONST.ZERO <= mStillName.IndexOf(s) ){
					stillName = s;
					break;
				}
			}
		}
		return stillName;
	}
	
	// Still保存フラグをオン.
	public void SetStillData(string StillName, char mSaveData = '1'){
		// The raw name is reduced to a table tag first, and unknown names become empty and are
		// dropped by the check below.
		StillName = ConvertStillName(StillName);

		// StillName が 設定されていない、リストにすでに存在していた場合は終了.
		if( string.IsNullOrEmpty(StillName) || (SaveStillList.Contains(StillName)) ){ return; }

		int index = GetStillPrefsIndex( StillName );
		if( index != -1) {
			// Recorded before the write, so the same still is not processed twice before the next
			// save.
			SaveStillList.Add( StillName );
			// 保存データが無い場合はここで初期化..
			if( string.IsNullOrEmpty(SttilPPdate) ){
				// Loads the stored string only when no changes are pending, so several stills in
				// one session build up in the same copy.
				SttilPPdate =  PPManager.instance.GetString("Gallery.Still" );
			}

			// 完全解放出なければ上書きを行わない
			if( SttilPPdate[index].CompareTo('2') != 0  ){
				// A slot already at '2' is kept; otherwise mSaveData (default '1') replaces that
				// character. Example: with "012", index 2 leaves it unchanged and index 0 gives
				// "112".
				MyMethod.StringChangeArray(ref SttilPPdate, index, mSaveData);
			}
		}
		Debug.Log(MyDebug.LogColor.Green("[SetStillData] " + StillName + " >> " + "+ [Index:" + index + "][Data:" + SttilPPdate + "]"));
	}

	// GameEnd処理からのコールが予定中.
	// 各StillがTimelineにより適宜実行されるので、保存タイミングはタイムラインからってことに.
	public void SaveStillData(){
		if( !string.IsNullOrEmpty(SttilPPdate) ){
			// Nothing is written when no still was set since the last save. The buffer and handled
			// list are cleared either way, so the next SetStillData reloads from storage.
			PPManager.instance.SetString("Gallery.Still", SttilPPdate );
		}
		// 保存したので必要ないので破棄
		SaveStillList.Clear();
		SttilPPdate = string.Empty;
	}
	#endregion Still



	#region GalleryProfile
	// Profile保存用データインデックス -----------------
	string[,] ProfilePrefsIndexData = {
		{ "Neko"		, "1_4" },
		{ "Atori"		, "1_4" },
		{ "manager"		, "1_3" },
		{ "Hotelman"	, "2_3" },
		{ "Ruri"		, "2_6" },
		{ "Ando"		, "2_14" },
		{ "Osoto"		, "3_4" },
		{ "Kiriko"		, "4_1" },
		{ "Takahashi"	, "4_31" },
		{ "Nagai"		, "4_31" },
		{ "Kaneko"		, "5_2" },
	};

	// キャラクター名からインデックスを取得.
	public int GetProfilePrefsIndex(string mSelectCharacterTag){
		// Column 0 holds character names and column 1 the scenario that unlocks them. This matches
		// the name exactly and returns the row number, which is also the slot in Gallery.Profile,
		// or -1.
		int scvIndex = CONST.ZERO;	// 配列からどのindexを指すか。
		string mSCenario = mSelectCharacterTag;
		for(int gfLoop=CONST.ZERO; gfLoop<ProfilePrefsIndexData.GetLength(CONST.ZERO); gfLoop++){
			if( mSCenario.CompareTo(ProfilePrefsIndexData[gfLoop, scvIndex]) == CONST.ZERO ){
				return gfLoop;
			}
		}
		return -1;
	}
	
	// scvを適用している人たち.
	int[] GetProfilePrefsIndex_Array(string mScvName){
		// Collects every row whose scenario column matches. Example: "4_31" gives {8, 9}, "1_4"
		// gives {0, 1}, and a scenario with no row gives {-1}.
		int scvIndex = CONST.ONE;	// 配列からどのindexを指すか。
		string mSCenario = mScvName;
		List<int> result = new List<int>();

		for(int gfLoop=CONST.ZERO; gfLoop<ProfilePrefsIndexData.GetLength(CONST.ZERO); gfLoop++){
			if( mSCenario.CompareTo(ProfilePrefsIndexData[gfLoop, scvIndex]) == CONST.ZERO ){
				result.Add(gfLoop);
			}
		}
		if( CONST.ONE > result.Count ){
			result.Add(-1);
		}
		return result.ToArray();
	}
	
	// Profile保存フラグをオン.
	public void SaveProfileData(string mSelectCharacterTag, string mScvName, char mSaveData = '1'){
		int[] saveIndex;
		string data = PPManager.instance.GetString( "Gallery.Profile" );

		if( !string.IsNullOrEmpty(mSelectCharacterTag) ){
			// A character tag takes precedence over the scenario name when both are given.
			saveIndex = new int[] {GetProfilePrefsIndex(mSelectCharacterTag)};
		}else if(!string.IsNullOrEmpty(mScvName)){
			saveIndex = GetProfilePrefsIndex_Array(mScvName);
		}else{ return; }	// どちらもnullの場合は何もできないので処理終了.

		foreach(int index in saveIndex){
			if( index != -1 ) {
				// 完全解放出なければ上書きを行わない
				if( data[index].CompareTo('2') != CONST.ZERO  ){
					MyMethod.StringChangeArray(ref data, index, mSaveData);
				}
			}
		}
		// Written back on every call, even when no slot changed.
		PPManager.instance.SetString("Gallery.Profile", data );
	}
	#endregion GalleryProfile

	/// <summary>
	/// ユニティアナリティクスへギャラリー開放を取る
	/// </summary>
	public void AnalyticsData_GalleryComplete(){
		// Complete means all 11 profile slots at '2', all 39 still slots at '2' and Gallery.BGM
		// equal to 1. Anything else skips the report.
		string StrAssumeComplete = new string('2', 11);
		string StillAssumeComplete = new string('2', 39);
		int BgmAssumeComplete = 1;
		
		if(StrAssumeComplete.CompareTo(PPManager.instance.GetString("Gallery.Profile")) == CONST.ZERO &&
		   StillAssumeComplete.CompareTo(PPManager.instance.GetString("Gallery.Still")) == CONST.ZERO &&
		   BgmAssumeComplete == PPManager.instance.GetInt("Gallery.BGM")){
			Debug.Log(MyDebug.LogColor.Green("--- GalleryComplete ---"));
			
			//クリア到達最を送る
			HotelTimeManager.instance.GetNow((Time)=>{
			                                 	// Runs when HotelTimeManager returns the current
			                                 	// time. The report is sent once: slot 1 of
			                                 	// UnityAnalyticsSaveFlg must still be "0", and it is
			                                 	// set to "1" after sending.
			                                 	if( Time != null &&
			                                 	   PlayerPrefs.GetString("FirstStartGame") != null &&
			                                 	   PPManager.instance.getStringArrayData("UnityAnalyticsSaveFlg",1) == "0"){//(期間計測開始データが空ではないか。(起動時のNTPだから呼ばれてると思うが、こっちでって事で))
			                                 		DateTime dt1 = new DateTime(1900, 1, 1, 1, 1, 1);
			                                 		dt1 = DateTime.Parse(PlayerPrefs.GetString("FirstStartGame"));
			                                 		
			                                 		// Hours from the stored FirstStartGame time to now,
			                                 		// truncated by the int cast. Example: 50.7 hours
			                                 		// elapsed sends 50.
			                                 		TimeSpan ts = ((DateTime)Time) - dt1;
			                                 		
			                                 		SetUnityAnalytics("ClearTime", "OPtoGallery", (int)ts.TotalHours);
			                                 		PPManager.instance.SetStringArrayPrefs("UnityAnalyticsSaveFlg",CONST.ONE,"1");
			                                 	}
			                                 	
			                                 });
		}
	}

	/// <summary>
	/// クラウドセーブのコールバックが実行された後に
	/// ストックチケットとコインを初期化する
	/// </summary>
	public void InitCloudSaveAfterData(){
		// Zeroes the stock tickets directly, with no analytics event.
		GC_TicketManager.SetStockTicket(CONST.ZERO);
		// Spends the whole balance through CoinUpdate so both coin keys reach 0. Example:
		// purchased 3 and stock 4 give CoinUpdate(-7): purchased becomes -4, the excess moves to
		// stock as 4-4=0, and purchased is set to 0.
		GC_CoinManager.CoinUpdate(-GC_CoinManager.GetCoinQty());
	}
	
	/// <summary>
	/// アナリティクス用の週データの初期化処理.
	/// </summary>
	public void InitAnalyticsQtyData(){
		// Runs at most once per install: the flag is created as CONST.ZERO and set to CONST.ON at
		// the end.
		if (!PPManager.instance.HasKey("System.InitAnalyticsQtyData")) {
			PPManager.instance.SetInt("System.InitAnalyticsQtyData", CONST.ZERO);
		}
		if (PPManager.instance.GetInt("System.InitAnalyticsQtyData") == CONST.ON) {
			return;
		}
		
		bool purchase = (PPManager.instance.GetInt("Purchased.Usedaproduct") == CONST.ON) ? true:false;
		
		int Ticket = PPManager.instance.GetInt("Ticket.Stock");
		int Coin = PPManager.instance.GetInt("Game.Coin");
		
		string atodola = "PurchaseUser_Qty";
		string free = "FreeUser_Qty";
		
		if ( purchase ) {
			SetUnityAnalytics (atodola,"Coin",Coin);
			SetUnityAnalytics (atodola,"Ticket",Ticket);
			
			/// ログ Normal
			Debug.Log("PurchaseUser_Qty Coin : " + Coin);
			Debug.Log("PurchaseUser_Qty Ticket : " + Ticket);
			
			//フラグ確立
			PPManager.instance.SetInt("Ticket.Purchase", Ticket, mAutoSave:false);
			// For a user who has used a product, current stock balances replace the purchased
			// keys, and stock is then zeroed. withSave:false defers these writes to the single
			// SAVE below.
			PPManager.instance.SetInt("Game.CoinPurchase", Coin, mAutoSave:false);
			
			PPManager.instance.SetInt("Ticket.Stock", 0, mAutoSave:false);
			PPManager.instance.SetInt("Game.Coin", 0, mAutoSave:false);
			
			PPManager.instance.SAVE();
		}else {
			// Free users only report their balances; nothing is moved.
			SetUnityAnalytics (free,"Coin",Coin);
			SetUnityAnalytics (free,"Ticket",Ticket);
			
			/// ログ Normal
			Debug.Log("FreeUser_Qty Coin : " + Coin);
			Debug.Log("FreeUser_Qty Ticket : " + Ticket);
		}
		
		SetUnityAnalytics ("UserQtyData", "Count", 1);
		
		PPManager.instance.SetInt("System.InitAnalyticsQtyData", CONST.ON);
	}
}
