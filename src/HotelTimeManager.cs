/*
 * ゲームで使う時刻管理（NtpTimeManager の実体）。シーンをまたいで残る一つのインスタンス（instance）。
 * 時刻サーバーから取った時刻で、日付が変わった（チケット支払い時刻を越えた）ときの毎日の記録をする：
 * ログインボーナス（Ntp.bIsGetLoginBonus を立て、連続ログイン日数 Ntp.iLoginBonusDay を進める）、
 * DL数キャンペーンの日（Ntp.iCampaignDay、終了後は -1 のまま）、広告を見るログインボーナス
 * （Ntp.bIsGetAdsLoginBonus と日数 Ntp.iLoginBonusAdsDay）、期間中のキャンペーンのバナーの受け取り
 * （Ntp.bIsGetWhiteDayAnd15kDLBonus）、1日1回の広告視聴アナリティクスの旗。
 * 時刻を取るたびに、ガチャが引けるか（日付か午前／午後が変わったか）を isShowGacha に入れる。
 * 時刻を同期するたびに、その日がキャンペーン期間の表（CampaignPeriod）の期間内か（Campaign.CPDuringTheEvent を 1／0）を入れる。
 */
using System;
using UnityEngine;

/// <summary>
/// Keeps the daily records and the gacha flag in step with the time server. The NtpTimeManager base
/// calls these overrides as its own code requires: SaveCurrentDate after each full sync,
/// SaveRefreshDate after each plain time fetch, and UserLogin on the first sync of a new day. All
/// state is kept in PPManager keys, apart from isShowGacha, which the home screen reads.
/// </summary>
public class HotelTimeManager : NtpTimeManager
{
	static HotelTimeManager HotelTimeManagerInstance = null;

	/// <summary>
	/// HotelTimeManagerのインスタンス
	/// </summary>
	public static HotelTimeManager instance {
		get {
			return HotelTimeManagerInstance;
		}
	}

	/// <summary>
	/// ホームでガチャの「引ける」表示を出すか
	/// </summary>
	[HideInInspector]
	public bool isShowGacha = false;

	void Awake()
	{
		// Only the first instance survives scene loads. Any later copy, such as one from reloading
		// the title scene, destroys itself.
		if( HotelTimeManagerInstance != null ) {
			Destroy( this.gameObject );
		}else{
			DontDestroyOnLoad( this.gameObject );
			HotelTimeManagerInstance = this;
		}
	}

	/// <summary>
	/// SyncDate で取った時刻
	/// </summary>
	public override void SaveCurrentDate(DateTime DT)
	{
		CheckGachaHalfDay(DT);
		CheckCampaignPeriod(DT);
	}

	/// <summary>
	/// GetNow で取った時刻
	/// </summary>
	public override void SaveRefreshDate(DateTime DT)
	{
		CheckGachaHalfDay(DT);
	}

	/// <summary>
	/// デバッグ用に時刻を差し替えない
	/// </summary>
	public override DateTime? SetDebugDate()
	{
		return null;
	}

	/// <summary>
	/// 日付が変わった最初の同期で呼ばれる
	/// </summary>
	/// <param name="isContinueDate">前の日から続けてログインしたか</param>
	/// <param name="isTheFirstTime">インストールして初めての日か</param>
	public override void UserLogin(bool isContinueDate, bool isTheFirstTime)
	{
		// ログインボーナス：続けてログインしていれば日数を進め（表の最後の日で止まる）、途切れたら1日目から
		int iLoginBonusDay = PPManager.instance.GetInt("Ntp.iLoginBonusDay", 0);
		// For example, a stored day of 3 with an unbroken login becomes 4. A broken streak, or the
		// very first day, restarts at 1. LimitDay then holds the day at the table's last day.
		iLoginBonusDay = (isContinueDate && !isTheFirstTime) ? iLoginBonusDay + 1 : 1;
		PPManager.instance.SetInt("Ntp.iLoginBonusDay", LimitDay(iLoginBonusDay, GlobalData.mLoginData), false);
		PPManager.instance.SetInt("Ntp.bIsGetLoginBonus", 1, false);

		// DL数キャンペーン：終わっていなければ（-1 以外）ログインした日を一つ進める
		int iCampaignDay = PPManager.instance.GetInt("Ntp.iCampaignDay", 0);
		if (iCampaignDay != -1) {
			// Once the day reaches the campaign table's last day, it stays there on every later
			// login.
			PPManager.instance.SetInt("Ntp.iCampaignDay", LimitDay(iCampaignDay + 1, GlobalData.mCampaignData), false);
		}

		// 広告を見るログインボーナス：開始日からの日数を進め、表を一巡したら1日目に戻る。今日の分を受け取れるようにする
		int iAdsDay = PPManager.instance.GetInt("Ntp.iLoginBonusAdsDay", 0) + 1;
		// For example, with a 7-day table a stored day of 7 becomes 8, which wraps to 1. An empty
		// or missing table gives 0 days, so the day is never wrapped.
		if (iAdsDay > TableDays(GlobalData.mLoginDataWithAds) && TableDays(GlobalData.mLoginDataWithAds) > 0) {
			iAdsDay = 1;
		}
		PPManager.instance.SetInt("Ntp.iLoginBonusAdsDay", iAdsDay, false);
		PPManager.instance.SetInt("Ntp.bIsGetAdsLoginBonus", 1, false);

		// 期間中のキャンペーン（ホームのバナー）：まだ受け取っていなければ（2 以外）受け取れるようにする
		if (PPManager.instance.GetInt("Campaign.CPDuringTheEvent", 0) == 1 && PPManager.instance.GetInt("Ntp.bIsGetWhiteDayAnd15kDLBonus", 0) != 2) {
			PPManager.instance.SetInt("Ntp.bIsGetWhiteDayAnd15kDLBonus", 1, false);
		}

		// 1日1回の広告視聴の合図をまた送れるように
		PPManager.instance.SetInt("Ntp.iLoginFlagForUnityAnalytics", 0, true);
	}

	/// <summary>
	/// 表の日数（1行目は見出し）
	/// </summary>
	int TableDays(string[,] mTable)
	{
		// The header row is not counted. A null table gives 0, which both callers treat as "no
		// limit".
		return (mTable == null) ? 0 : mTable.GetLength(0) - 1;
	}

	int LimitDay(int iDay, string[,] mTable)
	{
		int iMax = TableDays(mTable);
		return (iMax > 0 && iDay > iMax) ? iMax : iDay;
	}

	/// <summary>
	/// 期間中のキャンペーン：日付が表のどれかの期間（Start から End の日まで）に入っていれば 1、外なら 0
	/// </summary>
	void CheckCampaignPeriod(DateTime DT)
	{
		// Only the date parts are compared, so the End day itself still counts as inside the
		// period. A Start or End value that DateTime.Parse cannot read throws an exception.
		bool isDuring = MyExtensions.LoadCSVToListDictionary("CampaignPeriod").Exists(d => DateTime.Parse(d["Start"]) <= DT.Date && DT.Date <= DateTime.Parse(d["End"]));
		PPManager.instance.SetInt("Campaign.CPDuringTheEvent", isDuring ? 1 : 0);
	}

	/// <summary>
	/// 前に引いた時から日付か午前／午後が変わっていればガチャは引ける。変わっていなければガチャの状態のまま
	/// </summary>
	void CheckGachaHalfDay(DateTime DT)
	{
		DateTime mLastTimeGacha;
		// A missing or unreadable last-draw time counts as a new half-day. So does a last draw
		// before noon when it is now 12:00 or later: a 09:30 draw followed by a 13:00 check on the
		// same date gives true.
		if (!PPManager.instance.HasKey("Gacha.LastTimeGacha")
			|| !DateTime.TryParse(PPManager.instance.GetString("Gacha.LastTimeGacha", string.Empty), out mLastTimeGacha)
			|| DT.Date != mLastTimeGacha.Date || (DT.Hour >= 12 && mLastTimeGacha.Hour < 12)) {
			isShowGacha = true;
			return;
		}

		// The WatchAds statuses, 0 and any other unlisted value match no case here, so isShowGacha
		// keeps its previous value.
		switch ((GlobalData.GachaStatus)PPManager.instance.GetInt("Gacha.Status", 0)) {
		case GlobalData.GachaStatus.FirstTime:
		case GlobalData.GachaStatus.SecondTime:
		case GlobalData.GachaStatus.ThirdTime:
			isShowGacha = true;
			break;
		case GlobalData.GachaStatus.FirstTimeResult:
		case GlobalData.GachaStatus.SecondTimeResult:
		case GlobalData.GachaStatus.NextTime:
			isShowGacha = false;
			break;
		}
	}
}
