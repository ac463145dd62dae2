/*
 * Keeps a two-part coin balance in saved keys: purchased coins in Game.CoinPurchase and other
 * coins in Game.Coin. CoinUpdate adds to the stock part and AddPurchaseCoinUpdate to the purchased
 * part. Spending drains purchased coins first and takes any remainder from stock. Every change is
 * reported to analytics, and the GetCoinQty methods read the balances back.
 */
using System;
using System.Diagnostics;
using UnityEngine;

public class CoinManager : ExtendedMonoBehaviour
{
	/// <summary>
	/// 最大保持枚数
	/// </summary>
	private const int MAX_POSSESSOIN_COIN = 9999999;

	/// <summary>
	/// コインの保持枚数をチェック.
	/// </summary>
	/// <returns><c>true</c>, if possessoin was coined, <c>false</c> otherwise.</returns>
	/// <param name="mCheckCoinCount">チェックするコインの増減数</param>
	public bool CheckPossessoinCoin_MinAndMax(int mCheckCoinCount){
		int coinPurchase= PPManager.instance.GetInt("Game.CoinPurchase", CONST.ZERO);
		int coinStock = PPManager.instance.GetInt("Game.Coin", CONST.ZERO);
		// The limit applies to the sum of both parts. Example: 60 purchased and 40 stock with -150
		// gives -50, so false; with +50 it gives 150, so true.
		int checkCoin = coinPurchase + coinStock + mCheckCoinCount;
		if (CONST.ZERO > checkCoin || MAX_POSSESSOIN_COIN < checkCoin) {
			return false;
		}
		return true;
	}
	
	// コインの増減(減少時は購入コインから優先して消費)
	public void CoinUpdate(int mUpdateCount){
		int coinPurchase= PPManager.instance.GetInt("Game.CoinPurchase", CONST.ZERO);
		int coinStock = PPManager.instance.GetInt("Game.Coin", CONST.ZERO);
		
		// Holds the original purchased balance, which is reported as removed when spending uses it
		// all up.
		int ofsetCoinPurchase = coinPurchase;
		//減少の場合
		if(CONST.ZERO > mUpdateCount){
			//購入済みのコインがある場合は使い潰し
			if( CONST.ZERO < coinPurchase ){
				// Example: purchased 5, stock 10, spend 8. Purchased becomes -3, 3 is reported as
				// stock removed, stock drops to 7, purchased is set to 0, and 5 is reported as
				// purchased removed. With purchased 10 instead, the result is 2 and 8 is reported.
				coinPurchase += mUpdateCount;
				if( CONST.ZERO > coinPurchase ){
					SetUnityAnalyticsDataS(CONST.ZERO, coinPurchase);
					
					coinStock += coinPurchase;
					coinPurchase = CONST.ZERO;
				}else {
					ofsetCoinPurchase = mUpdateCount;
				}
				
				//数値をsetする。
				SetUnityAnalyticsDataS(CONST.ONE,ofsetCoinPurchase);
			} else {
				// No purchased coins, so the whole amount comes off stock.
				coinStock += mUpdateCount;
				//数値をsetする
				SetUnityAnalyticsDataS(CONST.ZERO,mUpdateCount);
			}
			
		} else {
			// Zero and positive amounts always go to stock, never to purchased.
			coinStock += mUpdateCount;
			
			//数値をsetする
			SetUnityAnalyticsDataS(CONST.ZERO,mUpdateCount,true);
		}
		// 万が一コインがマイナスに成る場合は0に速攻で設定
		if (coinStock < 0) {
			UnityEngine.Debug.Log("mCoinF(マイナス値): " + coinStock);
			// Stock is clamped at 0. Purchased cannot go below 0 here, because any shortfall was
			// moved to stock above.
			coinStock = CONST.ZERO;
		}
		
		// Both keys are written even when only one changed.
		PPManager.instance.SetInt("Game.CoinPurchase", coinPurchase);
		PPManager.instance.SetInt("Game.Coin", coinStock);
	}
	
	// 新規お金追加.
	public void AddPurchaseCoinUpdate(int mAddCount){
		// 引数で値がマイナスで来た場合は何もしない
		if(mAddCount < CONST.ZERO){
			// Negative amounts are ignored, because spending goes through CoinUpdate.
			UnityEngine.Debug.Log("mAddCount(マイナス値): " + mAddCount);
			return;
		}
		
		// Coin取得
		int coinPurchase = PPManager.instance.GetInt("Game.CoinPurchase", CONST.ZERO);
		
		// 加算
		coinPurchase = coinPurchase + mAddCount;
		PPManager.instance.SetInt("Game.CoinPurchase", coinPurchase);
		
		//数値をセットする。
		SetUnityAnalyticsDataS(CONST.ONE,mAddCount,true);
		
		// ログ Normal
		UnityEngine.Debug.Log("AddPurchaseCoinUpdate Coin >> " + coinPurchase);
	}
	
	private void SetUnityAnalyticsDataS(int IndexNo,int mUpdateCount,bool mCoinAdd = false) {
		// Amounts are sent as positive values, with the direction in the event name. IndexNo
		// CONST.ZERO means stock and CONST.ONE means purchased; any other value sends nothing.
		int add = Math.Abs ( mUpdateCount );
		
		switch( IndexNo ){
		case CONST.ZERO:
			if(mCoinAdd){
				SetUnityAnalytics("CoinStockQty", "Add ", add );
				//ログ
				UnityEngine.Debug.Log("CoinStockQty Add : " + add);
				
			}else{
				SetUnityAnalytics("CoinStockQty", "Remove ", add );
				//ログ
				UnityEngine.Debug.Log("CoinStockQty ARemovedd : " + add);
			}
			break;
		case CONST.ONE:
			if(mCoinAdd){
				SetUnityAnalytics("CoinPurchaseQty", "Add ", add );
				//ログ
				UnityEngine.Debug.Log("CoinPurchaseQty Add : " + add);
			}else{
				SetUnityAnalytics("CoinPurchaseQty", "Remove ", add );
				//ログ
				UnityEngine.Debug.Log("CoinPurchaseQty Remove : " + add);
			}
			break;
		}
	}
	
	// デバッグ用
	[Conditional("DEVELOPMENT_BUILD")]
	[Conditional("UNITY_STANDALONE")]
	[Conditional("UNITY_EDITOR")]
	public void Debug_SetCoinUpdate(int mCount){
		PPManager.instance.SetInt("Game.Coin", mCount);
		
		// ログ Normal
		UnityEngine.Debug.Log("Debug_SetCoinUpdate Coin >> " + mCount);
	}
	
	// コイン総数
	public int GetCoinQty(){
		int coinPurchase = PPManager.instance.GetInt("Game.CoinPurchase");
		int coinStock = PPManager.instance.GetInt("Game.Coin");
		// Total spendable coins, the same sum CheckPossessoinCoin_MinAndMax limits.
		return coinPurchase + coinStock;
	}
	public int GetCoinQty_Free(){
		int coinStock = PPManager.instance.GetInt("Game.Coin");
		return coinStock;
	}	
	public int GetCoinQty_Purchase(){
		int coinPurchase = PPManager.instance.GetInt("Game.CoinPurchase");
		return coinPurchase;
	}
	
	/// <summary>
	/// 不正操作チェック(開発用)
	/// </summary>
	[Conditional("UNITY_EDITOR")]
	[Conditional("DEVELOPMENT_BUILD")]
	void CheckIllegaloperation(int mCoin, int mUpdateCount = CONST.ZERO){
	}


}
