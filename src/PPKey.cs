/*
 * Central list of the string keys under which settings, currency, tickets, progress, gallery,
 * purchase and login-bonus values are saved, plus item counts and helpers that build per-chapter
 * keys. Code such as ExpManager passes these constants to PPManager instead of spelling keys
 * inline. The text before each dot groups related keys, and constant names don't always match
 * their strings, so search by value when tracing saved data.
 */
using UnityEngine;

public class PPKey : PPkey_A
{
	//UI:Setting Save Origin
	public const string Setting_BGMVolume = "Setting.BGMVolume";
	public const string Setting_SEVolume  = "Setting.SEVolume";
	public const string Setting_VOICEVolume  = "Setting.VOICEVolume";
	public const string Setting_VibeMode = "Setting.VibeMode";
	public const string Setting_AdsCMPlayMode = "Setting.AdsCMPlayMode";

	//UI:Save Origin
	public const string Game_CoinPurchase  = "Game.CoinPurchase";
	public const string Game_Coin = "Game.Coin"; //そのままシステムコイン
	/// <summary>
	/// ExpManager reads and writes the experience total under this key, defaulting to 0 when
	/// absent.
	/// </summary>
	public const string Game_Exp  = "Game.Exp";
	public const string Ticket_Free = "Ticket.Free"; //無料チケ
	public const string Ticket_Stock = "Ticket.Stock"; //有料ストックチケ
    public const string Ticket_Purchase = "Ticket.Purchase"; //スマホDL入手有料チケット数
    public const string Ticket_Present = "Ticket.Present"; //プレゼント入手有料チケット数

#region 早期クリア
    public const string EarlyClearing_ChapterComp = "EarlyClearing.ChapterComp";
    public const string EarlyClearing_CompChapterGameEnd = "EarlyClearing.CompChapterGameEnd";
    public const string EarlyClearing_CompChapterGameStaet = "EarlyClearing.CompChapterGameStaet";
    public const string EarlyClearing_TimeLimit = "EarlyClearing.TimeLimit";
#endregion

#region ゲームプレイ用
	public const string Playing_CsvName = "Playing.CsvName"; //起動中csvファイル名
	public const string Playing_NextCsvName = "Playing.NextCsvName"; //<--Mutable
	public const string Playing_EndFlg = "Playing.EndFlg"; //<--Mutable
    public const int MAX_DATA_EndFlgCount = 4;
#endregion

#region 章解放状態取得用
    public const string Stage_OpenChapter = "Stage.OpenChapter"; 
    public const int MAX_DATA_ChapterCount = 8;
#endregion

    //UI:Gallery Save Origin
	public const string Gallery_Profile  = "Gallery.Profile";
	/// <summary>
	/// Each count constant sits next to the key it goes with, but nothing here links them, so
	/// callers must pair Gallery_Profile with MAX_DATA_Profile themselves.
	/// </summary>
	public const int MAX_DATA_Profile = 11;

	public const string Gallery_Still  = "Gallery.Still";
	public const int MAX_DATA_StillCount = 39;

    public const string Gallery_BGM = "Gallery.BGM";

	//UI:Save Save Gamecontroller Origin
	public const string Purchased_Usedaproduct = "Purchased.Usedaproduct";
	public const string Purchased_BeginnerTicker = "Purchased.BeginnerTicker";
	public const string Purchased_LimitedTimeTicker = "Purchased.LimitedTimeTicker";
    public const string Purchased_BeginnerCoinA = "Purchased.BeginnerCoinA";
    public const string Purchased_BeginnerCoinB = "Purchased.BeginnerCoinB";
    public const string Purchased_LimitedTimeCoin = "Purchased.LimitedTimeCoin";
    public const string Purchased_SpecialStory = "Purchased.SpecialStory";
    public const string Purchased_SpecialSet = "Purchased.SpecialSet";
    public const string Purchased_SpecialSetForCloudSave = "Purchased.SpecialSetForCloudSave";
    public const string Purchased_IkuseiPower = "Purchased.IkuseiPower";
	public const string Purchased_SeeAnswer = "Purchased.SeeAnswer";
	public const string Purchased_FirstIAP = "Purchased.FirstIAP";

	//UI:Save Save その他 Origin
	public const string Common_Review = "Common.Review"; 
    public const string Common_EndCredits = "Common.EndCredits"; 
    public const string Common_PresentMission = "Common.PresentMission"; //プレゼントミッション受け取り状態
    public static int MAX_DATA_PresentMission = 3; //プレゼントミッションの数

    // SNS通知フラグ管理
    public const string Common_StageCompSNSshare = "Common.StageCompSNSshare"; //ステージクリア時のSNSシェア通知フラグ

    //UI:
    public const string IsGetLoginBonus = "Ntp.bIsGetLoginBonus"; //ログインボーナスの受け取り状態
    public const string IsGetAdsLoginBonus = "Ntp.bIsGetAdsLoginBonus"; //アドスログインボーナスの受け取り状態
    public const string IsGetFirstPresentBox = "Ntp.bIsGetFirstPresentBox"; //初回プレゼントボックスの受け取り状態
    public const string iLoginBonusDay = "Ntp.iLoginBonusDay"; //ログインボーナスのログイン日数(0:Default, 1:No1の日, 2:No2の日, 3:No3(and More)の日)
    public const string iCampaignDay = "Ntp.iCampaignDay"; //ログインボーナスのログイン日管理data
    public const string iLoginBonusAdsDay = "Ntp.iLoginBonusAdsDay"; //ログインボーナスアドスが開始日から何日たったか
    public const string iLoginSeecAdShow = "Ntp.iLoginSeecAdShow"; //ログインボーナスの動画をみた回数
    public const string iLoginFlagForUnityAnalytics = "Ntp.iLoginFlagForUnityAnalytics"; // サーバータイムの分析用フラグ
    public const string iBeforeDay = "Ntp.iBeforeDay"; //直前の日付ログインの値
    public const string iBeforeMonth = "Ntp.iBeforeMonth"; //直前の月ログインの値
    public const string iBeforeYear = "Ntp.iBeforeYear"; //直前の年ログインの値
    public const string iFirstInstallTimer = "Ntp.iFirstInstallTimer"; //初回起動タイム
    public const string iTicketPayData = "Ntp.iTicketPayData"; //チケ有料の表示管理


    //UIScript.Shop.ShopConfirmTermsWindow
    public const string iConfirmTerms = "Shop.iConfirmTerms"; // チケット購入規約確認ウインドウのフラグ管理
    
    // UIScript.Shop.GachaWindowGacha
    public const string sLastTimeGacha = "Gacha.LastTimeGacha"; // ガチャコインの最終回復時間
    /// <summary>
    /// Stored as Gacha.Status, without the i prefix of the constant name.
    /// </summary>
    public const string iGachaStatus = "Gacha.Status"; // ガチャコインの状態管理

    public const string IsGetWhiteDayAnd15kDLBonus = "Ntp.bIsGetWhiteDayAnd15kDLBonus"; //ホワイトデー＋15kDL記念ボーナスの受け取り状態
    /// <summary>
    /// The stored string drops both the i prefix and the BonusDay suffix of the constant name, so a
    /// text search for the name won't find this key's value.
    /// </summary>
    public const string iWhiteDayAnd15kDLBonusDay = "Ntp.WhiteDayAnd15kDL"; //ホワイトデー＋15kDL記念ボーナスのログイン日管理data
    public const string iCPDuringTheEvent = "Campaign.CPDuringTheEvent"; // ★CP実施中管理

    public const string System_InitAnalyticsQtyData = "System.InitAnalyticsQtyData"; //初期化用データ


    /// <summary>
    /// Pads the chapter number to at least two digits: 3 gives Stage03_Comp, 12 gives Stage12_Comp,
    /// 123 gives Stage123_Comp, and -1 gives Stage-01_Comp.
    /// </summary>
    public static string Stage_Comp (int mChapterNo) {
		string field = "Stage" + mChapterNo.ToString ("00") + "_Comp";
		return field;
	}

    /// <summary>
    /// Takes a 1-based chapter number: 1 gives 6, 4 gives 44, 8 gives 25. The table has eight
    /// entries, matching MAX_DATA_ChapterCount, and any argument outside 1 to 8 throws
    /// IndexOutOfRangeException.
    /// </summary>
    public static int MAX_DATA_StageCount(int mStageNo) {
        mStageNo = mStageNo - 1;
        // Rebuilt on every call; index 0 holds chapter 1.
        int[] temp = {6,23,21,44,39,23,32,25};
        return temp[mStageNo];
    }

}
