/*
 * Data the whole game shares while it runs, kept in statics: the stage being played (its CSV name
 * and chapter/stage numbers), the code shown when a stage cannot start, the typing speed, the
 * flags a story sets for the next one, whether a popup is open, the language and its CSV folder,
 * and the reward tables (login bonus, login bonus for ads, campaign, monthly bonus, gacha) read
 * once from Csv/JP/ as string grids whose row 0 holds the column names. The one instance
 * (SingletonMB) also remembers where the last video ad was shown.
 */
using UnityEngine;
using MyLibCSV;

public class GlobalData : SingletonMB<GlobalData>
{
	/// <summary>
	/// ガチャの状態（PP "Gacha.Status"）
	/// 1回目を引く → 結果 → 広告視聴中 → 2回目 → 結果 → 広告視聴中 → 3回目 → 次の時間まで
	/// 広告視聴中に終わってしまった場合、タイトルで結果に戻す（WatchAds → Result）
	/// </summary>
	public enum GachaStatus
	{
		FirstTime			= 1,
		FirstTimeResult		= 2,
		FirstTimeWatchAds	= 3,
		SecondTime			= 11,
		SecondTimeResult	= 12,
		SecondTimeWatchAds	= 13,
		ThirdTime			= 21,
		NextTime			= 22,
	}

	#region 言語
	/// <summary>
	/// アプリの言語（日本語のみ）
	/// </summary>
	public static enumLanguage AppLanguage
	{
		get { return enumLanguage.Japanese; }
	}

	/// <summary>
	/// 言語別CSVのフォルダ（ExtendedMonoBehaviour.LoadCSV と同じ Csv/JP/）
	/// </summary>
	public static string GetCSVResource()
	{
		return "Csv/JP/";
	}
	#endregion

	#region プレイ中のステージ
	public static string	sPlayingCsvName			= string.Empty;		// 本編：プレイ中のCSV名
	public static string	sPlayingShortStoryName	= string.Empty;		// 特別な新章：プレイ中のCSV名
	public static int		iChallengeChapter		= -1;				// チャプター番号（特別な新章は99）
	public static int		iChallengeStgNum		= -1;				// ステージ番号
	public static string	stErrorCode				= string.Empty;		// ステージを始められなかった理由
	public static float		fFastTypingWait			= 0f;				// 会話の表示待ち
	public static bool		bContinuousGame			= false;			// 選択肢の後に続けて読む
	public static bool		bMoveEndCreditsFlg		= false;			// エンドクレジットへ
	public static string	strBGMName				= string.Empty;		// 再生中のBGM名
	#endregion

	#region 表示
	public static bool		PopUpView				= false;			// ポップアップ表示中
	public static string	stNotOpenText			= "？？？";			// 未解放ステージのタイトル

	/// <summary>
	/// 選んだアイテムの所持数（ハート）の色
	/// </summary>
	public static Color GetItemPtColor
	{
		get { return Color.yellow; }
	}
	#endregion

	#region 設定
	/// <summary>
	/// ストアのページが開いている（レビューのお願いを出す）
	/// </summary>
	public static bool		StoreShareURL_OPEN		= true;

	/// <summary>
	/// この起動（タイトル）で確かめたチケット支払い日時（Ntp.iTicketPayData）。
	/// 空ならまだ確かめていない。MainSceneManager が日付変更の判定に使う
	/// </summary>
	public static string	stSessionTicketPayDate	= string.Empty;
	#endregion

	#region 報酬テーブル（1行目が列名）
	private static string[,] pLoginData;
	private static string[,] pLoginDataWithAds;
	private static string[,] pCampaignData;
	private static string[,] pShogatsuBonus;
	private static string[,] pGachaData;

	/// <summary>ログインボーナス（day, ticketvalue, coinvalue, bellvalue）</summary>
	public static string[,] mLoginData			{ get { return LoadTable(ref pLoginData, "LoginData"); } }
	/// <summary>広告を見るログインボーナス（day, ticketvalue, coinvalue, bellvalue）</summary>
	public static string[,] mLoginDataWithAds	{ get { return LoadTable(ref pLoginDataWithAds, "LoginDataWithAds"); } }
	/// <summary>DL数キャンペーン（day, ticketvalue, coinvalue, bellvalue）</summary>
	public static string[,] mCampaignData		{ get { return LoadTable(ref pCampaignData, "CampaignData"); } }
	/// <summary>月替わりボーナス（day, ticketvalue, coinvalue, bellvalue）</summary>
	public static string[,] mShogatsuBonus		{ get { return LoadTable(ref pShogatsuBonus, "ShogatsuBonus"); } }
	/// <summary>ガチャ（Index, Percent, CoinValue, TicketValue, BellValue）</summary>
	public static string[,] mGachaData			{ get { return LoadTable(ref pGachaData, "GachaData"); } }

	// 初めて使う時に読み込む（1行目を残す）
	private static string[,] LoadTable(ref string[,] mTable, string mCsvName)
	{
		if (null == mTable)
		{
			mTable = CSVMethod.CSVLoad(GetCSVResource() + mCsvName, false);
		}
		return mTable;
	}
	#endregion

	#region 広告
	/// <summary>
	/// 最後に動画広告を出した場所（アナリティクス用）
	/// </summary>
	[HideInInspector]
	public string strMovieAdLocation = string.Empty;
	#endregion
}
