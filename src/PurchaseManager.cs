/*
 * 課金の窓口。シーンをまたいで残る一つのインスタンス（Instance）。BuyProductID でストアに購入を頼み、
 * 購入が済んだら商品の中身を渡してから AddEventCallback の呼び出し先に（商品ID・価格・通貨・取引ID）で知らせる。
 * 中身はチケット（TicketManager.AddPurchaseTicket）、コイン（CoinManager.AddPurchaseCoinUpdate）、
 * 一度きりの商品の Purchased.* の旗。同じ取引は一度しか渡さない。失敗は FailureCallbacks に知らせる。
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Store;

/// <summary>
/// Sells in-app products and hands out what each one contains. BuyProductID passes a product id to
/// AppStore.Purchase, with OnPurchased and OnPurchaseFailed as the result handlers. OnPurchased
/// grants the tickets, coins and Purchased.* flags that mProducts lists for that id, then reports
/// the receipt to the one callback set by AddEventCallback. Failures become an IAPErrorCallBack
/// value for FailureCallbacks. One instance survives scene loads, and it grants each transaction id
/// at most once while it lives.
/// </summary>
public class PurchaseManager : MonoBehaviour
{
	/// <summary>
	/// Set by the first Awake; Instance returns null until that runs.
	/// </summary>
	static PurchaseManager PurchaseManagerInstance = null;

	public static PurchaseManager Instance {
		get {
			return PurchaseManagerInstance;
		}
	}

	/// <summary>
	/// 商品ひとつで渡すもの
	/// </summary>
	class ProductData
	{
		public int iTicket;				// 有料チケット枚数
		public int iCoin;				// 有料コイン枚数
		public string[] strPurchasedKeys;	// 買ったことを記録するキー（一度きりの商品。セットは中身の分も）
		/// <summary>
		/// When no keys are given, params yields an empty array, so the flag loop in OnPurchased
		/// does nothing for plain ticket and coin products.
		/// </summary>
		public ProductData(int mTicket, int mCoin, params string[] mPurchasedKeys)
		{
			iTicket = mTicket;
			iCoin = mCoin;
			strPurchasedKeys = mPurchasedKeys;
		}
	}

	/// <summary>
	/// 商品ID（ShopViewController の並び）と中身。枚数は商品IDの数字か、ショップの説明（PaidShop.csv の Detail）に書いた数。特典セットは中身の旗も立てる
	/// </summary>
	static readonly Dictionary<string, ProductData> mProducts = new Dictionary<string, ProductData>
	{
		{ "tasohote_storyticket_limitedtime_tc",	new ProductData(10, 0, "Purchased.LimitedTimeTicker") },
		{ "tasohote_storyticket_beginner_tc",		new ProductData(2, 0, "Purchased.BeginnerTicker") },
		{ "tasohote_storyticket_1_tc",				new ProductData(1, 0) },
		{ "tasohote_storyticket_5_tc",				new ProductData(5, 0) },
		{ "tasohote_storyticket_10_tc",				new ProductData(10, 0) },
		{ "tasohote_storyticket_20_tc",				new ProductData(20, 0) },
		{ "tasohote_storyticket_30_tc",				new ProductData(30, 0) },
		{ "tasohote_storyticket_50_tc",				new ProductData(50, 0) },
		{ "tasohote_storyticket_80_tc",				new ProductData(80, 0) },
		{ "tasohote_coin_limitedtime_tc",			new ProductData(0, 1000, "Purchased.LimitedTimeCoin") },
		{ "tasohote_coin_beginner_1_tc",			new ProductData(0, 100, "Purchased.BeginnerCoinA") },
		{ "tasohote_coin_beginner_2_tc",			new ProductData(0, 300, "Purchased.BeginnerCoinB") },
		{ "tasohote_coin_1_tc",						new ProductData(0, 100) },
		{ "tasohote_coin_2_tc",						new ProductData(0, 300) },
		{ "tasohote_coin_3_tc",						new ProductData(0, 500) },
		{ "tasohote_coin_4_tc",						new ProductData(0, 1000) },
		{ "tasohote_coin_5_tc",						new ProductData(0, 3000) },
		{ "tasohote_coin_6_tc",						new ProductData(0, 5000) },
		{ "tasohote_specialset_tc",					new ProductData(0, 0, "Purchased.SpecialSet", "Purchased.SpecialStory", "Purchased.IkuseiPower", "Purchased.SeeAnswer") },
		{ "tasohote_specialstory_tc",				new ProductData(0, 0, "Purchased.SpecialStory") },
		{ "tasohote_ikuseipower_tc",				new ProductData(0, 0, "Purchased.IkuseiPower") },
		{ "tasohote_answer_movieskip_tc",			new ProductData(0, 0, "Purchased.SeeAnswer") },
	};

	/// <summary>
	/// 購入に失敗したときの呼び出し先
	/// </summary>
	public Action<IAPErrorCallBack> FailureCallbacks;

	/// <summary>
	/// 購入が済んだときの呼び出し先（商品ID, 価格, 通貨, 取引ID）
	/// </summary>
	Action<string, double, string, string> mPurchasedCallbacks;

	/// <summary>
	/// 中身を渡し終えた取引
	/// </summary>
	HashSet<string> mDoneTransactions = new HashSet<string>();

	void Awake()
	{
		// A later copy, for example from reloading the scene that holds this object, destroys its
		// own object, so the first instance and its transaction set stay the only ones.
		if( PurchaseManagerInstance != null ) {
			Destroy( this.gameObject );
		}else{
			DontDestroyOnLoad( this.gameObject );
			PurchaseManagerInstance = this;
		}
	}

	/// <summary>
	/// 購入が済んだときの呼び出し先を登録する（前のものとは入れ替え）
	/// </summary>
	public void AddEventCallback(Action<string, double, string, string> callback)
	{
		// Only the latest registered listener is told of purchases; passing null stops the
		// reports.
		mPurchasedCallbacks = callback;
	}

	/// <summary>
	/// ストアに表示される価格
	/// </summary>
	public string localizedPriceString(string mProductID)
	{
		return AppStore.PriceString(mProductID);
	}

	/// <summary>
	/// 購入する
	/// </summary>
	public void BuyProductID(string mProductID)
	{
		AppStore.Purchase(mProductID, OnPurchased, OnPurchaseFailed);
	}

	void OnPurchased(Receipt mReceipt)
	{
		// 同じ取引は一度だけ
		if (!mDoneTransactions.Add(mReceipt.transactionId)) {
			// HashSet.Add returned false, so this transaction was already handled: nothing is
			// granted again and the callback is not told a second time.
			return;
		}

		ProductData data;
		// An id missing from mProducts still has its transaction recorded above and still reaches
		// the callback below, only with nothing granted.
		if (mProducts.TryGetValue(mReceipt.productId, out data)) {
			// A zero count skips that manager call. For the special set both counts are 0, so only
			// its four flags are set.
			if (data.iTicket > 0) {
				AppManager.instance.GC_TicketManager.AddPurchaseTicket(data.iTicket);
			}
			if (data.iCoin > 0) {
				AppManager.instance.GC_CoinManager.AddPurchaseCoinUpdate(data.iCoin);
			}
			foreach (string strKey in data.strPurchasedKeys) {
				PPManager.instance.SetInt(strKey, CONST.ON, false);
			}
			// 課金したことがある
			PPManager.instance.SetInt("Purchased.Usedaproduct", CONST.ON, true);
		} else {
			Debug.LogError("PurchaseManager: 知らない商品 " + mReceipt.productId);
		}

		// Runs after the grants, so a listener already sees the new tickets, coins and flags.
		if (mPurchasedCallbacks != null) {
			mPurchasedCallbacks(mReceipt.productId, mReceipt.price, mReceipt.currency, mReceipt.transactionId);
		}
	}

	void OnPurchaseFailed(PurchaseFailureReason mReason)
	{
		if (FailureCallbacks != null) {
			// Only NetworkUnavailable becomes NET_FLAT; every other reason becomes
			// PURCHASE_FAILED.
			FailureCallbacks(mReason == PurchaseFailureReason.NetworkUnavailable ? IAPErrorCallBack.NET_FLAT : IAPErrorCallBack.PURCHASE_FAILED);
		}
	}
}
