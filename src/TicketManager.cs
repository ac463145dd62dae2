/*
 * Tracks three ticket balances in saved keys: free (Ticket.Free), stock (Ticket.Stock) and
 * purchased (Ticket.Purchase). GetTicketQty returns them as an array in that order, UseTicket
 * works out the counts after spending one, and DeleteTicket saves that result. Free tickets are
 * set to a fixed allowance rather than added to. Stock and purchased tickets are increased by the
 * given amount, and each increase is reported to analytics.
 */
using System;
using System.Diagnostics;
using UnityEngine;

/// <summary>
/// TicketManager
/// PPManager起動して動いている。
/// </summary>
public class TicketManager : ExtendedMonoBehaviour
{
	/// <summary>
	/// 最大保持枚数
	/// </summary>
	private const int MAX_POSSESSOIN_TICKET = 9999999;
	/// <summary>
	/// 無料で取られる枚数
	/// </summary>
	private const int MAX_FREE_TICKET = 5;

	// かんたんだから使い回したいので、プロッパティで確立.
	/// <summary>
	/// フリーチケットの取り放題の最大枚数
	/// </summary>
	/// <value>The max free ticket.</value>
	public int MaxFreeTicket {
		get {
			// Fixed at 5, and AddFreeTicket sets the free count to this value.
			return MAX_FREE_TICKET;
		}
	}

	/// <summary>
	/// チケットの保持枚数をチェック.
	/// </summary>
	/// <returns><c>true</c>, if possessoin was added, <c>false</c> otherwise.</returns>
	/// <param name="mCheckTicket">If set to <c>true</c> m check ticket.</param>
	public bool CheckPossessoinStockTicket_MinAndMax(int mCheckTicket){
		// Checks only the stock count; free and purchased tickets are not included. Example: stock
		// 3 with -4 gives -1, so false.
		int ticket = PPManager.instance.GetInt("Ticket.Stock", CONST.ZERO);
		ticket = ticket + mCheckTicket;
		if (CONST.ZERO > ticket || MAX_POSSESSOIN_TICKET < ticket) {
			return false;
		}
		return true;
	}

	// Free申請が下りた時がフルである
	public void AddFreeTicket(){
		// Overwrites rather than adds, so with 2 free tickets left the count becomes 5, not 7.
		PPManager.instance.SetInt("Ticket.Free", MAX_FREE_TICKET);
	}
	
	// 誰かにあげた分と購入でげた分だからStockここで
	public void AddStockTicket(int mCount){
		// Adds without a range check, and every call reports an Add of mCount, even 0.
		int ticket = PPManager.instance.GetInt("Ticket.Stock", CONST.ZERO);
		PPManager.instance.SetInt("Ticket.Stock", ticket + mCount);
		
		// ログ.
		SetUnityAnalyticsDataS( CONST.ZERO, mCount, true);
	}

	// 購入でげた分になる 
	public void AddPurchaseTicket(int mCount){
		// Same as AddStockTicket, but for Ticket.Purchase and its analytics event.
		int ticket = PPManager.instance.GetInt("Ticket.Purchase", CONST.ZERO);
		PPManager.instance.SetInt("Ticket.Purchase", ticket + mCount);
		
		// ログ.
		SetUnityAnalyticsDataS( CONST.ONE , mCount, true);
	}

	/// <summary>
	/// 生のセッターだからつかっちゃだめ
	/// あげるとかそういうものだったら
	/// AddStockTicket(); でよいかと　判定とかも入りそうで入らないと思うし、
	/// </summary>
	/// <param name="mCount">M count.</param>
	public void SetStockTicket(int mCount){
		// Writes the raw value with no analytics event and no range check.
		PPManager.instance.SetInt("Ticket.Stock", mCount);
	}


	/// <summary>
	/// チケットを1枚使用した後の枚数を返す
	/// mDelete true->削除時としてアナリティクスへ送る
	/// </summary>
	/// <param name="mDelete">削除時かどうか</param>
	public int[] UseTicket(bool mDelete = false) {
		// Works on a fresh array of the stored counts and saves nothing; DeleteTicket stores the
		// result.
		int[] userTimetoTucket = GetTicketQty();

		// use(フリー->購入->ストック) フリーチケットは日付で増減.
		if (userTimetoTucket [CONST.ZERO] > CONST.ZERO) {
			// Spending order is free first, then purchased (index 2), then stock (index 1).
			// Example: {1, 4, 2} becomes {0, 4, 2}, and {0, 4, 2} becomes {0, 4, 1}.
			userTimetoTucket [CONST.ZERO]--;
		}else if (userTimetoTucket [CONST.TWO] > CONST.ZERO) {
			// Purchased and stock uses send a Remove of 1 only when mDelete is true, and free
			// ticket uses are never reported.
			userTimetoTucket [CONST.TWO]--;
			if( mDelete ){
				SetUnityAnalyticsDataS(CONST.ONE, CONST.ONE);	// PurchaseTicket
			}
		}else{
			// Reached whenever free and purchased are both 0, and the stock count is decremented
			// with no lower limit.
			userTimetoTucket [CONST.ONE]--;
			if( mDelete ){
				SetUnityAnalyticsDataS(CONST.ZERO, CONST.ONE);	//StockTicket
			}
		}
		
		return userTimetoTucket;
	}
	
	/// <summary>
	/// チケットを1枚使用して保存する。
	/// </summary>
	public void DeleteTicket(){
		int[] userTimetoTucketAmount = UseTicket(true);
		// All three writes skip saving, and the one SAVE below stores them together.
		PPManager.instance.SetInt("Ticket.Free", userTimetoTucketAmount [0], false );	//ゲームオーバー時は、フリーを減らす方向で
		PPManager.instance.SetInt("Ticket.Stock", userTimetoTucketAmount [1], false);
		PPManager.instance.SetInt("Ticket.Purchase", userTimetoTucketAmount [2], false);
		PPManager.instance.SAVE();
	}

	// フリー・ストック・購入の枚数が帰ってくる
	public int[] GetTicketQty() {
		int ticketFire = PPManager.instance.GetInt("Ticket.Free");
		int ticketIce = PPManager.instance.GetInt("Ticket.Stock");
		int ticketMarker = PPManager.instance.GetInt("Ticket.Purchase");
		
		// Index 0 is free, 1 is stock and 2 is purchased, and UseTicket and DeleteTicket rely on
		// this order.
		return new int[3]{ticketFire, ticketIce, ticketMarker};
	}
	
	/// <summary>
	/// チケットの増減につかう
	/// </summary>
	/// <param name="IndexNo">Index no.</param>
	/// <param name="mTicketAdd">If set to <c>true</c> m ticket add.</param>
	private void SetUnityAnalyticsDataS( int IndexNo, int mUpdateTicket,bool mTicketAdd = false) {
		// Unlike the coin version, the amount is sent as given, not made absolute. IndexNo
		// CONST.ZERO means stock and CONST.ONE means purchased.
		switch( IndexNo ){
		case CONST.ZERO:
			if(mTicketAdd){
				SetUnityAnalytics("TicketStockQty", "Add ", mUpdateTicket );
				//ログ
				UnityEngine.Debug.Log("TicketStockQty Add : " + mUpdateTicket);
				
			}else{
				SetUnityAnalytics("TicketStockQty", "Remove ", mUpdateTicket );
				//ログ
				UnityEngine.Debug.Log("TicketStockQty Remove : " + mUpdateTicket);
			}
			break;
		case CONST.ONE:
			if(mTicketAdd){
				SetUnityAnalytics("TicketPurchaseQty", "Add ", mUpdateTicket );
				//ログ
				UnityEngine.Debug.Log("TicketPurchaseQty Add : " + mUpdateTicket);
			}else{
				SetUnityAnalytics("TicketPurchaseQty", "Remove ", mUpdateTicket );
				//ログ
				UnityEngine.Debug.Log("TicketPurchaseQty Remove : " + mUpdateTicket);
			}
			break;
		}
	}
	
	/// <summary>
	/// フリーチケットの全削除
	/// </summary>
	public void DeleteALLTicket_Free(){
	}

	/// <summary>
	/// ストックチケットの全削除
	/// </summary>
	public void DeleteALLTicket_Stock(){
	}
	


	[Conditional("UNITY_EDITOR")]
	[Conditional("DEVELOPMENT_BUILD")]
	void CheckIllegaloperation_Free(int mdata, int mUpdateData = CONST.ZERO){
		int mkb = mdata;
		string session = "FREE_TICKET_SESSION_KEY";
		string data = "TicketManager以外からフリーチケット枚数が制御されている可能性があります。";
	}
	
	[Conditional("UNITY_EDITOR")]
	[Conditional("DEVELOPMENT_BUILD")]
	void CheckIllegaloperation_Stock(int mdata, int mUpdateData = CONST.ZERO){
		int mkb = mdata;
		string session = "STOCK_TICKET_SESSION_KEY";
		string data = "TicketManager以外からストックチケット枚数が制御されている可能性があります。";
	}
}
